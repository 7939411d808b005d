using UnityEngine;

public class Menu : MonoBehaviour {
	
	
	/// <summary>
	/// Captured once when Main runs, so it uses the mouse position at that moment.
	/// </summary>
	public Ray ray ;
	
	
	
	public void Update(){
		if(Input.GetKeyDown("a")){
			// Loads scene build index 3 on the a key.
			Application.LoadLevel(3);
		}

		
	}
	
	public void  Main ()
	{
		ray = Camera.main.ScreenPointToRay ( Input.mousePosition ) ;
		// Only hits within 100 units count.
		if (Physics.Raycast ( ray, 100 ) ) {
			print ( "Hit something" );
		}		
			
	}
}
