/*
 * Holds the tuning values and the shared round state that Ball, Bat and DirButton read and write,
 * spawns the ball, and stores results. Start sets gravity, waits a second, creates the ball,
 * resets the multiplier and the score, then sets the z depth of the listed box colliders.
 * createBall builds the ball, fire particles and spin sprite and launches the ball. ballRespawn
 * and ballDestroyGameOver destroy a ball, then either create a new one or load the end scene.
 * saveScores and setFireBallDeath write results to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour {

	public GameObject[] boxColliderAdjustZ;
	public GameObject pipeRight;
	public GameObject pipeLeft;
	public Camera cam;
	public Transform panel;
	public UILabel scoreText;	
	public UILabel multiDisplay;
	public UISprite sun;
	
	
	public GameObject ballPrefab;
	public GameObject spinPrefab;
	public GameObject firePrefab;
	public float gravity = 1;
	public float batLimitX = 3;
	public float batSmoothX = 0.3f ;
	
	public float batKeyForce = 10; 
	public float batMaxSpeed = 10;
	
	public Vector3 ballStartPos ;
	public Vector3 initialSPeeed ;
	public float speedVariation;
	
	/// <summary>
	/// Bat writes the bat's per-frame x displacement here, and Ball zeroes it on wall and pipe
	/// contacts.
	/// </summary>
	[HideInInspector]
	public float batSpeed;
	/// <summary>
	/// Its sign picks the direction of the air bend, the side of the bounce and the indicator
	/// colour.
	/// </summary>
	[HideInInspector]
	public float ballSpin;
	
	public float ballDrag = 0.01f;
	public float bounceForce = 2; 
	public float maxBounce = 5;
	public float maxBallSpeed = 1;
	public float maxWallBounce = 1;
	
	public float bounceHorizontal = 2;
	public float spinForce = 2;
	public float maxSpin = 5;
	public float minSpin = 0.5f ;
	public float spinFade = 1 ;
	public float spinAirBend = 1 ;
	public float spin2Bounce = 1;
	
	public Color[] ballColors;
	public Color[] spinColors;
	
	/// <summary>
	/// Counts bat contacts. createBall resets it, and Ball ends the game once it passes 4.
	/// </summary>
	public int bounceCount ;
	public int multiplierGoalCount ;
	
	[HideInInspector]
	public GameObject ball;
	[HideInInspector]
	public GameObject fire;
	public int score ;	
	public int zedSize = 100;
	public int zedArrayLength = 7;
	
	public AudioClip ballDestroy;
	public AudioClip waterSound;
	public AudioClip[] batSound;
	/// <summary>
	/// Static, so Bat reads batMass in its own Start.
	/// </summary>
	public static float ballMass = 1;
	public static float batMass = 1;
	
	/// <summary>
	/// Static so Ball can start it. Each createBall replaces it.
	/// </summary>
	public static ParticleSystem fireParticle ;
	
	public AudioClip[] greenGoal ;
	public AudioClip[] amberGoal ;
	public AudioClip[] redGoal ;
	public AudioClip[] fireGoal ;
	
	// SPRITE STATES
	public static string SP_Sun = "SP_Sun";
	public static string SP_Sun_Worried = "SP_Sun_Worried";
	public static string SP_Sun_Very_Worried = "SP_Sun_Very_Worried";
	public static string SP_Sun_FireBall = "SP_Sun_FireBall";
	public static string SP_Sun_Shades = "SP_Sun_Shades";
	public static string SP_Sun_In_The_Pipe = "SP_Sun_In_The_Pipe";
	
	public IEnumerator Start ()
	{		
	Physics.gravity = new Vector3 ( 0 , -gravity , 0 )  ;
	// ball and fire stay null during this one-second wait.
	yield return new WaitForSeconds(1) ;
	createBall();
	multiplierGoalCount = 1;
	score = 0 ;
	
	// Runs zedArrayLength times, so boxColliderAdjustZ needs at least that many entries, each with
	// a BoxCollider.
	for( int i =0; i < zedArrayLength ; i++){
		BoxCollider zedSlab = ( BoxCollider ) boxColliderAdjustZ[i].GetComponent(typeof(BoxCollider));
		Vector3 zedSlabSize = zedSlab.size;
		zedSlabSize.z = zedSize;
		zedSlab.size = zedSlabSize;
	}
	}

	public void Update ()
	{	
	}

	public void createBall ()
	{
	Vector3 pipeLeftPos = pipeLeft.transform.localPosition;
	// Pushes the left pipe back to z -200; Ball returns it to 0 on the first bat bounce.
	pipeLeftPos.z = -200;
	pipeLeft.transform.localPosition = pipeLeftPos;
	ball = NGUITools.AddChild(panel.gameObject,ballPrefab) ;
	fire = (GameObject) Instantiate(firePrefab, Vector3.zero, Quaternion.identity);
	fire.transform.parent = ball.transform;
	fire.transform.localScale = Vector3.one;
	// Puts the fire 100 units along the ball's local z. Ball resets its rotation every frame.
	fire.transform.localPosition = new Vector3 ( 0 ,0,100);
	fireParticle = (ParticleSystem)fire.GetComponent(typeof(ParticleSystem));
	// Stays stopped until the fourth bat bounce plays it.
	fireParticle.Stop();
	GameObject spinSpriteAdd = NGUITools.AddChild(panel.gameObject,spinPrefab);
	ball.rigidbody.mass = ballMass;
	ball.rigidbody.drag = ballDrag;		
	((Ball)ball.GetComponent(typeof(Ball))).spinSprite = spinSpriteAdd.transform;
	Transform spinSprite = spinSpriteAdd.transform;
	spinSprite.transform.parent = ball.transform;		
	ball.transform.localPosition = ballStartPos ;
	bounceCount = 0;
	// Both bounds make this the float overload, so the factor lies between 1 and speedVariation:
	// initialSPeeed (2,3,0) with a factor of 1.5 gives an impulse of (3,4.5,0).
	ball.rigidbody.AddForce(initialSPeeed *  Random.Range ( 1 , speedVariation ) ,ForceMode.Impulse);
	// The starting spin lies within ±maxSpin/10 ([-0.5,0.5] for 5). Ball then raises any magnitude
	// below minSpin.
	ballSpin = Random.Range ( -maxSpin , maxSpin ) * 0.1f ;	
	}



	public void  saveScores ( int  tempScore  )
{
	PlayerPrefs.SetInt ( "CurrentScore", tempScore) ;
	// NewHighScore is cleared first and set to 1 only when the stored best is beaten.
	PlayerPrefs.SetInt("NewHighScore",0);
		
		if(PlayerPrefs.GetInt("HighScore") != null){
			
			// GetInt returns 0 for a missing key, so the first positive score beats it.
			int compare =	PlayerPrefs.GetInt("HighScore");
			
			if(compare<tempScore){
				PlayerPrefs.SetInt ( "HighScore", tempScore) ;
				PlayerPrefs.SetInt("NewHighScore",1);
			}
			
		} else{
			PlayerPrefs.SetInt ( "HighScore", tempScore) ;
			PlayerPrefs.SetInt("NewHighScore",1);
		}		
	}

	public void ballRespawn ( GameObject ballToDestroy  )
{
	// Destroy takes effect at the end of the frame, while createBall replaces the ball reference
	// at once.
	Destroy (ballToDestroy) ;
	createBall();
}

 public void ballDestroyGameOver ( GameObject ballToDestroy  )
{
	Destroy (ballToDestroy) ;
	// Ball calls setFireBallDeath right after this, so a fire-ball loss ends with FireDeath set to
	// 1.
	PlayerPrefs.SetInt ( "FireDeath", 0) ;
	Application .LoadLevel (  "SP_02"  )  ;
}

	public void setFireBallDeath ()
	{
		PlayerPrefs .SetInt ( "FireDeath", 1) ;
	}
}
