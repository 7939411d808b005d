/*
 * Eases the bat along x toward the static target batTargetX, which keys here and DirButton push.
 * Each frame it also publishes the bat's x displacement as GameX.batSpeed, which Ball turns into
 * spin.
 */
using UnityEngine;



public class Bat : MonoBehaviour {
	public static float batTargetX;
	private GameObject game ;
	private Game GameX ;
	private Ray ray ;
	private RaycastHit rayCastHit;
	private float oldPos ;
	private float batVelX ;
	public float DT;

	public void  Start ()
	{		
		game = GameObject.FindWithTag("Game");
		GameX = (Game)game.GetComponent(typeof(Game));

		rigidbody.mass = Game.batMass ;
	}

	public void  FixedUpdate ()
	{
	}

	public void  Update ()
	{
		DT = Time.deltaTime ;
		// This is a per-frame displacement, not divided by time. On the first frame oldPos is 0,
		// so it equals the full x.
		GameX.batSpeed = transform.position.x - oldPos  ;
		oldPos= transform.position.x ;

		// Clamping comes before the key input, so the target can exceed the limit by one frame's
		// step.
		batTargetX = Mathf.Clamp ( batTargetX , -GameX.batLimitX , GameX.batLimitX ) ;

		if (Input.GetKey ( "a" )  || Input.GetKey( KeyCode.LeftArrow )) { 
			batTargetX -= GameX.batKeyForce * DT; 
		}	
		if (Input.GetKey ( "d" )  || Input.GetKey( KeyCode.RightArrow )) { 
			batTargetX += GameX.batKeyForce * DT; 
		}
		//Calculate bat movement 
		float newXPos = Mathf.SmoothDamp( transform.position.x, batTargetX , ref batVelX , GameX.batSmoothX  , GameX.batMaxSpeed   );
		Vector3 TempV = transform.position ;
		TempV.x = newXPos;
		transform.position = TempV ;
	}
}
