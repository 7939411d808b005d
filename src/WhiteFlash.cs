/*
 * Flickers this object's UISprite after each scene load. Unity runs OnLevelWasLoaded as a
 * coroutine here, stepping the alpha through 0.7, 0, 1 and 0 over about 0.2 seconds.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class WhiteFlash : MonoBehaviour {

	// Use this for initialization
	public virtual void  Start (){
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	
	}
	

	
	public virtual IEnumerator OnLevelWasLoaded ( int level  ){
		UISprite sprite = (UISprite)GetComponent(typeof(UISprite));

	    yield return new WaitForSeconds(0.01f);
		sprite.alpha = 0.7f;
	    yield return new WaitForSeconds(0.1f);
		sprite.alpha = 0f;
	    yield return new WaitForSeconds(0.08f);
		sprite.alpha = 1f;
		yield return new WaitForSeconds(0.01f);
		sprite.alpha = 0f;
	}

    public virtual void Main (){}
}
