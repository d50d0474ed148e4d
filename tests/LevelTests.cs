/*
 * xUnit checks of level flow through the Play helper: enemy waves and the round timer, the
 * starting panel, victory with its stars and saved flags, and defeat. Each test loads a level with
 * Play.Level and matches the text Play.Run returns, or reads the live GameController and
 * PlayerPrefs afterwards. The waits are timed against each level's waves, so changing spawn times
 * or counts means changing these waits.
 */
using System.Linq;
using MadLevelManager;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelOneSpawnsTwoRoundsOfFiveAndFillsTheTimer()
	{
		// After 8 s the first five Zombie1 clones are out and the timer is half full; by 17.6 s in
		// all the second five have come and the timer is full.
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), "wait 8", "show RoundTimer", "tag Enemy", "wait 9.6", "show RoundTimer", "tag Enemy"]);
		string five = "Zombie1(Clone), Zombie1(Clone), Zombie1(Clone), Zombie1(Clone), Zombie1(Clone)";
		Assert.Contains("slider: 50\n" + five + "\n", output);
		Assert.EndsWith("slider: 100\n" + five + ", " + five + "\n", output);
	}

	[Fact]
	public void LevelTenSpawnsOnlyTheFifthKind()
	{
		Assert.EndsWith("\nZombie5(Clone), Zombie5(Clone), Zombie5(Clone), Zombie5(Clone)\n", Play.Run(Play.Defaults, [.. Play.Level(10), "wait 8", "tag Enemy"]));
	}

	[Fact]
	public void LevelNineLastRoundSendsOneBoss()
	{
		string output = Play.Run(Play.Defaults, [.. Play.Level(9), "wait 32", "tag Enemy"]);
		// Sixteen clones in all by 32 s, with exactly one Zombie4, listed last.
		Assert.Equal(16, Play.Count(output, "(Clone)"));
		Assert.Equal(1, Play.Count(output, "Zombie4(Clone)"));
		Assert.EndsWith("Zombie4(Clone)\n", output);
	}

	[Fact]
	public void StartingPanelHoldsTheLevelUntilStart()
	{
		// With StartingInfo 0 the panel stays up and nothing spawns for 3 s; StartGame hides it,
		// enemies then spawn, and StartingInfo is saved as 1.
		string output = Play.Run(Play.Defaults + "StartingInfo = 0\n", [.. Play.Level(1), "wait 3", "show StartingPanel", "tag Enemy",
			"click StartingPanel StartGame", "wait 3", "show StartingPanel", "tag Enemy", "prefs"]);
		Assert.Contains("StartingPanel: active, position (0.00, 0.00, 0.00)\n\nStartingPanel: inactive, position (0.00, 0.00, 0.00)\nZombie1(Clone)", output);
		Assert.Contains("StartingInfo = 1\n", output);
	}

	[Fact]
	public void VictoryWaitsForTheLastEnemyThenShowsStars()
	{
		// Nine head shots leave one of level 1's ten enemies, so the end canvas stays hidden; the
		// tenth kill is expected to bring the ad, the canvas and all three stars.
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), "wait 17.7", .. Play.Shoot("Head", 9), "wait 2", "show EndCanvas", .. Play.Shoot("Head"), "wait 2",
			"show EndCanvas", "show EndText", "show LevelText", "show Star1", "show Star2", "show Star3", "prefs"]);
		Assert.Contains("EndCanvas: inactive", output);
		Assert.Contains("interstitial ad shown\nEndCanvas: active", output);
		Assert.Contains("text: COMPLETED,", output);
		Assert.Contains("text: LEVEL 1,", output);
		Assert.Contains("image: fullB,", output);
		Assert.Contains("image: fullS,", output);
		Assert.Contains("image: fullG,", output);
		Assert.Contains("Level 1_completed = 1\nLevel 1_star_1 = 1\nLevel 1_star_2 = 1\nLevel 1_star_3 = 1\n", output);
	}

	[Theory]
	[InlineData(100, 50, "fullB fullS fullG", "star_1 star_2 star_3 completed")]
	[InlineData(100, 40, "fullB fullS -", "star_1 star_2 completed")]
	[InlineData(50, 100, "fullB - -", "star_1 completed")]
	[InlineData(40, 100, "- - -", "completed")]
	[InlineData(0, 100, "- - -", "")]
	public void StarsFollowHealthAndBarricade(float health, float barricade, string stars, string flags)
	{
		// In these rows health 50 earns the first star and 40 does not, barricade 50 earns the
		// third and 40 does not; health 0 saves no flag, not even completed.
		Play.Run(Play.Defaults, [.. Play.Level(3), "slider HealthSlider " + health, "slider BarricadeSlider " + barricade]);
		var game = GameObject.Find("GameController").GetComponent<GameController>();
		Play.Capture(game.Victory);
		Assert.Equal(stars, string.Join(" ", new[] { game.Star1, game.Star2, game.Star3 }.Select(s => s.sprite == null ? "-" : s.sprite.name)));
		// Counts only flags stored as 1 under keys such as "Level 3_star_1".
		Assert.Equal(flags, string.Join(" ", new[] { "star_1", "star_2", "star_3", "completed" }.Where(f => PlayerPrefs.GetInt(MadLevel.currentLevelName + "_" + f) == 1)));
		Assert.Equal("Level 3", MadLevel.currentLevelName);
	}

	[Fact]
	public void DefeatShowsFailedWithoutNextLevel()
	{
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), .. Play.Lose("Zombie1(Clone)"), "show EndText", "show LevelText", "show NextLevel"]);
		Assert.Contains("interstitial ad shown\nEndText: active, position (0.00, 0.00, 0.00)\n  text: FAILED,", output);
		Assert.Contains("text: LEVEL 1,", output);
		Assert.Contains("NextLevel: inactive", output);
	}

	[Fact]
	public void NoAdAtLevelEndWhenShowAdsIsNo()
	{
		string output = Play.Run(Play.Defaults + "ShowAds = no\n", [.. Play.Level(1), .. Play.Lose("Zombie1(Clone)"), "show EndText"]);
		Assert.Contains("text: FAILED,", output);
		Assert.DoesNotContain("interstitial ad shown", output);
	}
}
