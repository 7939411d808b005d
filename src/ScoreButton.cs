/*
 * Hides its UIButton on Awake by setting the button inactive through hide.
 */
using UnityEngine;

public class ScoreButton : MonoBehaviour {

	public void  Awake ()
	{
		hide ();
	}

	public void  hide ()
	{
		print ( "IN HIDE!" );
								UIButton but = (UIButton) gameObject.GetComponent(typeof(UIButton));
								but.active = false;
	}

	public void  OnClick ()
	{		
	}
}
