using UnityEngine;
using UnityEngine.UI;

using System.Linq;

public class transition : MonoBehaviour {                              // this script is in charge of fading to/from black when transitioning between scenes

	public RawImage viewblocker;                        // the image that blocks the player view
	public Color color;             // the colour of the image that blocks the player view ('alpha' indicated it's degree of opaqueness)
	public float transitionSpeed;              // the speed of the transition
	public float transitionSpeed_white;
	private bool fadeToBlack;                     // whether or not the screen is fading to black
	private bool fadeToOpaque;                    // whether or not the screen is fading to opaque
	private bool fadeToOpaqueFromWhite;
	private bool fadeToWhite;

	void Update () {

		// The colour is pushed to the image every frame, so CutAway and CutToBlack show on the
		// next frame.
		viewblocker.color = color;

		// Fading stops once alpha reaches 1. The last step can overshoot it, for example 0.98 +
		// 0.05 = 1.03.
		if (fadeToBlack == true && color.a < 1)                         // check if fading to black, and if image's 'a' value is smaller than 1
		{
			FadingToBlack();
		}

		if (fadeToOpaque == true && color.a > 0)
		{
			FadingToOpaque();
		}
	}

	public void FadeToBlack()
	{
		fadeToWhite = false;
		fadeToOpaque = false;
		fadeToOpaqueFromWhite = false;
		fadeToBlack = true;
	}

	public void FadeToOpaque()
	{
		fadeToWhite = false;
		fadeToBlack = false;
		fadeToOpaqueFromWhite = false;
		fadeToOpaque = true;
	}

	public void FadeToOpaqueFromWhite()
	{
		fadeToWhite = false;
		fadeToBlack = false;
		fadeToOpaqueFromWhite = true;
		// fadeToOpaque drives Update. fadeToOpaqueFromWhite only selects the white branch.
		fadeToOpaque = true;

	}

	public void FadeToWhite()
	{
		fadeToOpaqueFromWhite = false;
		fadeToOpaque = false;
		// fadeToBlack is set because FadingToBlack is the only fade that raises alpha. fadeToWhite
		// picks its white branch.
		fadeToBlack = true;
		fadeToWhite = true;
	}

	public void CutAway()
	{
		fadeToOpaqueFromWhite = false;
		fadeToOpaque = false;
		fadeToBlack = false;
		fadeToWhite = false;
		color.a = 0;
	}

	public void CutToBlack()
	{
		fadeToOpaqueFromWhite = false;
		fadeToOpaque = false;
		fadeToBlack = false;
		fadeToWhite = false;
		color.a = 1;
	}

	void FadingToBlack()
	{
		if (fadeToWhite == false){
			if (color.a < 1)
			{
				color.r = 0;
				color.g = 0;
				color.b = 0;
				// With transitionSpeed 0.5, a fade from 0 to 1 takes about 2 seconds. It freezes
				// while Time.timeScale is 0.
				color.a = color.a + (Time.deltaTime * transitionSpeed);                                   // increment the alpha a bit
			}
		}
		else if (fadeToWhite == true){
			if (color.a < 1)
			{
				color.r = 255;
				color.g = 255;
				color.b = 255;
				color.a = color.a + (Time.deltaTime * transitionSpeed_white);                                   // increment the alpha a bit
			}
		}
	}

	void FadingToOpaque()
	{
		// Alpha falls toward 0, uncovering the view. The colour is kept unless the fade comes from
		// white.
		if (fadeToOpaqueFromWhite == false) {
			if (color.a > 0) {
				color.a = color.a + (Time.deltaTime * transitionSpeed * -1);
			}
		}
		else if (fadeToOpaqueFromWhite == true) {
			if (color.a > 0) {
				color.r = 255;
				color.g = 255;
				color.b = 255;
				color.a = color.a + (Time.deltaTime * transitionSpeed * -1);
			}
		}
	}

}
