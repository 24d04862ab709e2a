/*
 * Reveals the entity by activating it, starting its animation at speed 1 and playing the music.
 */
using UnityEngine;

public class entityHost : MonoBehaviour
{
    public GameObject entity;
    public Animator anim_entity;
    public AudioSource speaker_music;

    public void EntityReveal()
    {
        entity.SetActive(true);
        anim_entity.SetFloat("speed", 1);
        speaker_music.Play();
    }
}
