/*
 * Closes an airlock door behind the player when they enter this trigger. It closes the outside
 * door and starts the crawling ambience, or closes the crane-side door instead when activeSecond
 * is set. fs1 limits it to one firing per instance, and the airlock ambience stops one second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class closerTrigger : MonoBehaviour
{
    public airlockHost airlock;
    public GameObject player;
    public AudioSource speaker_crawlies;
    public AudioSource speaker_airlockamb;
    bool fs1;
    public bool activeSecond;

    private void OnTriggerEnter(Collider other)
    {
        if (!activeSecond)
        {
            if (other.gameObject == player && !fs1)
            {
                airlock.CloseDoor("outside");
                speaker_crawlies.Play();
                StartCoroutine(delay());
                fs1 = true;
            }
        }

        else
        {
            if (other.gameObject == player && !fs1)
            {
                airlock.CloseDoor("craneside");
                StartCoroutine(delay());
                fs1 = true;
            }
        }
    }

    IEnumerator delay()
    {
        yield return new WaitForSeconds(1f);
        speaker_airlockamb.Stop();
    }
}
