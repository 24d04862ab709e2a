/*
 * Keeps the lamp on child 0 off until Emergency lights it and turns the casing about z by velocity
 * times frame time in degrees, which is 180 degrees per second at velocity 180 if called every
 * frame.
 */
using UnityEngine;

public class emergencyLight : MonoBehaviour
{
    private GameObject casing;
    private Light lamp;
    public float velocity;
    public bool working;

    void Start()
    {
        casing = gameObject;
        lamp = casing.transform.GetChild(0).gameObject.GetComponent<Light>();
        lamp.enabled = false;
    }

    public void Emergency()
    {
        casing.transform.Rotate(Vector3.forward * (velocity * Time.deltaTime));
        lamp.enabled = true;
    }
}
