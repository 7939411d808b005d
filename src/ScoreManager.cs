/*
 * Runs the end-of-game score screen. Start plays a death clip picked by the stored "FireDeath"
 * flag and shows the current and high scores from PlayerPrefs. After one second it builds and
 * stores the rank text, starts the new-high-score flash, and submits the score through
 * SocialManager. Last it calls trophyCup to pick the cup and robot sprite. setRobot restarts a
 * timer that Update uses, through moveRobot, to slide the robot in and back out. The parities of
 * the two random values chosen first decide which spoken clips play.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class ScoreManager : MonoBehaviour {

	/// <summary>
	/// Filled in Start: the current score, the stored high score, and the rank text from
	/// rankingSystem.
	/// </summary>
	public UILabel scoreCurrent;
	public UILabel scoreHigh;
	public UILabel scoreRank;
	
	/// <summary>
	/// All clips play through this object's AudioSource; the trophy clips play at half volume.
	/// </summary>
	public AudioClip trophyWin;
	public AudioClip SilverTrophy;
	public AudioClip GoldTrophy;
	public AudioClip GameOver;
	public AudioClip GameOverBallHitWater;
	public AudioClip GameOverKeepYourBallsDryGameOver;
	public AudioClip GameOverYourBustingMyBalls;
	public AudioClip GameOverBatDestroyed;
	
	public AudioClip SHARE;
	public AudioClip YourRank;
	public AudioClip Toasteeee;
	
	/// <summary>
	/// Overwritten by createTitlesArray in Start, so values set in the inspector are replaced.
	/// </summary>
	public string[] names;
	public string[] titlesBeginner;
	public string[] titlesAdvanced;
	
	public UISprite trophy;
	public UISprite Robot;
	
	/// <summary>
	/// Local positions: the robot moves toward endMarker for three seconds after setRobot, then
	/// drifts back toward startMarker.
	/// </summary>
	public Vector3 startMarker = new Vector3(761f,-269f,0f);
	public Vector3 endMarker = new Vector3(541f,-269f,0f);
	public float speed = 1;
	public float startTime;
	/// <summary>
	/// Empty until setRobot runs; Update only moves the robot once a name is set.
	/// </summary>
	public string RobotName = string.Empty;
	public int titlesArrayLength = 5;
	public GameObject newHighScoreImage;
	public bool newHighScoreFlash = false;
	/// <summary>
	/// counter counts frames while flashing; toggle is the high-score image's current visibility.
	/// </summary>
	public bool toggle;
	public int counter; 
	public static String RobotBronze = "Robot3";
	public static String RobotSilver = "Robot2"; //silver cup
	public static String RobotGold = "Robot1"; //gold cup
	public static String RobotElite = "Robot4"; //score over 20,000
	public static String BronzeCup = "BronzeCup";
	public static String SilverCup = "SilverCup";
	public static String GoldCup = "GoldCup";

	public string trophyName;

	public SocialManager social;
    /// <summary>
    /// Each holds 0..8; only their parity is used, to choose between audio clips.
    /// </summary>
    public int randValueOne;
    public int randValueTwo;
	
	public float cTime;
	public float lerpPercent;
	
	//code to keep track of any "hidden" easter eggs
	public bool jeffVader = false;
	public int tempInt;
	
    /// <summary>
    /// Running Start as a coroutine lets the rank, flash and trophy wait one second after the
    /// scores appear.
    /// </summary>
    public IEnumerator Start()
    {
        this.randomValues();
        this.createTitlesArray();

        // A value of 1 selects the bat-destroyed clip; any other value, including an unset key
        // read as 0, selects the water clip.
        if (PlayerPrefs.GetInt("FireDeath") == 1)
        audio.PlayOneShot(GameOverBatDestroyed);

        else audio.PlayOneShot(GameOverBallHitWater);

       int currentScore = PlayerPrefs.GetInt("CurrentScore");

	    //display total score
        string tempScoreCurrent = string.Empty + currentScore;
	    scoreCurrent.text = tempScoreCurrent;

	    scoreHigh.text = string.Empty + PlayerPrefs.GetInt("HighScore");

        yield return new WaitForSeconds(1);

        // rankingSystem both returns the text and starts its own audio.
        scoreRank.text = rankingSystem(int.Parse(tempScoreCurrent));
		PlayerPrefs.SetString("Rank",scoreRank.text);
		
		//controls what is shown on the highscore animated image
		if (PlayerPrefs.GetInt("NewHighScore") == 1) {
			newHighScoreFlash = true;
			// Found by its "social" tag; submitScore reports nothing unless authentication has
			// succeeded.
			social = GameObject.FindGameObjectWithTag("social").GetComponent(typeof(SocialManager)) as SocialManager;
			social.submitScore();
		}
		else newHighScoreFlash = false;

        trophyCup(PlayerPrefs.GetInt("CurrentScore"));
     }
	 
	public virtual void  randomValues (){
	 	// The integer overload excludes the maximum, so both values fall in 0..8.
	 	randValueOne = UnityEngine.Random.Range(0,9);
		randValueTwo = UnityEngine.Random.Range(0,9);
	}
	
    /// <summary>
    /// names and titlesBeginner have 10 entries each and titlesAdvanced has 40; rankingSystem
    /// indexes them by score band.
    /// </summary>
    public virtual void createTitlesArray()
    {
		//max index is equal to num -1
		names = new string[]{"PONG","NOVICE","ROOKIE","CONTENDER","SPINNER","ATHLETE","BRO","CHAMPION","HERO","VADER"};
       
	   //max score = 9
       titlesBeginner = new string[]{"SMELLY","SMALL", "DONKEY", "SHADY", "STINKY", "AWFUL", "AMATEUR", "POOR", "SHODDY", "DODGY"   };

		//max index 39
		titlesAdvanced = new string[]{
			"BETTER","NICE","GOOD","CHARMING",
			"STRONG","KONG","TOUGH",
			"HANDSOME","HAPPY","COOL","SICK","WICKED",
			"AWESOME","SUPER","SMASHING",
			"GREAT","MARVELOUS","SPLENDID",
			"WONDER","SPECIAL","MEGA",
			"CAPTAIN","OFFICER","LORD","DARTH",
			"SENTINEL","STELLA","BELLA","BIG","BRIGHT","CRUCIAL","SPIN",
			"KING","BADDA","SIR","GENERAL","STAR",
			"INCREDIBLE","INDESTRUCTIBLE","INDISPUTABLE"
		};

    }
	 
	/// <summary>
	/// Each band above 10 is twice as wide as the one before it, and its divisor doubles, so every
	/// band maps onto all 40 advanced titles. Example: 200 falls in 130..289, and (200-130)/4 = 17
	/// gives "SPLENDID CONTENDER".
	/// </summary>
	public virtual string rankingSystem ( int score  ){
        String startName = null;
        String finalName = null;

        //names pong - vader
		if (score < 10) {
			// Scores 0..9 index the beginner titles directly.
			startName = titlesBeginner[score];
			finalName = names[0];
		}

        else if (score < 50) {
			startName = titlesAdvanced[score - 10];
			finalName = names[1];	
		}
        else if (score < 130) {
			startName = titlesAdvanced[(score - 50)/2];
			finalName = names[2];
		}
		else if (score < 290) {
			startName = titlesAdvanced[(score - 130)/4];
			finalName = names[3];
		}
		else if (score < 610) {
			startName = titlesAdvanced[(score - 290)/8];
			finalName = names[4];
		}
		else if (score < 1250) {
			startName = titlesAdvanced[(score - 610)/16];
			finalName = names[5];
		}
		else if (score < 2530) {
			startName = titlesAdvanced[(score - 1250)/32];
			finalName = names[6];	
		}
		else if (score < 5090) {
			startName = titlesAdvanced[(score - 2530)/64];
			finalName = names[7];
		}
		else if (score < 10210) {
			startName = titlesAdvanced[(score - 5090)/128];
			finalName = names[8];
		}
        else if (score < 20450) {
            startName = titlesAdvanced[(score - 10210) / 256];
            finalName = names[9];
        }
		else {
			// Scores of 20450 and up get a fixed title and set the jeffVader flag.
			startName = "JEFF";
			finalName = "VADER";
			jeffVader=true;
		}

		// An even randValueTwo plays a single end-game clip; an odd one speaks "your rank"
		// followed by the title and name clips. The text is returned in either case.
		if ((randValueTwo % 2) == 0){
			endGameWav();
		}
		else {
		    StartCoroutine(playYourRankTitleThenName(startName,finalName));
		 }
		return startName + " "+ finalName;
    }
	 
    public virtual void  Update (){

		// While flashing, every 30th frame flips the image, so it shows for 30 frames and then
		// hides for 30.
		if (newHighScoreFlash == true)  {
		        //checking for numbers evenly divisible by 30
            if ((counter += 1) % 30 == 0)
            {
                toggle = !toggle;
		        newHighScoreImage.SetActive(toggle);
			}
		}
		
		if (RobotName != string.Empty)
		moveRobot();
    }
	
	/// <summary>
	/// The robot is always set, even below 500; cup and sprite only show from 500 up.
	/// </summary>
	public virtual void trophyCup ( int score  ){
    // bronze=500 , silver=2000,gold=5000, elite = 20,000   
		
		setRobot(RobotBronze);
		
		// Each band replaces the bronze robot with a new robot and timer. Example: 3000 is above
		// 499 and below 5000, giving SilverCup, the silver robot and the SilverTrophy clip.
		if (score > 499){
			if (score < 2000){
				trophyName = BronzeCup;
				setRobot(RobotSilver);
                audio.PlayOneShot(trophyWin, 0.5f);
			}
			else if(score <5000){
				trophyName = SilverCup;
				setRobot(RobotSilver);
                audio.PlayOneShot(SilverTrophy, 0.5f);
			}
			else if(score<20000){
				trophyName = GoldCup;
				setRobot(RobotGold);
                audio.PlayOneShot(GoldTrophy, 0.5f);
			}
			else{
				trophyName = GoldCup;
				setRobot(RobotElite);
                audio.PlayOneShot(GoldTrophy, 0.5f);
			}
			
			// The cup sprite is shown only for scores of 500 and up.
			trophy.enabled = true;	
			trophy.spriteName = trophyName;
			}
	}
	
	/// <summary>
	/// Loads the clips from Resources by the rank words. Each clip plays only after the previous
	/// clip's length has elapsed, so they do not overlap.
	/// </summary>
	public virtual IEnumerator playYourRankTitleThenName ( string wavTitle  ,   string wavName  ){
		AudioClip sayTitle = Resources.Load(wavTitle) as AudioClip;
		AudioClip sayName = Resources.Load(wavName) as AudioClip;
		
		audio.PlayOneShot(YourRank);
		yield return new WaitForSeconds(YourRank.length);
		audio.PlayOneShot(sayTitle);
		yield return new WaitForSeconds(sayTitle.length);
		audio.PlayOneShot(sayName);
		yield return new WaitForSeconds(sayName.length);
	}
	
	//plays a selection of end game randomly chosen
	public virtual void  endGameWav (){
		// An even randValueOne plays the generic clip; otherwise FireDeath = 1 plays SHARE and any
		// other value plays the keep-dry clip.
		if ((randValueOne % 2 == 0)){
	      	audio.PlayOneShot(GameOver);
		}
		//if you died by the sun, else bat
		else if (PlayerPrefs.GetInt("FireDeath") == 1)
			audio.PlayOneShot(SHARE);
		
	    else 
			audio.PlayOneShot(GameOverKeepYourBallsDryGameOver);
	    
	}
	
	/// <summary>
	/// lerpPercent rises from 0 to 1 over three seconds, and each frame the robot covers that
	/// fraction of its remaining gap to endMarker. For example, at 1.5 seconds it closes half the
	/// gap that frame. After that it closes 2% of its gap to startMarker per frame.
	/// </summary>
	public virtual void  moveRobot (){
		cTime = Time.time - startTime;
		lerpPercent = cTime/3;
				
		if (lerpPercent < 1)
		Robot.transform.localPosition =
			Vector3.Lerp(Robot.transform.localPosition,  endMarker, lerpPercent);
		else 
		Robot.transform.localPosition =
			Vector3.Lerp(Robot.transform.localPosition,  startMarker, 0.02f);
	}
	
	/// <summary>
	/// Resetting startTime restarts the slide in moveRobot.
	/// </summary>
	public virtual void  setRobot ( string whichRobot  ){
		RobotName = whichRobot;
		Robot.spriteName = RobotName;
		startTime = Time.time;
	}
	
    public virtual void Main (){
		trophy.enabled = false;
	}
}
