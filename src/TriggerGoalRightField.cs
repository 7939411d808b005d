/*
 * Scores the ball with the same bounce-based point table as TriggerGoal, but leaves the goal
 * multiplier unchanged. The sun sprite switches to shades after four bounces, and the ball then
 * respawns.
 */
using UnityEngine;
[System.Serializable]
public class TriggerGoalRightField : MonoBehaviour {
	private GameObject game;
	private Game GameX;
	
	public AudioClip goalclip;
	
	
	// Use this for initialization
	public virtual void  Start (){
		game = GameObject.FindWithTag("Game");
		GameX = game.GetComponent(typeof(Game)) as Game;
		
	}
	
	// Update is called once per frame
	public virtual void  Update (){

	}
	
	public virtual void  OnTriggerEnter ( Collider thing  ){
		// This plays before the tag check, so any collider entering the trigger sounds the clip.
		audio.PlayOneShot(goalclip);
		if (thing.tag == "Ball") {
		    
		    if (GameX.bounceCount == 1){
		        GameX.sun.spriteName = Game.SP_Sun;
				GameX.score = GameX.score + 1 * GameX.multiplierGoalCount;

		    }
			else if (GameX.bounceCount == 2){
			    GameX.sun.spriteName = Game.SP_Sun;
				GameX.score = GameX.score + 3 * GameX.multiplierGoalCount;
		    }
			else if (GameX.bounceCount == 3){
			    GameX.sun.spriteName = Game.SP_Sun;
				GameX.score = GameX.score + 10 * GameX.multiplierGoalCount;
		    }
			else if (GameX.bounceCount == 4){
			    GameX.sun.spriteName = Game.SP_Sun_Shades;
				GameX.score = GameX.score + 25 * GameX.multiplierGoalCount;
		    }
			
		    GameX.scoreText.text = GameX.score.ToString("F0");
		    GameX.ballRespawn(GameX.ball);
	    }
    }

    public virtual void Main (){}
}
