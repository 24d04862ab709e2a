/*
 * Drives the crane's grabber claw. Each press from grabButton toggles the claw between open and
 * closed. Closing while the sample region reports the claw inside spawns a copy of the sample
 * prefab attached to the crane. Update redraws the two arms from grabberOpen every frame, so other
 * code only has to flip that flag. A readout blinks green and black with a looping sound between
 * StartBlinking and StopBlinking, and grabbing stops it. BreakShit forces the claw open and
 * releases the held copy so it can be picked up by hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class grabManager : MonoBehaviour
{
    public caseRegion region_case;
    public sampleRegion region_sample;
    public bool holding;
    public GameObject arm_left;
    public GameObject arm_right;
    private bool blinking;
    private bool blinking_real;
    public bool grabberOpen = true;
    public bool grabberAllowed = true;
    private bool allowed = true;
    public bool fs1;
    public GameObject craneParent;
    public GameObject readout_black;
    public GameObject readout_green;
    public GameObject pos_spawn;
    private MeshCollider sample_crane_collider;
    private Rigidbody sample_crane_rb;
    public GameObject sample_crane_original; // the assets file one
    public GameObject sample_crane_spawned; // the other one in the game
    public GameObject sample_casing1;
    public GameObject sample_casing2;
    public GameObject sample_casing3;
    public GameObject sample_casing4;
    public AudioSource speaker_grabber;
    public AudioSource speaker_blinking;
    public AudioSource speaker_confirmation;
    public AudioClip sound_open;
    public AudioClip sound_close;

    void Start()
    {
        allowed = true;
    }

    void Update()
    {
        States();
    }

    /// <summary>
    /// Outside the sample region, closing only moves the arms, and opening drops a spawned copy if
    /// there is one. Inside it, closing grabs and opening does not drop. Once GrabSample clears
    /// grabberAllowed, every press is ignored until grabberAllowed is set true again, as BreakShit
    /// does.
    /// </summary>
    public void OnGrabberPress()
    {
        if (grabberAllowed)
        {
            if (region_sample.inside == false)
            {
                if (grabberOpen)
                {
                    StartCoroutine(jankPreventer());
                    speaker_grabber.PlayOneShot(sound_close);
                    grabberOpen = false;
                }
                else if (!grabberOpen)
                {
                    StartCoroutine(jankPreventer());
                    speaker_grabber.PlayOneShot(sound_open);
                    if (sample_crane_spawned != null)
                    {
                        DropSample();
                    }
                    grabberOpen = true;
                }
            }
            else if (region_sample.inside == true)
            {
                if (grabberOpen)
                {
                    StartCoroutine(jankPreventer());
                    speaker_grabber.PlayOneShot(sound_close);
                    GrabSample();
                    grabberOpen = false;
                }
                else if (!grabberOpen)
                {
                    StartCoroutine(jankPreventer());
                    speaker_grabber.PlayOneShot(sound_open);
                    grabberOpen = true;
                }
            }
        }
    }
    /// <summary>
    /// The copy is made kinematic with its collider off, so it rides along with craneParent without
    /// physics or collisions until it is released.
    /// </summary>
    private void GrabSample()
    {
        holding = true;

        grabberAllowed = false;

        StopBlinking();
        speaker_confirmation.Play();
        sample_crane_spawned = Instantiate(sample_crane_original);
        sample_crane_spawned.name = "sample_crane spawned";
        sample_crane_collider = sample_crane_spawned.GetComponent<MeshCollider>();
        sample_crane_rb = sample_crane_spawned.GetComponent<Rigidbody>();
        sample_crane_rb.isKinematic = true;
        sample_crane_collider.enabled = false;
        sample_crane_spawned.transform.parent = craneParent.transform;
        sample_crane_spawned.transform.position = pos_spawn.transform.position;
    }
    /// <summary>
    /// Undoes GrabSample's setup: it unparents the copy and gives back its collider and physics, so
    /// it falls from where the crane left it.
    /// </summary>
    private void DropSample()
    {
        grabberAllowed = true;

        holding = false;
        readout_black.SetActive(true);
        readout_green.SetActive(false);

        sample_crane_spawned.transform.parent = null;
        sample_crane_collider.enabled = true;
        sample_crane_rb.isKinematic = false;
    }
    /// <summary>
    /// Expects GrabSample to have run, since it uses the spawned copy and its cached collider and
    /// rigidbody.
    /// </summary>
    public void BreakShit()
    {
        StartCoroutine(jankPreventer());
        grabberOpen = true;
        grabberAllowed = true;
        holding = false;
        readout_black.SetActive(true);
        readout_green.SetActive(false);
        sample_crane_spawned.transform.parent = null;
        sample_crane_collider.enabled = true;
        sample_crane_rb.isKinematic = false;
        // This is the name manualInsertion checks for when the player clicks the sample by hand.
        sample_crane_spawned.name = "dropped sample";
        sample_crane_spawned.layer = 0;
        GameObject.Find("standalone managers").GetComponent<linearHost>().laserObject.SetActive(false);
    }
    private void States()
    {
        // Open spreads the arms to 14.5 degrees about X and closed brings them to 4.55 degrees;
        // the opposite signs mirror the two arms.
        if (grabberOpen == true)
        {
            arm_left.transform.localRotation = Quaternion.Euler(-14.5f, 0.0f, 0.0f);
            arm_right.transform.localRotation = Quaternion.Euler(14.5f, 0.0f, 0.0f);
        }
        else
        {
            arm_left.transform.localRotation = Quaternion.Euler(-4.55f, 0.0f, 0.0f);
            arm_right.transform.localRotation = Quaternion.Euler(4.55f, 0.0f, 0.0f);
        }
    }
    public void StartBlinking()
    {
        blinking = true;
        speaker_blinking.Play();
        StartCoroutine(ReadoutBlinking());
        fs1 = true;
    }
    public void StopBlinking()
    {
        blinking = false;
        speaker_blinking.Stop();
        readout_black.SetActive(true);
        readout_green.SetActive(false);
        fs1 = false;
    }
    /// <summary>
    /// Each cycle is 0.1 s green, 0.1 s black and one more frame. blinking is only checked at the
    /// top of the loop, so StopBlinking ends it after the current cycle, and the readout finishes
    /// black either way.
    /// </summary>
    IEnumerator ReadoutBlinking()
    {
        while (blinking)
        {
            readout_black.SetActive(false);
            readout_green.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            readout_green.SetActive(false);
            readout_black.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            yield return null;
        }
    }
    IEnumerator jankPreventer()
    {
        allowed = false;
        yield return new WaitForSeconds(0.2f);
        allowed = true;
    }
}
