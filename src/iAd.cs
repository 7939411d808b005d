/*
 * Creates a top banner on Start, shows it once the static loaded event fires, and hides it on
 * removeBanner. OnDestroy unsubscribes both handlers, because the static events would otherwise
 * keep this component referenced.
 */
using System;
using UnityEngine;
[System.Serializable]
public class iAd : MonoBehaviour {
	private ADBannerView banner;

	public virtual void  Start (){
		banner = new ADBannerView(ADBannerView.Type.Banner, ADBannerView.Layout.Top);
		ADBannerView.onBannerWasClicked += OnBannerClicked;
		ADBannerView.onBannerWasLoaded += OnBannerLoaded;
	}
	public virtual void  OnBannerClicked (){
		Debug.Log ("Clicked!\n");
	}
	public virtual void  OnBannerLoaded (){
		banner.visible = true;
	}
	public virtual void  removeBanner (){
		banner.visible = false;
	}
	public virtual void  OnDestroy (){
		ADBannerView.onBannerWasClicked -= OnBannerClicked;
		ADBannerView.onBannerWasLoaded -= OnBannerLoaded;
	}
    public virtual void Main (){}
}
