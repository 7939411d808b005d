/*
 * Runs the ball's per-frame physics and its reaction to contacts. Each frame, spin bends the
 * flight path, speed is capped, spin is kept at or above a minimum magnitude, and a spin indicator
 * sprite is flipped, tinted and rotated to match. On each contact it builds an impulse from speed
 * and spin and changes the spin; contacts with the bat advance a bounce counter that changes the
 * sun sprite and ball look, and finally ends the game. Tuning values and shared state (ballSpin,
 * batSpeed, bounceCount) live on the Game component found in Start. DT is set in Update and read
 * in ApplyBallForce.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	public Transform spinSprite;
	private GameObject game;
	private Game GameX ;

	private Vector3 spinForceDir ;
	private float DT;
	private string SP_Fire_Ball = "SP_Fire_Ball";

	public void  Start ()
	{
		// Every other method reads through GameX, so this tag lookup must succeed before Update or
		// any collision runs.
		game = GameObject.FindWithTag("Game");
		GameX = (Game)game.GetComponent(typeof(Game));
	}

	public void  FixedUpdate ()
	{
	}

	public void  Update ()
	{
		DT = Time.deltaTime ;
		// Resets the fire child's world rotation every frame, whatever way the ball has turned.
		GameX.fire.transform.rotation = Quaternion.identity ;

        // For velocity along +x this is (1,0,0)×(0,0,1) = (0,-1,0), and times -ballSpin it becomes
        // (0, ballSpin, 0), so positive spin lifts a ball moving right. At zero velocity the
        // normalized vector is zero, so no force is applied.
        spinForceDir = Vector3.Cross(rigidbody.velocity.normalized, Vector3.forward);
		rigidbody.AddForce(spinForceDir * -GameX.ballSpin * GameX.spinAirBend);
		

		//Restrict ball speed
		if ( rigidbody.velocity.magnitude > GameX.maxBallSpeed ){
			// Keeps the direction and sets the length to exactly maxBallSpeed.
			rigidbody.velocity = rigidbody.velocity.normalized * GameX.maxBallSpeed ;	
		}
		if( Mathf.Abs ( GameX.ballSpin ) < GameX.minSpin ){
			// Keeps the sign, so spin -0.2 with minSpin 0.5 becomes -0.5; Mathf.Sign returns 1 for
			// zero, so zero spin becomes +minSpin.
			GameX.ballSpin = GameX.minSpin * Mathf.Sign ( GameX.ballSpin )  ;
		}

		// Negative spin mirrors the sprite and uses spinColors[0]; zero or positive spin uses
		// spinColors[1], so the array needs two entries.
		if( GameX.ballSpin < 0 ){
			Vector3 tempV3 = spinSprite.transform.localScale ;
			tempV3.x = -1 ;
			spinSprite.transform.localScale = tempV3 ;
			((UISprite)spinSprite.gameObject.GetComponent(typeof(UISprite))).color = GameX.spinColors[0] ;	
		}else{
			Vector3 tempV3 = spinSprite.transform.localScale ;
			tempV3.x = 1 ;
			spinSprite.transform.localScale = tempV3 ;
			((UISprite)spinSprite.gameObject.GetComponent(typeof(UISprite))).color = GameX.spinColors[1] ;	
		}
		// Turns the sprite by spin*10 degrees per frame, not scaled by time. Repeat wraps the
		// value into [0,360): spin -2 gives 340, which is the same turn as -20.
		float temp2 = (spinSprite.rotation.eulerAngles.z) + (Mathf.Repeat (GameX.ballSpin * 10,360)) ;
		Quaternion tempQ = spinSprite.rotation ;
		Vector3 tempV = tempQ.eulerAngles ;
		tempV.z = temp2 ;
		tempQ.eulerAngles = tempV ;
		spinSprite.rotation = tempQ ;

		Debug.DrawRay (transform.position, rigidbody.velocity * 0.2f,  Color.yellow);
		Debug.DrawRay (transform.position, spinForceDir * -GameX.ballSpin ,  Color.red);
	}

	public void  OnCollisionEnter ( Collision collision  )
	{
		// The int overload of Random.Range excludes 5, so batSound needs at least five clips.
		audio.PlayOneShot( GameX.batSound [Random.Range ( 0 , 5 ) ]);
		ApplyBallForce (collision ) ;
	}

	public void  OnCollisionStay ( Collision collision  )
	{
		// A stay passes false so the bounce counter rises once per contact, but the impulse is
		// still applied on every physics step that the contact lasts.
		ApplyBallForce (collision, false ) ;
	}

	public void  ApplyBallForce ( Collision collision, bool newContact = true  )
	{

        // Zeroed before spinDecay is computed, so a wall contact adds no spin; the pipe branch
        // below zeroes batSpeed only after that, so it still uses the bat's last value.
        if (collision.gameObject.tag=="Wall") {
			GameX.batSpeed = 0;
		}
		//spin decay
		float spinDecay = Mathf.Clamp ( -GameX.batSpeed * GameX.spinForce * DT,   -GameX.maxSpin , GameX.maxSpin ) ;
		//Calculate Upward force based on ball velocity and spin
		float ballVelocityForceVal = GameX.ball.rigidbody.velocity.magnitude * GameX.bounceForce;
		float spinInfluence = GameX.ballSpin * GameX.spin2Bounce ;
		float forceX = GameX.bounceHorizontal * -GameX.ballSpin ;
		// The upward impulse grows with speed and with spin, and is clamped to [0, maxBounce].
		float YtargetForce = Mathf.Clamp ( (ballVelocityForceVal + spinInfluence),0,GameX.maxBounce);
		if(collision.gameObject.tag=="Pipe" || collision.gameObject.tag=="Wall"){
		GameX.batSpeed = 0;
		forceX = GameX.maxBallSpeed * GameX.maxWallBounce * -GameX.ballSpin ;
		YtargetForce =  GameX.maxBallSpeed * GameX.maxWallBounce  ;
		foreach( var contact in collision.contacts){
					Debug.DrawRay ( contact.point ,contact.normal,  Color.white ,1);
					// Each contact scales both components by its normal, and several contacts
					// multiply: a normal (1,0,0) flips forceX and zeroes the upward force, and two
					// normals with y 0.5 leave a quarter of it.
					forceX *= -contact.normal.x ;
					YtargetForce *= contact.normal.y ;
				}
		}
		GameX.ballSpin = GameX.ballSpin + -spinDecay  ;
		//Lerp the spin down
		GameX.ballSpin = Mathf.Lerp ( GameX.ballSpin, 0, Time.deltaTime * GameX.spinFade ) ;

		//count bounces on the bat, once a contact: a stay step of the same contact counts nothing
		if ( collision.gameObject.tag == "Bat" ){
			// Clamped to 0..5. The blocks below also run on stay steps, so their impulse bonuses
			// repeat while the bat contact lasts.
			if (newContact) GameX.bounceCount = Mathf.Clamp(GameX.bounceCount+1,0,5) ;

			// createBall moved pipeLeft to z -200, and the first bat bounce brings it back to 0.
			// The colours are indexed up to 3, so ballColors needs four entries.
			if(GameX.bounceCount == 1){
				GameX.sun.spriteName = Game.SP_Sun ;
				Vector3 tempV3 = GameX.pipeLeft.transform.localPosition ;
				tempV3.z = 0 ;
				GameX.pipeLeft.transform.localPosition = tempV3;
				((UISprite)GetComponent(typeof(UISprite))).color = GameX.ballColors[GameX.bounceCount] ;	
			}
			if(GameX.bounceCount ==2 ){
				GameX.sun.spriteName = Game.SP_Sun_Worried ;
				((UISprite)GetComponent(typeof(UISprite))).color = GameX.ballColors[GameX.bounceCount] ;		
			}
			if(GameX.bounceCount == 3){
				GameX.sun.spriteName = Game.SP_Sun_Very_Worried ;
				((UISprite)GetComponent(typeof(UISprite))).color = GameX.ballColors[GameX.bounceCount] ;				
				YtargetForce += 1;
			}
			if(GameX.bounceCount == 4){
				GameX.sun.spriteName = Game.SP_Sun_FireBall ;
				((UISprite)GetComponent(typeof(UISprite))).color = GameX.ballColors[0] ;				
				((UISprite)GetComponent(typeof(UISprite))).spriteName = SP_Fire_Ball ;
				// fireParticle is the static set by the latest createBall.
				Game.fireParticle.Play() ;
				YtargetForce += 3;
				if(GameX.ballSpin < 0){
					// Only negative spin gets this push, on top of the positive forceX from
					// -ballSpin.
					forceX += 3;
				}
			}	
			if(GameX.bounceCount > 4){
					// The calls after this still run in this frame, so setFireBallDeath runs last
					// and overwrites the FireDeath 0 that ballDestroyGameOver writes.
					GameX.ballDestroyGameOver(GameX.ball) ;
					GameX.saveScores (GameX.score) ;
					GameX.setFireBallDeath () ;
				}
		}//end of if

		// The impulse acts only in the XY plane.
		rigidbody.AddForce ( forceX, YtargetForce , 0,ForceMode.Impulse ) ;
	}
}
