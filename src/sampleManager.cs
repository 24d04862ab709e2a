using UnityEngine;
using System.Collections;


public class sampleManager : MonoBehaviour {

	public casingHost casing;
	public GameObject trig_region;
	public AudioSource speaker_insertsample;

	/// <summary>
	/// This needs a real collision with trig_region, not a trigger overlap.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject == trig_region){
			InsertSample();
		}
	}

	public void InsertSample(){

		speaker_insertsample.Play();          
		casing.Insert();                       // notify casing that sample has been placed

		 // turn off sample, and stop further physics. Playing all at once to avoid any bugs (like causing/necessitating the other to trigger/be required, or such)
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
		// The sample vanishes and stops colliding at once, but is destroyed three seconds later.
		gameObject.GetComponent<MeshRenderer>().enabled = false; 
		gameObject.GetComponent<MeshCollider>().enabled = false;

		StartCoroutine(DestroyAfterDelay());
	}

	IEnumerator DestroyAfterDelay()
	{
		yield return new WaitForSeconds(3);
		Destroy(gameObject);  // destroy sample
	}



}
