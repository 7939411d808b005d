using System;
using UnityEngine;
[System.Serializable]
public class iAd : MonoBehaviour {
	public virtual void  Start (){
	}
	/// <summary>
	/// Only the click callback does anything; it logs.
	/// </summary>
	public virtual void  OnBannerClicked (){
		Debug.Log ("Clicked!\n");
	}
	public virtual void  OnBannerLoaded (){
	}
	public virtual void  removeBanner (){
	}
	public virtual void  OnDestroy (){
	}
    public virtual void Main (){}
}
