using UnityEngine;
using System.Collections;


public class operatorManual : MonoBehaviour
{

	// imports
	// ------

	public globalVariables gl;
	public permissions permScript;
	public GameObject trig;
	public GameObject manualParent;
	public AudioSource speaker_standalone;
	public AudioClip sound_page;
	public bool canPickUpManual;
	public bool viewing;


	// ---------
	// MAIN CODE
	// ---------

	void Update()
	{
		CheckForInteraction();              // constantly check for interaction with the mouse
	}

	void CheckForInteraction()
	{
		RaycastHit hit;

		Camera camera_ = GameObject.Find("Main Camera").GetComponent<Camera>();

		// The pickup check runs only while the ray hits some collider within gl.interactionDistance.
		if (Physics.Raycast(camera_.transform.position, camera_.transform.forward, out hit, gl.interactionDistance))     // if the player is looking at something
		{
			if (Input.GetButtonDown("Fire1") && hit.collider.gameObject == trig &&
				canPickUpManual && viewing == false){
				PickUpManual();
			}
		}
		if (Input.GetKeyDown(KeyCode.Space) && viewing){
			PutDownManual();
		}
	}

	

	// ---- ----

	void PickUpManual()
	{
		// Hiding trig's parent stops the ray from hitting trig again until the manual is put down.
		trig.transform.parent.gameObject.SetActive(false);
		speaker_standalone.PlayOneShot(sound_page);
		manualParent.SetActive(true);
		permScript.disablePlayer();
		// viewing turns true only after half a second, so Space does nothing during that time.
		StartCoroutine(jankPreventer());
	}

	void PutDownManual()
	{
		trig.transform.parent.gameObject.SetActive(true);
		manualParent.SetActive(false);
		permScript.enablePlayer();
		viewing = false;
	}

	IEnumerator jankPreventer()
	{
		yield return new WaitForSeconds(0.5f);
		viewing = true;
	}

	// ---- ----
}
