/*
 * Ends the game when the ball enters the water: it resets the goal multiplier to 1, destroys the
 * ball through Game, and saves the score.
 */
using UnityEngine;
[System.Serializable]
public class TriggerWater : MonoBehaviour {
    private GameObject game;
    private Game GameX;
    public virtual void  Start (){
		game = GameObject.FindWithTag("Game");
		GameX = game.GetComponent(typeof(Game)) as Game;
	}
	
	public virtual void  OnTriggerEnter ( Collider thing  ){
		if (thing.tag == "Ball") {
		    
			GameX.multiplierGoalCount = 1;
		    GameX.ballDestroyGameOver(GameX.ball);
		    GameX.saveScores(GameX.score);
	    }
    }
	public virtual void  Update (){}

    public virtual void Main (){}
}
