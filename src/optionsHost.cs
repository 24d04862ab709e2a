using UnityEngine;
using UnityEngine.UI; 			// for sliders

public class optionsHost : MonoBehaviour 
{

	// imports
	// ------

	public globalVariables gl;
	public Slider slider_volume; 			// the slider for the volume
	public Slider slider_mouse; 			// the slider for the mouse sensitivity level
	public Slider slider_fov; 				// the slider for the field of vision
	public float savedInteractionDistance;
	public bool playerCanChangeSettings;
	public bool viewingSettings;			// whether or not the player is viewing the settings menu at the moment
	public GameObject settingsParent; 		// the parent object of all options menu assets in the hierarchy
	public MouseLook mouseLookScript; 		// refers to the mouse look script, allows access to the variable found in MouseLook.cs
	public Camera playerCamera;				// the camera attached to the player that is used to change FOV


	// ---------
	// MAIN CODE
	// ---------

	void Start()
	{
		// Captured once, so any change to gl.interactionDistance after Start is replaced by this
		// value whenever the menu closes.
		savedInteractionDistance = gl.interactionDistance;
		settingsParent.SetActive(false);  // the settings menu is closed by start
		LoadSettings();
	}


	void Update()
	{
		// Sliders are applied every frame, and Update still runs with timeScale at 0, so changes
		// take effect while the menu is open.
		mouseLookScript.mouseSensitivity = slider_mouse.value;  // changes the 'mouseSensitivity' variable (which is found in 'MouseLook.cs') in response to changes to the slider value
		playerCamera.fieldOfView = slider_fov.value;            // changes the 'fieldOfView' variable in response to changes to the slider value
		AudioListener.volume = slider_volume.value;             // changes the global value of AudioListener.volume in response to changes to the slider value

		// open settings menu
		if (Input.GetKeyDown(KeyCode.Escape) && 
			playerCanChangeSettings == true && viewingSettings == false)
		{
			AudioListener.pause = true;
			viewingSettings = true;
			settingsParent.SetActive(true);              // the settings menu opens
			Cursor.lockState = CursorLockMode.None;      // the mouse is shown
			// At 0, Time.deltaTime fades and WaitForSeconds coroutines elsewhere stop advancing
			// until the menu closes.
			Time.timeScale = 0;                          // time stops passing
			// At 0 the interaction raycasts that use gl.interactionDistance cannot hit anything,
			// so the world cannot be clicked through the menu.
			gl.interactionDistance = 0;
		} 
		else if (Input.GetKeyDown(KeyCode.Escape) && 
			playerCanChangeSettings == true && viewingSettings == true)
		{

			AudioListener.pause = false;
			viewingSettings = false;
			settingsParent.SetActive(false);              // the settings menu closes
			Cursor.lockState = CursorLockMode.Locked;      // the mouse is locked
			Time.timeScale = 1;                          // time passes again
			// Settings are written only when the menu is closed with Escape.
			SaveSettings();
			gl.interactionDistance = savedInteractionDistance;
		}
	}


	// ---- ----


	public void SaveSettings()
	{
		PlayerPrefs.SetFloat("mouse speed", slider_mouse.value);
		PlayerPrefs.SetFloat("volume", slider_volume.value);
		PlayerPrefs.SetFloat("fov", slider_fov.value);
	}


	public void LoadSettings()
	{
		// When a key is absent, the slider's current value is kept, so the scene's defaults
		// survive the first run.
		slider_mouse.value = PlayerPrefs.GetFloat("mouse speed", slider_mouse.value);
		slider_volume.value = PlayerPrefs.GetFloat("volume", slider_volume.value);
		slider_fov.value = PlayerPrefs.GetFloat("fov", slider_fov.value);
	}


}
