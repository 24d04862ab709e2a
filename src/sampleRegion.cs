using UnityEngine;


public class sampleRegion : MonoBehaviour {

	public grabManager grab;
	public GameObject obj; 		// the sample that has to be placed in this region
	public bool inside;
	
	void Start(){
		// Only the renderer is turned off; the trigger still detects the sample.
		GetComponent<MeshRenderer>().enabled = false; // turn off renderer
	}

	void OnTriggerStay(Collider other){
		if (other.gameObject == obj) {
			// This is set on every physics step while the sample overlaps and cleared on exit.
			inside = true;
		}
	}

	void OnTriggerEnter(Collider other) {
		// Blinking starts only if the sample enters while not held and fs1 is false.
		if (other.gameObject == obj && grab.fs1 == false && grab.holding == false){
			grab.StartBlinking();
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject == obj){
			grab.StopBlinking();
			inside = false;
		}
	}
}
