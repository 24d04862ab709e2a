using UnityEngine;

/// <summary>
/// Plays a step sound for every stepLength units the player moves, only while footstepsEnabled.
/// </summary>
public class footstep : MonoBehaviour
{
    public bool footstepsEnabled;
    public AudioSource speaker_footstep;
    public float stepLength = 1.5f;
    Vector3 lastPosition;
    float travelled;

    void Start()
    {
        lastPosition = transform.position;
    }

    void Update()
    {
        travelled += Vector3.Distance(transform.position, lastPosition);
        lastPosition = transform.position;

        if (footstepsEnabled && travelled >= stepLength)
        {
            speaker_footstep.Play();
            travelled = 0;
        }
    }
}
