/*
 * Turns this object into a clickable button for the crane grabber. When the player looks at it
 * within the shared interaction distance and presses Fire1, it plays a click and flashes a pressed
 * visual. Unless the controls are flagged broken, it also toggles the grabber through grabManager.
 * Start takes its managers from the "standalone managers" object and its visuals and speaker from
 * children 0, 1 and 2, so the child order matters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class grabButton : MonoBehaviour
{
    private bool allowed = true;
    public grabManager grabManagerScript;
    public globalVariables gl;
    public GameObject obj_true;
    public GameObject obj_visual_up;
    public GameObject obj_visual_down;
    public AudioSource speaker;
    public AudioClip button_full;
    
    void Start()
    {
        // The renderer is hidden so only the child visuals show, while the collider still receives
        // the ray.
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        grabManagerScript = GameObject.Find("standalone managers").GetComponent<grabManager>();
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        obj_visual_up = gameObject.transform.GetChild(0).gameObject;
        obj_visual_down = gameObject.transform.GetChild(1).gameObject;
        speaker = gameObject.transform.GetChild(2).gameObject.GetComponent<AudioSource>();
        obj_true = gameObject;
    }

    void Update()
    {
        Interaction();
    }

    void Interaction()
    {
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        RaycastHit hit;
        // The raycast is tested first so hit is filled before hit.collider is read, and the &&
        // chain stops at the first false test.
        if (Physics.Raycast(
            cam.transform.position,
            cam.transform.forward,
            out hit,
            gl.interactionDistance
        ) && Input.GetButtonDown("Fire1") && hit.collider.gameObject == obj_true && allowed)
        {
            StartCoroutine(PressButton());
        }
    }

    IEnumerator PressButton()
    {
        // allowed stays false for both 0.1 s waits, so repeat clicks in that 0.2 s are ignored.
        allowed = false;
        speaker.PlayOneShot(button_full);
        // With broken controls the sound and animation still play, but the grabber does not
        // change.
        if (gl.controlsBroken == false)
        {
            grabManagerScript.OnGrabberPress();
        }
        obj_visual_up.SetActive(false);
        obj_visual_down.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        obj_visual_down.SetActive(false);
        obj_visual_up.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        allowed = true;
    }
}
