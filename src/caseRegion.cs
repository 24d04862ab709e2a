/*
 * Tracks whether obj is inside this invisible trigger volume and reports it to grabManager. While
 * obj stays inside and the grabber is holding, the readout shows green and grabbing is allowed.
 * When obj leaves, the readout turns black, and grabbing is disallowed if the grabber is holding.
 */
using UnityEngine;

public class caseRegion : MonoBehaviour
{
    public grabManager grab;
    public GameObject obj;
    public bool inside = true;

    void Start()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject == obj)
        {
            if (grab.holding)
            {
                grab.readout_black.SetActive(false);
                grab.readout_green.SetActive(true);
                grab.grabberAllowed = true;
            }
            inside = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == obj)
        {
            inside = false;
            grab.readout_black.SetActive(true);
            grab.readout_green.SetActive(false);
            if (grab.holding) { grab.grabberAllowed = false; }
        }
    }
}
