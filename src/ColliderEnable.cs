/*
 * Finds the Game component on Start and turns this object's collider on whenever enableCollider is
 * called.
 */
using UnityEngine;

public class ColliderEnable : MonoBehaviour {
	
	private GameObject game;
	private Game GameX ;
	
	public void  Start ()
	{		
		game = GameObject.FindWithTag("Game");
		GameX = (Game)game.GetComponent(typeof(Game));
	}
	
	public void enableCollider(){
		
			collider.enabled = true ;
	}
	
	public void  Update ()
	{
		
	}
}
