/*
 * Breaks the crane once the grabber is holding, the second scare is done and the crane is within 4
 * units of trig.
 */
using UnityEngine;

public class craneBreaker : MonoBehaviour
{
    public linearHost linear;
    public craneController craneConScript;
    public globalVariables gl;
    public grabManager grabScript;
    public spookActivator spooks;
    public GameObject trig;
    public GameObject crane;
    public GameObject trig_insert;
    public GameObject casethrower;
    public AudioSource speaker_cranebreak;
    public GameObject panel_normal;
    public GameObject panel_red;
    public float distance;

    void Start()
    {
        linear = GameObject.Find("standalone managers").GetComponent<linearHost>();
    }

    void Update()
    {
        // Measured each frame between the world positions of the two objects.
        distance = Vector3.Distance(trig.transform.position, crane.transform.position);

        if (distance < 4f)
        {
            if (spooks.secondScare_done)
            {
                if (grabScript.holding)
                { BreakCrane(); }
            }
        }
    }

    public void BreakCrane()
    {
        trig_insert.SetActive(false);
        casethrower.SetActive(true);
        // controlsBroken is set before the movement flags are cleared, so the buttons stop writing
        // flags and the crane stays still with velocity 0.
        gl.controlsBroken = true;
        grabScript.BreakShit();
        craneConScript.velocity = 0;
        craneConScript.BreakShit();
        speaker_cranebreak.Play();
        panel_normal.SetActive(false);
        panel_red.SetActive(true);
        // The dialogue coroutine is started by name on linearHost, so it runs on that object.
        linear.StartCoroutine("dialogue4_theCraneIsBroken");
    }
}
