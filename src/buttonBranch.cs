/*
 * Turns one crane control button into a hold-to-move switch. While the player holds Fire1 with the
 * camera ray on this object, buttonheld is true, the visual child is shown pressed and the crane
 * direction named by am is set. At start it finds craneController and globalVariables on the
 * object named "standalone managers". fs1 and fs2 make the press and release sounds play once per
 * edge, and each release also calls ResetFailsafes so the crane may start a movement sound again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class buttonBranch : MonoBehaviour
{
    public craneController crane;
    public globalVariables gl;
    public GameObject obj_true;
    public GameObject obj_visual;
    public bool buttonheld;
    public Vector3 pos_original;
    public Vector3 pos_pressed;
    public string am;
    bool audioEnabled;
    bool fs1;
    bool fs2;
    public AudioSource speaker;
    public AudioClip button_up;
    public AudioClip button_down;

    void Start()
    {
        // Release sounds stay muted until volumeFixer sets audioEnabled after two seconds. At load
        // Fire1 is not held, so the release branch runs once with fs2 false and would otherwise
        // play button_up.
        StartCoroutine(volumeFixer());
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        crane = GameObject.Find("standalone managers").GetComponent<craneController>();
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        // Expects child 0 to be the visual part and child 1 to carry the AudioSource.
        obj_visual = gameObject.transform.GetChild(0).gameObject;
        speaker = gameObject.transform.GetChild(1).gameObject.GetComponent<AudioSource>();
        obj_true = gameObject;
        pos_original = obj_visual.transform.localPosition;
        // The pressed pose is the original local position moved 0.3 units back along local z, so z
        // 1.0 becomes 0.7.
        pos_pressed = new Vector3(obj_visual.transform.localPosition.x, obj_visual.transform.localPosition.y, obj_visual.transform.localPosition.z - 0.3f);
    }

    IEnumerator volumeFixer()
    {
        yield return new WaitForSeconds(2);
        audioEnabled = true;
    }

    void Update()
    {
        Interaction();
        States();
        ActiveMovement();
    }

    void Interaction()
    {
        Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        RaycastHit hit;

        // If the ray hits nothing while Fire1 is held, neither branch runs and buttonheld keeps its
        // last value. Letting go of Fire1 always runs the release branch.
        if (Physics.Raycast(mainCamera.transform.position, mainCamera.transform.forward, out hit, gl.interactionDistance) || !Input.GetButton("Fire1"))
        {
            // If the ray missed, this branch is only reached with Fire1 not held, so the && stops
            // before hit.collider is read.
            if (Input.GetButton("Fire1") && hit.collider.gameObject == obj_true)
            {
                buttonheld = true;

                if (!fs1)
                { 
                    speaker.PlayOneShot(button_down);
                    fs1 = true;
                    fs2 = false;
                }
            }
            else
            {
                buttonheld = false;

                if (!fs2)
                {
                    crane.ResetFailsafes();
                    if (audioEnabled) { speaker.PlayOneShot(button_up); }
                    fs2 = true;
                    fs1 = false;
                }
            }
        }
    }

    void States()
    {
        if (buttonheld) {   obj_visual.transform.localPosition = pos_pressed; }
        else {  obj_visual.transform.localPosition = pos_original; }
    }

    void ActiveMovement()
    {
        // While controls are broken, the direction flags are left as they are; BreakCrane in
        // craneBreaker clears them.
        if(!gl.controlsBroken)
        {
            if (buttonheld)
            {
                // Each button writes only its own direction flag, and an am value that matches no
                // case writes nothing.
                switch (am)
                {
                    case "forward":
                        crane.moving_forward = true;
                        break;
                    case "backward":
                        crane.moving_backward = true;
                        break;
                    case "left":
                        crane.moving_left = true;
                        break;
                    case "right":
                        crane.moving_right = true;
                        break;
                    case "up":
                        crane.moving_up = true;
                        break;
                    case "down":
                        crane.moving_down = true;
                        break;
                }
            }

            else 
            {
                switch (am)
                {
                    case "forward":
                        crane.moving_forward = false;
                        break;
                    case "backward":
                        crane.moving_backward = false;
                        break;
                    case "left":
                        crane.moving_left = false;
                        break;
                    case "right":
                        crane.moving_right = false;
                        break;
                    case "up":
                        crane.moving_up = false;
                        break;
                    case "down":
                        crane.moving_down = false;
                        break;
                }
            }
        }
    }
}
