/*
 * Works like grabButton but for the hatch: it only reacts once linearHost has set canOpenHatch,
 * and after its press animation it starts linearHost's OnHatchPress sequence. Its references come
 * from "standalone managers" and from children 0 to 2 in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class hatchButton : MonoBehaviour
{
    public linearHost linear;
    public globalVariables gl;
    public GameObject obj_true;
    public GameObject obj_visual_up;
    public GameObject obj_visual_down;
    public AudioSource speaker;
    public AudioClip button_full;
    private bool allowed = true;
    
    void Start()
    {
        // The renderer is hidden so only the child visuals show, while the collider still takes
        // the click ray.
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        gl = GameObject.Find("standalone managers").GetComponent<globalVariables>();
        linear = GameObject.Find("standalone managers").GetComponent<linearHost>();
        obj_visual_up = gameObject.transform.GetChild(0).gameObject;
        obj_visual_down = gameObject.transform.GetChild(1).gameObject;
        speaker = gameObject.transform.GetChild(2).gameObject.GetComponent<AudioSource>();
        obj_true = gameObject;
    }

    void Update()
    {
        Interaction();
    }

    void Interaction()
    {
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        RaycastHit hit;
        // Raycast must come first so hit is set before hit.collider is read.
        if (Physics.Raycast(
            cam.transform.position,
            cam.transform.forward,
            out hit,
            gl.interactionDistance
        ) && Input.GetButtonDown("Fire1") && hit.collider.gameObject == obj_true && allowed == true && linear.canOpenHatch == true)
        {
            StartCoroutine(PressButton());
        }
    }

    IEnumerator PressButton()
    {
        allowed = false;
        speaker.PlayOneShot(button_full);
        obj_visual_up.SetActive(false);
        obj_visual_down.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        obj_visual_down.SetActive(false);
        obj_visual_up.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        // Started on linear by name, so the hatch sequence runs on linearHost's object rather than
        // on this button.
        linear.StartCoroutine("OnHatchPress");
        // allowed is left false, so this component accepts only one press for as long as it lives.
        allowed = false;
    }
}
