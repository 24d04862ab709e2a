/*
 * On start, writes default mouse speed, volume and field of view to PlayerPrefs, replacing any
 * values stored before.
 */
using UnityEngine;

public class defaultOptions : MonoBehaviour
{
    void Start()
    {
        SetDefaultOptions();
    }

    void SetDefaultOptions()
    {
        PlayerPrefs.SetFloat("mouse speed", 200);
        PlayerPrefs.SetFloat("volume", 1);
        PlayerPrefs.SetFloat("fov", 90);
    }
}
