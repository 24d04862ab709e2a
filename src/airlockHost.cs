/*
 * Runs the airlock between the crane side and the outside as two timed door sequences. Each
 * sequence starts when the player clicks the airlock button within interaction range. The first
 * press, when enteringFirstTime is set, seals the crane-side door and then opens the outside. The
 * second press, armed when enteringSecondTime is set from another class, reverses that. Each flag
 * is cleared as soon as its sequence starts, so a sequence runs once per arming. OpenDoor and
 * CloseDoor drive the door animators, sounds and preventer objects, and a preventer stays active
 * while its door is closed or about to close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class airlockHost : MonoBehaviour
{
    public globalVariables gl;
    public linearHost linear;
    public GameObject trig_button;
    public Animator anim_outside;
    public Animator anim_craneside;
    public AudioSource speaker_outside;
    public AudioSource speaker_craneside;
    public AudioSource speaker_ambienceOutside;
    public AudioSource speaker_button;
    public GameObject preventer_outside;
    public GameObject preventer_craneside;
    public AudioClip sound_open;
    public AudioClip sound_close;
    public bool enteringFirstTime;
    public bool enteringSecondTime;

    void Update()
    {
        ButtonInteraction();
    }

    public void ButtonInteraction()
    {
        Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        RaycastHit hit;

        if (Physics.Raycast(mainCamera.transform.position, mainCamera.transform.forward, out hit, gl.interactionDistance))
        {
            // Fire1 is tested before the hit collider, so the button reacts only on the frame the
            // click begins and only when the ray from the camera centre lands on trig_button.
            if (Input.GetButtonDown("Fire1") && hit.collider.gameObject == trig_button)
            {
                if (enteringFirstTime)
                {
                    speaker_button.Play();
                    // The preventer goes up at once, before the one-second wait, so that side
                    // stays blocked for the whole sequence.
                    preventer_craneside.SetActive(true);
                    StartCoroutine(delay1());
                    enteringFirstTime = false;
                }

                if (enteringSecondTime)
                {
                    speaker_button.Play();
                    preventer_outside.SetActive(true);
                    StartCoroutine(delay2());
                    enteringSecondTime = false;
                }
            }
        }
    }

    IEnumerator delay1()
    {
        // Three seconds in total: the crane-side door closes at one second, and at three the
        // outside door opens and the hum gives way to outside ambience.
        yield return new WaitForSeconds(1f);
        CloseDoor("craneside");
        yield return new WaitForSeconds(2f);
        linear.speaker_mainAmbienceHum.Stop();
        OpenDoor("outside");
        speaker_ambienceOutside.Play();
    }

    IEnumerator delay2()
    {
        yield return new WaitForSeconds(1f);
        CloseDoor("outside");
        yield return new WaitForSeconds(1f);
        linear.speaker_mainAmbienceHum.Play();
        speaker_ambienceOutside.Stop();
        yield return new WaitForSeconds(1f);
        OpenDoor("craneside");
    }

    public void OpenDoor(string side)
    {
        // A side string other than these two changes nothing; both bools are set so the animator
        // never sees open and close true together.
        if (side == "outside")
        {
            anim_outside.SetBool("close", false);
            anim_outside.SetBool("open", true);
            speaker_outside.PlayOneShot(sound_open);
            preventer_outside.SetActive(false);
        }

        if (side == "craneside")
        {
            anim_craneside.SetBool("close", false);
            anim_craneside.SetBool("open", true);
            speaker_craneside.PlayOneShot(sound_open);
            preventer_craneside.SetActive(false);
        }
    }

    public void CloseDoor(string side)
    {
        if (side == "outside")
        {
            anim_outside.SetBool("open", false);
            anim_outside.SetBool("close", true);
            speaker_outside.PlayOneShot(sound_close);
            preventer_outside.SetActive(true);
        }

        if (side == "craneside")
        {
            anim_craneside.SetBool("open", false);
            anim_craneside.SetBool("close", true);
            speaker_craneside.PlayOneShot(sound_close);
            preventer_craneside.SetActive(true);
        }
    }
}
