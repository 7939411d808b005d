using UnityEngine;

public class ButtonStart : MonoBehaviour {
	public iAd banerAd;

	public void  Start ()
	{
	}

	public void  OnClick ()
	{

		// Load the next level when the StartButton Sprite is pressed 
		banerAd.removeBanner();
		// Loads scene SP_01 after removing the banner.
		Application.LoadLevel("SP_01");
	}
}
