/*
 * Drives the game through Play's helpers, with one xUnit fact per job, and checks scene names,
 * Game fields, played clips, saved PlayerPrefs and console output. Each fact starts afresh with
 * Boot, Serve or ScoreScreen, then uses Run for further commands and reads state through TheGame,
 * Find and Played. The facts share static state such as Bat.batTargetX, Engine.objects and the
 * redirected console, which is why Play turns off test parallelization.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test a job of JOBS.md, in its order, each started as the host example starts it.</summary>
public class JobTests {
	[Fact]
	public void StartButtonLoadsTheGame() {
		// Clicking start alone leaves SP_00 loaded, and SP_01 is expected only after the next
		// wait.
		Boot("click StartButton");
		Assert.Equal("SP_00", Application.loadedLevelName);
		Run("wait 0.02");
		Assert.Equal("SP_01", Application.loadedLevelName);
	}

	[Fact]
	public void MenuProbesAndKeyALoadsALevelNotInTheBuild() {
		// Boot's own output already holds the probe message. Key a asks for level 3, which is
		// reported as missing, so SP_00 stays loaded.
		Assert.Contains("Hit something", Boot("show"));
		Assert.Contains("Error: Level 3 is not in the build settings", Run("key a", "wait 0.02"));
		Assert.Equal("SP_00", Application.loadedLevelName);
	}

	[Fact]
	public void GameServesABallASecondAfterLoading() {
		// One second after the click there is still no ball. It is expected within the next 0.1,
		// which is why Serve waits 1.1.
		Boot("click StartButton", "wait 1");
		Assert.Null(TheGame.ball);
		Run("wait 0.1");
		// At the serve, gravity is -1 and the left pipe sits at z -200. Fire and the spin sprite
		// hang under the ball, which flies right with spin of magnitude minSpin. Score is 0, the
		// multiplier count is 1 and every adjusted slab is 100 deep.
		Assert.Equal(-1, Physics.gravity.y);
		Assert.Equal(-200, TheGame.pipeLeft.transform.localPosition.z);
		Assert.Same(TheGame.ball.transform, TheGame.fire.transform.parent);
		Assert.Same(TheGame.ball.transform, TheGame.ball.GetComponent<Ball>().spinSprite.parent);
		Assert.True(TheGame.ball.rigidbody.velocity.x > 0);
		Assert.Equal(TheGame.minSpin, Mathf.Abs(TheGame.ballSpin));
		Assert.Equal((0, 1), (TheGame.score, TheGame.multiplierGoalCount));
		Assert.All(TheGame.boxColliderAdjustZ, slab => Assert.Equal(100, slab.GetComponent<BoxCollider>().size.z));
	}

	[Fact]
	public void SpinBendsTheFlightAndTurnsItsSprite() {
		Serve();
		Transform spin = TheGame.ball.GetComponent<Ball>().spinSprite;
		float turned = spin.rotation.eulerAngles.z;
		// With spin -2 and velocity (1,0,0), one 0.02 wait should bend y to about -0.06. It should
		// also mirror the sprite to scale -1 with the first spin colour and turn it 20 degrees
		// back, wrapped into 0..360 by Mathf.Repeat.
		TheGame.ballSpin = -2;
		TheGame.ball.rigidbody.velocity = new Vector3(1, 0, 0);
		Run("wait 0.02");
		Assert.Equal(-0.06f, TheGame.ball.rigidbody.velocity.y, 2);
		Assert.Equal((-1f, TheGame.spinColors[0]), (spin.localScale.x, spin.gameObject.GetComponent<UISprite>().color));
		Assert.Equal(Mathf.Repeat(turned - 20, 360), spin.rotation.eulerAngles.z, 3);
	}

	[Fact]
	public void KeysMoveTheBatTargetWithinItsLimit() {
		Serve();
		// One second of d should leave the target 0.2 past batLimitX, and 0.1 of left should then
		// bring it to batLimitX - 1. The bat itself lags between the new target and the old one,
		// moving left with negative batSpeed.
		Run("key d", "wait 1");
		Assert.Equal(TheGame.batLimitX + 0.2f, Bat.batTargetX, 3);
		Run("unkey d", "key left", "wait 0.1");
		Assert.Equal(TheGame.batLimitX - 1, Bat.batTargetX, 3);
		Transform bat = Find<Bat>("Bat").transform;
		Assert.InRange(bat.position.x, Bat.batTargetX, TheGame.batLimitX + 0.2f);
		Assert.True(TheGame.batSpeed < 0);
	}

	[Fact]
	public void ArrowButtonsSlideInAndMoveTheBatTarget() {
		Serve();
		// Starting from the 0 that Boot resets, a 0.1 press of LeftButton moves the target to -1.
		// The button should by then have slid to x between -800 and -790.
		Run("press LeftButton", "wait 0.1", "release LeftButton", "wait 0.1");
		Assert.Equal(-1, Bat.batTargetX, 3);
		UISprite button = Find<UISprite>("LeftButton");
		Assert.InRange(button.transform.localPosition.x, -800, -790);
		Assert.InRange(button.width, 170, 270);
	}

	[Fact]
	public void BatHitsRaiseTheStakesAndTheFifthEndsTheRound() {
		Serve();
		UISprite ball = TheGame.ball.GetComponent<UISprite>();
		float spin = TheGame.ballSpin;
		TheGame.batSpeed = 1;
		// These are the sun sprites expected after hits 1 to 4. Ball colours go by hit % 4, so hit
		// 4 uses index 0.
		string[] suns = { Game.SP_Sun, Game.SP_Sun_Worried, Game.SP_Sun_Very_Worried, Game.SP_Sun_FireBall };
		for (int hit = 1; hit <= 4; hit++) {
			float rise = TheGame.ball.rigidbody.velocity.y;
			Run("hit Bat");
			Assert.Equal((hit, suns[hit - 1], TheGame.ballColors[hit % 4]), (TheGame.bounceCount, TheGame.sun.spriteName, ball.color));
			Assert.True(TheGame.ball.rigidbody.velocity.y > rise);
			// Only the first hit checks spin, expecting 0.04 added and then lerped 2% toward zero.
			if (hit == 1) Assert.Equal(Mathf.Lerp(spin + 0.04f, 0, 0.02f), TheGame.ballSpin, 5);
			// Sends the bat collision straight to the ball, as if it rested on the bat between
			// hits.
			TheGame.ball.SendMessage("OnCollisionStay", new Collision { gameObject = GameObject.FindWithTag("Bat") });
		}
		// After four hits the pipe is raised to z 0 and the ball burns. Every clip played on the
		// ball is a bat sound.
		Assert.Equal(0, TheGame.pipeLeft.transform.localPosition.z);
		Assert.Equal("SP_Fire_Ball", ball.spriteName);
		Assert.True(Game.fireParticle.isPlaying);
		Assert.All(Played("Ball"), clip => Assert.StartsWith("Bat", clip));
		// A score of 7 makes the saved CurrentScore recognisable. Two more hits leave bounceCount
		// at 5, so a hit after the fifth is not counted, and the round ends with FireDeath 1.
		TheGame.score = 7;
		Run("hit Bat", "hit Bat");
		Assert.Equal(5, TheGame.bounceCount);
		Run("wait 0.02");
		Assert.Equal("SP_02", Application.loadedLevelName);
		Assert.Equal((1, 7), (PlayerPrefs.GetInt("FireDeath"), PlayerPrefs.GetInt("CurrentScore")));
	}

	[Fact]
	public void WallHitIgnoresTheMovingBat() {
		Serve();
		// The bat is moved first so that batSpeed is nonzero. The wall hit should zero it and fade
		// spin only by the per-frame spinFade lerp.
		Run("key d", "wait 0.1");
		float spin = TheGame.ballSpin;
		Run("hit WallRight");
		Assert.Equal(0, TheGame.batSpeed);
		Assert.Equal(Mathf.Lerp(spin, 0, Time.deltaTime * TheGame.spinFade), TheGame.ballSpin, 5);
	}

	[Fact]
	public void GoalScoresRaisesTheMultiplierAndServesAgain() {
		Serve();
		GameObject first = TheGame.ball;
		// One bounce and a goal should score 1, show x2, serve a new ball and reset the bounces.
		Run("hit Bat", "enter Goal");
		Assert.Equal(("1", "x2", Game.SP_Sun_In_The_Pipe), (TheGame.scoreText.text, TheGame.multiDisplay.text, TheGame.sun.spriteName));
		Assert.Equal(new[] { "GreenGoal1" }, Played("Goal"));
		Assert.NotSame(first, TheGame.ball);
		Assert.Equal(0, TheGame.bounceCount);
	}

	[Fact]
	public void RightFieldScoresWithShadesOnAFireball() {
		Serve();
		GameObject first = TheGame.ball;
		// Four bounces into the right field should score 25 at the starting multiplier count of 1.
		TheGame.bounceCount = 4;
		Run("enter RightField");
		Assert.Equal(("25", Game.SP_Sun_Shades), (TheGame.scoreText.text, TheGame.sun.spriteName));
		Assert.Equal(new[] { "RightFieldGoal" }, Played("RightField"));
		Assert.NotSame(first, TheGame.ball);
	}

	[Fact]
	public void LeftPipeTakesTheBallAndWaitsToBeArmedAgain() {
		Serve();
		GameObject first = TheGame.ball;
		Collider pipe = TheGame.pipeLeft.GetComponent<Collider>();
		// After the pipe takes the ball its collider stays off, so a second entry only logs.
		// Either message turns the collider on again.
		Run("hit Bat", "enter LeftPipe");
		Assert.Equal(-200, TheGame.pipeLeft.transform.localPosition.z);
		Assert.NotSame(first, TheGame.ball);
		Assert.False(pipe.enabled);
		Assert.Contains("collider is off", Run("enter LeftPipe"));
		Run("send LeftPipe enableTriggerField");
		Assert.True(pipe.enabled);
		// It is switched off by hand so that enableCollider is shown to work on its own.
		pipe.enabled = false;
		Run("send LeftPipe enableCollider");
		Assert.True(pipe.enabled);
	}

	[Fact]
	public void WaterEndsTheRound() {
		Serve();
		// The goal raises the multiplier count, and the water is expected to set it back to 1
		// before the round ends on SP_02 without a fire death.
		Run("hit Bat", "enter Goal", "wait 0.1", "enter Water");
		Assert.Equal(1, TheGame.multiplierGoalCount);
		Run("wait 0.02");
		Assert.Equal("SP_02", Application.loadedLevelName);
		Assert.Equal((1, 1, 1, 0), (PlayerPrefs.GetInt("CurrentScore"), PlayerPrefs.GetInt("HighScore"),
			PlayerPrefs.GetInt("NewHighScore"), PlayerPrefs.GetInt("FireDeath")));
	}

	[Fact]
	public void AnEqualScoreIsNoNewHighScore() {
		// Restarting and playing the same one-goal round gives a score equal to the stored high
		// score of 1, so NewHighScore is 0.
		ScoreScreen("click RestartButton", "wait 0.1", "click StartButton", "wait 1.1", "hit Bat", "enter Goal", "wait 0.1", "enter Water");
		Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("CurrentScore"), PlayerPrefs.GetInt("HighScore"), PlayerPrefs.GetInt("NewHighScore")));
	}

	[Fact]
	public void ScoreScreenRanksSpeaksAndAwardsTheRound() {
		ScoreScreen("wait 0.02");
		ScoreManager manager = Find<ScoreManager>("ScoreManager");
		Assert.Equal(("1", "1", false), (manager.scoreCurrent.text, manager.scoreHigh.text, manager.trophy.enabled));
		// Forcing randValueTwo to 1 fixes the spoken rank: the game-over and rank clips are
		// followed by SMALL and PONG.
		manager.randValueTwo = 1;
		Run("wait 1.6");
		Assert.Equal(new[] { "GameOverBallHitWater", "YourRank", "SMALL", "PONG" }, Played("ScoreManager"));
		Assert.Equal("SMALL PONG", PlayerPrefs.GetString("Rank"));
		// played[2] is the SMALL clip, expected to be 0.1 long.
		Assert.Equal(0.1f, Find<AudioSource>("ScoreManager").played[2].length, 3);
		Assert.Equal(("Robot3", false), (manager.Robot.spriteName, manager.trophy.enabled));
		Assert.True(manager.Robot.transform.localPosition.x < manager.startMarker.x);
		Assert.True(manager.newHighScoreFlash);
		Assert.True(manager.newHighScoreImage.activeSelf);
	}

	[Fact]
	public void RestartHidesTheBannerAndReturnsToTheMenu() {
		ScoreScreen("wait 0.04");
		// The banner must be hidden before the menu load, as the first two output lines.
		Assert.Equal(new[] { "[ad] banner hidden", "[load] SP_00" }, Run("click RestartButton", "wait 0.02").Split('\n')[..2]);
	}

	[Fact]
	public void OneSocialManagerSignsInAndReportsANewHighScore() {
		Assert.Contains("[social] signed in", Boot("show"));
		// The high score is reported once the score screen has waited. After a restart there is no
		// second sign-in, and one object tagged social remains.
		Assert.Contains("[social] HighScore: reported 1,", ScoreScreen("wait 1.1"));
		Assert.DoesNotContain("signed in", Run("click RestartButton", "wait 0.1"));
		Assert.Single(GameObject.FindGameObjectsWithTag("social"));
	}

	[Fact]
	public void BannerShowsLogsClicksAndGoesBeforeTheGame() {
		Boot();
		Assert.Contains("[ad] banner shown", Run("wait 0.04"));
		Assert.Contains("Clicked!", Run("click ad"));
		Assert.Equal(new[] { "[ad] banner hidden", "[load] SP_01" }, Run("click StartButton", "wait 0.02").Split('\n')[..2]);
	}

	[Fact]
	public void WhiteFlashEndsInvisibleAfterALoad() {
		Boot("click StartButton", "wait 0.04");
		UISprite flash = Find<UISprite>("WhiteFlash");
		// The flash should be at 0.7 alpha shortly after the load and fully faded 0.3 later.
		Assert.Equal(0.7f, flash.alpha);
		Run("wait 0.3");
		Assert.Equal(0, flash.alpha);
	}

	[Fact]
	public void CameraViewIsFourUnitsWide() {
		Boot("wait 0.02");
		Camera cam = Camera.main;
		// The world width is twice orthographicSize times the pixel aspect ratio, expected to be
		// 4.
		Assert.Equal(4, 2 * cam.orthographicSize * cam.pixelWidth / cam.pixelHeight, 3);
	}

	[Fact]
	public void ScoreButtonIsHiddenFromAwake() {
		Assert.Contains("IN HIDE!", ScoreScreen());
		// Engine.objects is searched by name alone to read the active flag, which Awake is
		// expected to clear after logging IN HIDE!.
		Assert.False(Engine.objects.Single(o => o.name == "ScoreButton").activeSelf);
	}
}
