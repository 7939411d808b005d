using UnityEngine;

public class ButtonRestart : MonoBehaviour {
	public iAd banerAd;

	public void  Start ()
	{
	}

	/// <summary>
	/// The banner is removed before loading so it does not stay over the next scene.
	/// </summary>
	public void  OnClick ()
	{

		  // Load the level when the button Sprite is pressed 
		  banerAd.removeBanner();
		  // Returns to scene SP_00.
		  Application.LoadLevel("SP_00");
	}
}
