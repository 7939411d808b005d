/*
 * Keeps a single social object alive across scenes: Awake destroys this object whenever more than
 * one object carries the "social" tag. Start authenticates the local user, and submitScore reports
 * the stored HighScore to the "HighScore" leaderboard only after authentication has succeeded.
 */
using UnityEngine;
[System.Serializable]
public class SocialManager : MonoBehaviour {
	bool authorized;
	
	public virtual void Awake () {
		GameObject[] objs = GameObject.FindGameObjectsWithTag("social");
		
		if (objs.Length > 1) {
			Destroy(this.gameObject);
		} else {
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	
	// Use this for initialization
	public virtual void Start () {
		Social.localUser.Authenticate(ProcessAuthentication);
	}
	
	public virtual void  ProcessAuthentication ( bool success  ){
	    if (success) {
			authorized = true;
		} else {
			Debug.Log ("Failed to authenticate");
			}
	}
	
	public virtual void  submitScore (){
		if (authorized) {
			Social.ReportScore(PlayerPrefs.GetInt("HighScore"), "HighScore", success => onScoreSubmitted());
		}
	}
	
	public virtual void  onScoreSubmitted (){}
	
    public virtual void Main (){}
}
