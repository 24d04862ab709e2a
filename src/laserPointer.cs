/*
 * Each frame, casts a ray 100 units along the emitter's negative up axis and moves the dot object
 * to the hit point, ignoring hits on the dot itself.
 */
using UnityEngine;

public class laserPointer : MonoBehaviour
{
    public GameObject emitter;
    public GameObject obj;

    void Update()
    {
        RaycastHit hit;
        if (
            Physics.Raycast(
                emitter.transform.position,
                -emitter.transform.up,
                out hit,
                100.0f
            )
        )
        {
            if (hit.collider.gameObject != obj)
            {
                obj.transform.position = hit.point;
            }
        }
    }
}
