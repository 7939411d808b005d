/*
 * Acts as an on-screen direction button: while it is held, it moves Bat.batTargetX by batKeyForce
 * per second, and dir (1 or -1) sets the sign and mirrors its x positions. Start places it and
 * sizes it. Each Update starts AnimateButton, which eases the button toward its final spot and
 * size, waits a second, then starts ScaleButton. ScaleButton pulses the size and clears scaling a
 * second later, after which AnimateButton does nothing.
 */
using UnityEngine;
using System.Collections;

public class DirButton : MonoBehaviour {
	public int dir = 1 ;
	
	public UISprite butSprite ;
	
	private float startX = 100;
	private float startY;
	private float finalX = 800;
	private float finalY = -300;
	
	private float initialSize = 150;
	private float finalSize = 170;
	private float extraSize = 400 ;
	
	private bool scaling = true ;
	private bool pressed = false;
		
	private GameObject game;
	private Game GameX ;
	private GameObject bat;
	private Bat BatX;
	
	
	public void  Start ()
	{		
		game = GameObject.FindWithTag("Game");
		GameX = (Game)game.GetComponent(typeof(Game));
		bat = GameObject.FindWithTag("Bat");
		BatX = (Bat)game.GetComponent(typeof(Bat));
		// startY is never assigned, so it stays 0.
		butSprite.transform.localPosition = new Vector3 ( startX*dir , startY , 0 )  ;
		butSprite.SetDimensions(( int ) initialSize,( int ) initialSize) ;
		butSprite.alpha = 1 ;
	}
	
	
	
	public void Update(){
		if(pressed){
			Bat.batTargetX += GameX.batKeyForce * Time.deltaTime * dir;	
		}
		StartCoroutine(AnimateButton());
		
	}
	
	public void OnPress(bool isPressed){		
		// NGUI calls this on press and on release, which sets the held state used by Update.
		if(isPressed) pressed = true;
		else pressed = false;
	}

	public IEnumerator AnimateButton(){  //IENUMERATOR
		
	if(scaling){	
		Vector3 targetPos = new Vector3 ( finalX*dir, finalY, 0 );
		butSprite.transform.localPosition = Vector3.Lerp( butSprite.transform.localPosition ,targetPos , Time.deltaTime * 5 );
		// The width is eased toward finalSize and truncated to an int.
		float size =  Mathf.Lerp ( butSprite.width , finalSize , Time.deltaTime * 5 ) ;	
		butSprite.SetDimensions((int)size,(int)size) ;
		yield return new WaitForSeconds(1) ;
		StartCoroutine(ScaleButton()) ;
		if(!scaling){
			butSprite.SetDimensions ( ( int ) finalSize , ( int ) finalSize ) ;
		}
		}
	}///end of Ienumerator
	
	public IEnumerator ScaleButton(){
		
		float size = 0f ;
		// PingPong swings between 0 and 100: Time.time 0.5 gives 125, which folds back to 75, for
		// a size of 245.
		size = Mathf.PingPong ( Time.time * 250 , 100 ) ;		
		butSprite.SetDimensions ( ( int ) ( finalSize + size ) , ( int ) ( finalSize + size ) ) ;
		yield return new WaitForSeconds(1) ;
		scaling = false ;
		
	}///end of Ienumerator
}
