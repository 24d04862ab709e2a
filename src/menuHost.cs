/*
 * Locks the cursor on the menu. The first Space press fades to black and loads the "main" scene 3
 * s later, and fs1 stops further presses from restarting this.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuHost : MonoBehaviour
{
    public transition tranScript;
    bool fs1;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && fs1 == false)
        {
            StartCoroutine(goToMain());
            fs1 = true;
        }
    }

    IEnumerator goToMain()
    {
        tranScript.FadeToBlack();
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("main");
    }
}
