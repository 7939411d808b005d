/*
 * Scores a goal when an object tagged "Ball" enters this trigger, using the Game component found
 * by its "Game" tag. Points depend on the Game's bounceCount and are scaled by its goal
 * multiplier, which then rises by one. The labels are refreshed, the sun sprite is set to the
 * in-the-pipe sprite, and the ball respawns.
 */
using UnityEngine;
[System.Serializable]
public class TriggerGoal : MonoBehaviour {
	private GameObject game;
	private Game GameX;
	
	
	// Use this for initialization
	public virtual void  Start (){
		game = GameObject.FindWithTag("Game");
		GameX = game.GetComponent(typeof(Game)) as Game;
		
	}
	
	// Update is called once per frame
	public virtual void  Update (){

	}
	
	public virtual void  OnTriggerEnter ( Collider thing  ){
		
		if (thing.tag == "Ball") {
		    
            // The points table maps bounces 1, 2, 3 and 4 to 1, 3, 10 and 25, each times the
            // multiplier; for example, 3 bounces at x2 adds 20. Any other count adds nothing but
            // still raises the multiplier.
            if (GameX.bounceCount == 1){
				GameX.score += (1 * GameX.multiplierGoalCount);
                // Range(0, 0) yields 0, so the first green clip always plays; (0, 3) picks indices
                // 0..2.
                audio.PlayOneShot(GameX.greenGoal[UnityEngine.Random.Range(0, 0)]);
		    }
			else if (GameX.bounceCount == 2){
				GameX.score += (3 * GameX.multiplierGoalCount);
                audio.PlayOneShot(GameX.amberGoal[UnityEngine.Random.Range(0, 3)]);
		    }
			else if (GameX.bounceCount == 3){
				GameX.score += (10 * GameX.multiplierGoalCount);
                audio.PlayOneShot(GameX.redGoal[UnityEngine.Random.Range(0, 2)]);
		    }
			else if (GameX.bounceCount == 4){
				GameX.score += (25 * GameX.multiplierGoalCount);
                audio.PlayOneShot(GameX.fireGoal[UnityEngine.Random.Range(0, 3)]);
		    }
			
			GameX.multiplierGoalCount += 1;
	        GameX.multiDisplay.text = "x" + GameX.multiplierGoalCount;
	         
			
		    GameX.scoreText.text = GameX.score.ToString("F0");
		    GameX.sun.spriteName = Game.SP_Sun_In_The_Pipe;
		    GameX.ballRespawn(GameX.ball);
	    }
    }

    public virtual void Main (){}
}
