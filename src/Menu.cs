using UnityEngine;

public class Menu : MonoBehaviour {
	
	
	/// <summary>
	/// Captured once when the component is created, so it uses the mouse position at that moment.
	/// </summary>
	public Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition ) ;
	
	
	
	public void Update(){
		if(Input.GetKeyDown("a")){
			// Loads scene build index 3 on the a key.
			Application.LoadLevel(3);
		}

		
	}
	
	public void  Main ()
	{
		// Only hits within 100 units count.
		if (Physics.Raycast ( ray, 100 ) ) {
			print ( "Hit something" );
		}		
			
	}
}
