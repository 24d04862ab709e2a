/*
 * Reveals pre-placed casing objects one per Insert call, in array order. On the first call it also
 * schedules a linearHost dialogue coroutine two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class casingHost : MonoBehaviour
{
    public linearHost linear;
    public GameObject[] casings;
    public int index;
    public bool played;

    void Start()
    {
        linear = GameObject.Find("standalone managers").GetComponent<linearHost>();
        index = 0;

        foreach (GameObject g in casings)
        {g.SetActive(false);}
    }

    public void Insert()
    {
        if (!played)
        {StartCoroutine(delay()); played = true;}

        // Once every casing is shown, later calls reveal nothing: with three casings, calls one to
        // three show indices 0 to 2, and the fourth finds index equal to 3.
        if (index != casings.Length)
        {
            casings[index].SetActive(true);
            index = index + 1;
        }
    }

    IEnumerator delay()
    {
        yield return new WaitForSeconds(2f);
        linear.StartCoroutine("dialogue3_beCarefulWithTheSamples");
    }
}
