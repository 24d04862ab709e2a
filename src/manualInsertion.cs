/*
 * Lets the player carry the sample by hand. Clicking the object named "dropped sample" hides it
 * and shows a held copy. Clicking the casing trigger while holding inserts the sample and enables
 * the cliff spider and airlock opener triggers. It also sets headsetPickup.sampleInserted, which
 * lets the headset start the final dialogue.
 */
using UnityEngine;

public class manualInsertion : MonoBehaviour
{
    public GameObject trig_airlockOpener;
    public headsetPickup headset;
    public globalVariables gl;
    public GameObject trig_casing;
    public GameObject trig_cliffspider;
    public GameObject sample_held;
    public AudioSource speaker_standalone;
    public AudioClip sound_pickupsample;
    public AudioClip sound_insertcasing;
    public casingHost casing;
    bool holding;

    void Update()
    {
        RaycastHit hit;
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        if (Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, gl.interactionDistance))
        {
            if (Input.GetButtonDown("Fire1") && hit.collider.gameObject.name == "dropped sample")
            {
                // The object is looked up again by name, the one grabManager.BreakShit renamed,
                // rather than taken from the ray hit.
                GameObject.Find("dropped sample").SetActive(false);
                sample_held.SetActive(true);
                speaker_standalone.PlayOneShot(sound_pickupsample);
                holding = true;
            }
            if (Input.GetButtonDown("Fire1") && hit.collider.gameObject == trig_casing && holding)
            {
                sample_held.SetActive(false);
                speaker_standalone.PlayOneShot(sound_insertcasing);
                casing.Insert();
                trig_cliffspider.SetActive(true);
                headset.sampleInserted = true;
                holding = false;
                trig_airlockOpener.SetActive(true);
            }
        }
    }
}
