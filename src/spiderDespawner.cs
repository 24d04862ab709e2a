using UnityEngine;
using System.Collections;


public class spiderDespawner : MonoBehaviour
{

	private GameObject obj; 
	private GameObject obj2; 

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "spider collider big"){

			// The spider root is the grandparent of the tagged collider.
			obj2 = other.gameObject.transform.parent.gameObject.transform.parent.gameObject;
			StartCoroutine(destroyAfterDelay2(obj2));
		}
	}
	/// <summary>
	/// Stay runs every physics step, so a new coroutine starts each step while the collider is
	/// inside.
	/// </summary>
	void OnTriggerStay(Collider other){
		if (other.gameObject.tag == "spider collider"){

			obj = other.gameObject.transform.parent.gameObject.transform.parent.gameObject;
			StartCoroutine(destroyAfterDelay(obj));
			 
		}
	}

    IEnumerator destroyAfterDelay(GameObject obj)
    {
        yield return new WaitForSeconds(2);
        Destroy(obj);
    }

	    IEnumerator destroyAfterDelay2(GameObject obj2)
    {
        yield return new WaitForSeconds(2);
        Destroy(obj2);
    }
}
