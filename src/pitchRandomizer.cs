/*
 * Gives each listed audio source its own random pitch between range1 and range2, once, at start.
 */
using UnityEngine;


public class pitchRandomizer : MonoBehaviour
{
	public AudioSource[] sources;
	public float range1;
	public float range2;

	// Use this for initialization
	void Start ()
	{
	    foreach (AudioSource i in sources)
	    {
	        i.pitch = Random.Range(range1, range2);
	    }
	}

}
