/*
 * Runs table-driven checks of the scoring rules against one live scene per fact: trophy and robot
 * bands, rank names, spin lifting with speed capping, and goal points. Bands are probed at both
 * edges.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests {
	[Fact]
	public void TrophyAndRobotBands() {
		ScoreScreen();
		ScoreManager manager = Find<ScoreManager>("ScoreManager");
		foreach ((int score, string cup, string robot) in new[] {
			(499, null, "Robot3"), (500, "BronzeCup", "Robot2"), (1999, "BronzeCup", "Robot2"), (2000, "SilverCup", "Robot2"),
			(4999, "SilverCup", "Robot2"), (5000, "GoldCup", "Robot1"), (19999, "GoldCup", "Robot1"), (20000, "GoldCup", "Robot4") }) {
			// trophyName is cleared for each case, so a score under 500 proves null rather than a
			// leftover cup.
			manager.trophyName = null;
			manager.trophyCup(score);
			Assert.Equal((score, cup, robot), (score, manager.trophyName, manager.Robot.spriteName));
		}
	}

	[Fact]
	public void RankBandsAndTheirEdges() {
		ScoreScreen("wait 0.02");
		ScoreManager manager = Find<ScoreManager>("ScoreManager");
		foreach ((int score, string rank) in new[] { (9, "DODGY PONG"), (10, "BETTER NOVICE"), (49, "INDISPUTABLE NOVICE"),
			(50, "BETTER ROOKIE"), (129, "INDISPUTABLE ROOKIE"), (20449, "INDISPUTABLE VADER"), (20450, "JEFF VADER") }) {
			Assert.Equal(rank, manager.rankingSystem(score));
			// jeffVader is expected to be set only from 20450 up.
			Assert.Equal(score >= 20450, manager.jeffVader);
		}
	}

	[Fact]
	public void BallLiftsSpinToMinSpinAndCapsItsSpeed() {
		Serve();
		// Spin under 0.5 in size is lifted to 0.5 with its sign kept, and 0 goes positive, while
		// -3 stays. Velocity (30,40,0) has magnitude 50 and should end at maxBallSpeed.
		foreach ((float spin, float lifted) in new[] { (0f, 0.5f), (0.1f, 0.5f), (-0.1f, -0.5f), (-3f, -3f) }) {
			TheGame.ballSpin = spin;
			TheGame.ball.rigidbody.velocity = new Vector3(30, 40, 0);
			Run("wait 0.02");
			Assert.Equal(lifted, TheGame.ballSpin);
			Assert.Equal(TheGame.maxBallSpeed, TheGame.ball.rigidbody.velocity.magnitude, 3);
		}
	}

	[Fact]
	public void GoalPointsGrowWithBouncesTimesTheMultiplier() {
		Serve();
		foreach (string trigger in new[] { "Goal", "RightField" }) {
			// Points for 0 to 4 bounces are 0, 1, 3, 10 and 25, times the multiplier count 3, so 4
			// bounces give 75. Only Goal raises the count to 4.
			foreach ((int bounces, int points) in new[] { (0, 0), (1, 1), (2, 3), (3, 10), (4, 25) }) {
				TheGame.score = 0;
				TheGame.multiplierGoalCount = 3;
				TheGame.bounceCount = bounces;
				Run("enter " + trigger);
				Assert.Equal((points * 3, trigger == "Goal" ? 4 : 3), (TheGame.score, TheGame.multiplierGoalCount));
			}
		}
	}
}
