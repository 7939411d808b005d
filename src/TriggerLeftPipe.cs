/*
 * When the ball enters, pushes the Game's left pipe to local z = -200 and respawns the ball. It
 * then disables this trigger's collider, so the trigger fires once until enableTriggerField turns
 * it back on.
 */
using UnityEngine;

[System.Serializable]
public class TriggerLeftPipe : MonoBehaviour {
	private GameObject game;
	private Game GameX;
	
	// Use this for initialization
	public virtual void  Start (){
		game = GameObject.FindWithTag("Game");
		GameX = game.GetComponent(typeof(Game)) as Game;
	}
	
	public virtual void  OnTriggerEnter ( Collider thing  ){
		if (thing.tag == "Ball") {
			
		    Vector3 localPos = GameX.pipeLeft.transform.localPosition;
		    localPos.z = -200;
		    GameX.pipeLeft.transform.localPosition = localPos;
			
		    GameX.ballRespawn(GameX.ball);
		    collider.enabled = false;
	    }
    }
	
	public virtual void  enableTriggerField (){
		collider.enabled = true;
	}
    
    // Update is called once per frame
	public virtual void  Update (){
		
	}

    public virtual void Main (){}
}
