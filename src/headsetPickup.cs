/*
 * Handles the radio headset in two phases. First, it loops call-out clips until the player clicks
 * the headset, which hides it, stops the loop and starts linearHost's first dialogue. In the
 * second phase, a click shows a hint for 3 s while no sample has been inserted. Once
 * manualInsertion has set sampleInserted, a click hides the headset and starts the final dialogue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class headsetPickup : MonoBehaviour
{
    public linearHost linear;
    public globalVariables gl;
    public GameObject trig_headset;
    public GameObject ui_hint;
    public AudioSource speaker_headset;
    public AudioSource speaker_standalone;
    public AudioClip[] clips;
    public AudioClip sound_pickupheadset;
    public int index = 0;
    public float delay;
    public bool pickedUpHeadset = false;
    public float startDelay;
    bool looping;
    public bool firstPhase;
    public bool sampleInserted;
    
    /// <summary>
    /// Start runs as a coroutine, so the call-out loop only begins after startDelay seconds.
    /// </summary>
    IEnumerator Start()
    {
        firstPhase = true;
        sampleInserted = false;
        yield return new WaitForSeconds(startDelay);
        looping = true;
        StartCoroutine(DoYouCopyLoop());
    }

    void Update()
    {
        PickUpHeadset();
    }

    void PickUpHeadset()
    {
        RaycastHit hit;
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        if (
            Physics.Raycast(
                cam.transform.position,
                cam.transform.forward,
                out hit,
                gl.interactionDistance
            )
        )
        {
            if (
                Input.GetButtonDown("Fire1")
                && hit.collider.gameObject == trig_headset
                && firstPhase == true
            )
            {
                // Hiding the parent takes the headset out of reach until something reactivates it.
                trig_headset.transform.parent.gameObject.SetActive(false);
                speaker_standalone.PlayOneShot(sound_pickupheadset);
                speaker_headset.Stop();
                speaker_headset.enabled = false;
                pickedUpHeadset = true;
                looping = false;
                linear.StartCoroutine("dialogue1_OpenTheHatch");
                // firstPhase flips only a second later, so the second-phase test below cannot also
                // fire on this same click.
                StartCoroutine(jank());
            }
            if (
                Input.GetButtonDown("Fire1")
                && hit.collider.gameObject == trig_headset
                && firstPhase == false
            )
            {
                if (sampleInserted == false)
                {
                    StartCoroutine(ShowHint());
                }
                else
                {
                    trig_headset.transform.parent.gameObject.SetActive(false);
                    speaker_standalone.PlayOneShot(sound_pickupheadset);
                    speaker_headset.Stop();
                    speaker_headset.enabled = false;
                    linear.StartCoroutine("dialogue5_goodJobComrade");
                }
            }
        }
    }
    IEnumerator jank() 
    {
        yield return new WaitForSeconds(1.0f);
        firstPhase = false;
    }
    IEnumerator ShowHint()
    {
        ui_hint.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        ui_hint.SetActive(false);
    }
    /// <summary>
    /// index runs 0, 1, 2, 3, and the step that reaches 4 resets it to 0. So clips 0 to 3 play in
    /// turn, one every delay seconds, until looping is cleared.
    /// </summary>
    IEnumerator DoYouCopyLoop()
    {
        while (looping)
        {
            speaker_headset.PlayOneShot(clips[index]);
            if (index != 4)
            {
                index++;
            }
            if (index == 4)
            {
                index = 0;
            }
            yield return new WaitForSeconds(delay);
        }
    }
}
