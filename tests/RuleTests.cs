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
			manager.trophyName = null;
			manager.trophyCup(score);
			Assert.Equal((score, cup, robot), (score, manager.trophyName, manager.Robot.spriteName));
		}
	}
}
