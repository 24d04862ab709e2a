/*
 * Switches the player's CharacterController and mouse look on or off as a set, while every method
 * leaves footsteps enabled; other scripts call these to freeze or free the player.
 */
using UnityEngine;


public class permissions : MonoBehaviour
{

	// imports
	// ------

	public MouseLook mouseLookScript;
	public CharacterController playerController;
	public footstep footstepScript;


	// ---------
	// MAIN CODE
	// ---------

	public void enablePlayer()
	{
		playerController.enabled = true;
		mouseLookScript.playerCanLookAround = true;
		footstepScript.footstepsEnabled = true;
	}

	/// <summary>
	/// The view can still turn here while the body cannot move.
	/// </summary>
	public void enablePlayerExceptController()
	{
		playerController.enabled = false;
		mouseLookScript.playerCanLookAround = true;
		footstepScript.footstepsEnabled = true;
	}

	public void disablePlayer()
	{
		playerController.enabled = false;
		mouseLookScript.playerCanLookAround = false;
		footstepScript.footstepsEnabled = true;
	}

}
