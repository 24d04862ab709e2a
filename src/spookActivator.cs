/*
 * Checks the crane's distance to a trigger object every frame to fire two one-time scares in
 * order.
 */
using UnityEngine;


public class spookActivator : MonoBehaviour {

	public grabManager grabScript;
	public linearHost linear;
	public GameObject trig;
	public GameObject crane;
	public casingHost casing;
	public float distance;
	public bool firstScare_done;
	public bool secondScare_done;


	
	// Update is called once per frame
	void Update () {

		distance = Vector3.Distance(crane.transform.position, trig.transform.position);


		// The first scare fires once the crane comes within 2 units.
		if (distance < 2 && firstScare_done == false && secondScare_done == false){
			linear.Environmental_RoofScuttle();
			firstScare_done = true;
		}

	    // The second also needs casing.index 1 and something held.
	    if (distance < 3 && casing.index == 1 && firstScare_done == true && secondScare_done == false && grabScript.holding == true){
	        // Started by name on the linear object, so the coroutine runs there.
	        linear.StartCoroutine("Environmental_WindowScare");
	        secondScare_done = true;
	    }
		
	}
}
