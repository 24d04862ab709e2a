/*
 * Moves the crane parent each frame while operating, one axis per direction flag, but only if the
 * matching canMove flag also allows it. Buttons set the moving flags, collision checkers clear the
 * canMove flags, and BreakShit clears all six moving flags. Each direction has its own sound,
 * which is stopped on every frame that direction is not moving.
 */
using UnityEngine;

public class craneController : MonoBehaviour
{
    public GameObject craneParent;
    public float velocity;
    public bool moving_forward;
    public bool moving_backward;
    public bool moving_left;
    public bool moving_right;
    public bool moving_up;
    public bool moving_down;
    public bool canMove_forward;
    public bool canMove_backward;
    public bool canMove_left;
    public bool canMove_right;
    public bool canMove_down;
    public bool canMove_up;
    /// <summary>
    /// fs1 is shared by all six directions. Once any movement sound starts, no further Play call
    /// happens until ResetFailsafes clears it.
    /// </summary>
    bool fs1;
    public AudioSource speaker_crane_forward;
    public AudioSource speaker_crane_backward;
    public AudioSource speaker_crane_left;
    public AudioSource speaker_crane_right;
    public AudioSource speaker_crane_up;
    public AudioSource speaker_crane_down;
    public bool craneBlocked;
    public bool operating;

    void Update()
    {
        if (operating)
        { Movement(); }
    }

    public void BreakShit()
    {
        moving_backward = false;
        moving_down = false;
        moving_forward = false;
        moving_left = false;
        moving_right = false;
        moving_up = false;
    }

    void Movement()
    {
        if (moving_forward && canMove_forward)
        {
            if (!fs1)
            {speaker_crane_forward.Play(); fs1 = true;}

            // Forward and backward run along world x, left and right along z, and up and down
            // along y; with velocity 2 and a 0.02 s frame, the crane moves 0.04 units.
            craneParent.transform.position += Vector3.right * Time.deltaTime * velocity;
        }
        else
        {speaker_crane_forward.Stop();}

        if (moving_backward && canMove_backward) 
        {
            if (!fs1)
            {speaker_crane_backward.Play(); fs1 = true;}
            
            craneParent.transform.position += Vector3.left * Time.deltaTime * velocity;
        }
        else
        {speaker_crane_backward.Stop();}

        if (moving_left && canMove_left)
        {
            if (!fs1)
            {speaker_crane_left.Play(); fs1 = true;}

            craneParent.transform.position += Vector3.forward * Time.deltaTime * velocity;
        }
        else
        {speaker_crane_left.Stop();}

        if (moving_right && canMove_right)
        {   
            if (!fs1)
            {speaker_crane_right.Play(); fs1 = true;}

            // Right moves toward negative z, the opposite of left.
            craneParent.transform.position -= Vector3.forward * Time.deltaTime * velocity;
        }
        else
        {speaker_crane_right.Stop();}

        if (moving_down && canMove_down)
        {
            if (!fs1)
            {speaker_crane_down.Play(); fs1 = true;}
            
            craneParent.transform.position += Vector3.down * Time.deltaTime * velocity;
        }
        else
        {speaker_crane_down.Stop();}

        if (moving_up && canMove_up)
        {
            if (!fs1)
            {speaker_crane_up.Play(); fs1 = true;}
            
            craneParent.transform.position += Vector3.up * Time.deltaTime * velocity;
        }
        else
        {speaker_crane_up.Stop();}
    }

    /// <summary>
    /// Each button calls this on release, letting the next held direction start its sound.
    /// </summary>
    public void ResetFailsafes()
    {fs1 = false;}
}
