using UnityEngine;
using Xunit;
using static Play;

public class JobTests {
	[Fact]
	public void StartButtonLoadsTheGame() {
		Boot("click StartButton");
		Assert.Equal("SP_00", Application.loadedLevelName);
		Run("wait 0.02");
		Assert.Equal("SP_01", Application.loadedLevelName);
	}

	[Fact]
	public void GameServesABallASecondAfterLoading() {
		Boot("click StartButton", "wait 1");
		Assert.Null(TheGame.ball);
		Run("wait 0.1");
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
	public void WaterEndsTheRound() {
		Serve();
		Run("hit Bat", "enter Goal", "wait 0.1", "enter Water");
		Assert.Equal(1, TheGame.multiplierGoalCount);
		Run("wait 0.02");
		Assert.Equal("SP_02", Application.loadedLevelName);
		Assert.Equal((1, 1, 1, 0), (PlayerPrefs.GetInt("CurrentScore"), PlayerPrefs.GetInt("HighScore"),
			PlayerPrefs.GetInt("NewHighScore"), PlayerPrefs.GetInt("FireDeath")));
	}

	[Fact]
	public void WallHitIgnoresTheMovingBat() {
		Serve();
		Run("key d", "wait 0.1");
		float spin = TheGame.ballSpin;
		Run("hit WallRight");
		Assert.Equal(0, TheGame.batSpeed);
		Assert.Equal(Mathf.Lerp(spin, 0, Time.deltaTime * TheGame.spinFade), TheGame.ballSpin, 5);
	}

	[Fact]
	public void NewHighScoreIsReportedToTheLeaderboard() {
		Assert.Contains("[social] signed in", Boot());
		Assert.Contains("[social] HighScore: reported 1,", ScoreScreen("wait 1.1"));
	}

	[Fact]
	public void BannerShowsLogsClicksAndGoesBeforeTheGame() {
		Boot();
		Assert.Equal("[ad] banner shown", Run("wait 0.02").Trim());
		Assert.Contains("Clicked!", Run("click ad"));
		Assert.Equal(new[] { "[ad] banner hidden", "[load] SP_01" }, Run("click StartButton", "wait 0.02").Split('\n')[..2]);
	}
}
