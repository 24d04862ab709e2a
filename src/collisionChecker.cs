/*
 * Acts as a directional bump sensor on the crane. Each checker's active flags name the directions
 * it guards. While a collider overlaps it, those directions are blocked on craneController, and
 * when a collider leaves they are allowed again. Colliders whose names match the four listed
 * exceptions are ignored, so the sample region, the nest wall, the spawned sample and the manual
 * insert trigger never stop the crane.
 */
using UnityEngine;

public class collisionChecker : MonoBehaviour
{
    public craneController crane;
    public bool active_forward;
    public bool active_backward;
    public bool active_left;
    public bool active_right;
    public bool active_down;
    public bool active_up;

    void Start()
    {
        crane = GameObject.Find("standalone managers").GetComponent<craneController>();
    }

    private void OnTriggerStay(Collider other)
    {
        // Names are compared exactly, so an object renamed in the scene stops being ignored and
        // starts blocking the crane.
        if(other.gameObject.name != "trig_sample region" && other.gameObject.name != "inviswall_nest" 
        && other.gameObject.name != "sample_crane spawned" && other.gameObject.name != "trig_manual insert")
        {
        if (active_forward) { crane.canMove_forward = false; }
        if (active_backward) { crane.canMove_backward = false; }
        if (active_left) { crane.canMove_left = false; }
        if (active_right) { crane.canMove_right = false; }
        if (active_down) { crane.canMove_down = false; }
        if (active_up) { crane.canMove_up = false; }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.name != "trig_sample region" && other.gameObject.name != "inviswall_nest" 
        && other.gameObject.name != "sample_crane spawned" && other.gameObject.name != "trig_manual insert")
        {
        if (active_forward) { crane.canMove_forward = true; }
        if (active_backward) { crane.canMove_backward = true; }
        if (active_left) { crane.canMove_left = true; }
        if (active_right) { crane.canMove_right = true; }
        if (active_down) { crane.canMove_down = true; }
        if (active_up) { crane.canMove_up = true; }
        }
    }
}
