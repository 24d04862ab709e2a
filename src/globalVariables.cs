/*
 * Holds shared settings: the length of the interaction raycast and whether the crane controls are
 * broken.
 */
using UnityEngine;

public class globalVariables : MonoBehaviour
{
    public float interactionDistance;
    public bool controlsBroken;
    
}
