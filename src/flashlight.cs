/*
 * Toggles the flashlight object with the F key while the player may use it, playing an on or off
 * sound. After each toggle it blocks further toggles for one second. TurnOffFlashlight hides the
 * light and takes the ability away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flashlight : MonoBehaviour
{
    public GameObject flashlightObject;
    public AudioSource speaker_flashlight;
    public AudioClip sound_flashlightOn;
    public AudioClip sound_flashlightOff;
    public bool playerCanUseFlashlight;
    public bool flashlightEnabled;
   
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetKeyDown("f") && playerCanUseFlashlight && !flashlightEnabled)
        {
            flashlightEnabled = true;
            flashlightObject.SetActive(true);
            speaker_flashlight.PlayOneShot(sound_flashlightOn);
            // The coroutine clears playerCanUseFlashlight before its first wait, so the off branch
            // below fails this same frame instead of undoing the press.
            StartCoroutine(flashlightDelay());
        }

        if (Input.GetKeyDown("f") && playerCanUseFlashlight && flashlightEnabled)
        {
            flashlightEnabled = false;
            flashlightObject.SetActive(false);
            speaker_flashlight.PlayOneShot(sound_flashlightOff);
            StartCoroutine(flashlightDelay());
        }
    }

    public void TurnOffFlashlight()
    {
        flashlightEnabled = false;
        flashlightObject.SetActive(false);
        playerCanUseFlashlight = false;
    }

    public IEnumerator flashlightDelay()
    {
        playerCanUseFlashlight = false;
        yield return new WaitForSeconds(1f);
        playerCanUseFlashlight = true;
    }
}
