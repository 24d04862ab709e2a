/*
 * When the player walks into this trigger, it arms the airlock's second sequence, opens the
 * outside door, starts the airlock ambience and enables closerTrigger. It then disables itself, so
 * it fires only once.
 */
using UnityEngine;

public class airlockOpener : MonoBehaviour
{
    public GameObject player;
    public airlockHost airlock;
    public AudioSource speaker_airlockamb;
    public GameObject closerTrigger;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player)
        {
            airlock.enteringSecondTime = true;
            airlock.OpenDoor("outside");
            speaker_airlockamb.Play();
            closerTrigger.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
