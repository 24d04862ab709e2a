/*
 * Jitters this object's local position. Every delay seconds plus one frame, it picks a random x
 * from the posX range and a random y from the posZ range, keeping z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class monologueshaker : MonoBehaviour
{
    public GameObject text;
    bool textShaking;
    public float delay;
    public float posX_value1;
    public float posX_value2;
    [Space]
    public float posZ_value1;
    public float posZ_value2;
    float posX;
    float posZ;

    void Start()
    {
        text = gameObject;
        textShaking = true;
        StartCoroutine(shakeTheText());
    }

    public IEnumerator shakeTheText()
    {
        while (textShaking)
        {
            // Random.Range with floats can return either bound.
            posX = Random.Range(posX_value1, posX_value2);
            posZ = Random.Range(posZ_value1, posZ_value2);
            text.transform.localPosition = new Vector3(posX, posZ, text.transform.localPosition.z);
            yield return new WaitForSeconds(delay);
            yield return null;
        }
        yield return null;
    }
}
