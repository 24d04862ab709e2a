/*
 * On the player's entry, starts the spider animation at speed 1, plays the spider sound, stops the
 * crawling ambience and disables the trigger so it fires once.
 */
using UnityEngine;

public class cliffspiderTrigger : MonoBehaviour
{
    public Animator anim_spider;
    public GameObject player;
    public AudioSource speaker_cliffspider;
    public AudioSource speaker_crawlies;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == player)
        {
            anim_spider.SetFloat("speed", 1);
            speaker_cliffspider.Play();
            speaker_crawlies.Stop();
            gameObject.SetActive(false);
        }
    }
}
