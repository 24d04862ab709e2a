/*
 * Destroys a spider two seconds after one of its tagged colliders touches this trigger.
 */
using UnityEngine;
using System.Collections;


public class spiderDespawner : MonoBehaviour
{

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "spider collider big"){

			// The collider's grandparent is destroyed, so the tagged collider must sit two levels
			// below the spider's root.
			StartCoroutine(destroyAfterDelay(other.gameObject.transform.parent.gameObject.transform.parent.gameObject));
		}
	}
	void OnTriggerStay(Collider other){
		// Ordinary colliders react on every stay call, each starting another timer.
		if (other.gameObject.tag == "spider collider"){

			StartCoroutine(destroyAfterDelay(other.gameObject.transform.parent.gameObject.transform.parent.gameObject));
			 
		}
	}

    IEnumerator destroyAfterDelay(GameObject obj)
    {
        yield return new WaitForSeconds(2);
        Destroy(obj);
    }
}
