/*
 * Alternates this object's material between black and green for as long as it runs, holding each
 * colour for the same delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blinkerScript : MonoBehaviour
{
    public GameObject obj;
    public MeshRenderer rend;
    public Material mat_black;
    public Material mat_green;
    public float range1;
    public float range2;
    public float delay;
    bool blinking;

    void Start()
    {
        obj = gameObject;
        rend = obj.GetComponent<MeshRenderer>();
        // The delay is picked once per instance between range1 and range2; for example, 0.8 gives
        // 0.8 s black, then 0.8 s green, then one extra frame each cycle.
        delay = Random.Range(range1, range2);
        blinking = true;
        StartCoroutine(BlinkRoutine());
    }

    IEnumerator BlinkRoutine()
    {
        while (blinking)
        {
            rend.material = mat_black;
            yield return new WaitForSeconds(delay);
            rend.material = mat_green;
            yield return new WaitForSeconds(delay);
            yield return null;
        }
    }
}
