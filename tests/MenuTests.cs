/*
 * xUnit checks of the menus, saved settings, scene loading, pausing and the cut scene, run through
 * the Play helper. Tests pass saved settings, or null for none, with host commands to Play.Run and
 * match the returned text, including "scene: N Name" lines for loads. Some then check global
 * state, such as AudioListener.volume, Time.timeScale and Camera.allCameras. The build indices
 * asserted here are 0 Main Menu, 2 Shop, 3 Level Selector and 4 Game Finished.
 */
using OBDEZA;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstStartSavesTheDefaults()
	{
		// Null means nothing is saved; the expected block lists the defaults in key order, so it
		// needs the prefs dump in that order.
		string output = Play.Run(null, "wait 0.1", "prefs");
		Assert.Contains("BarricadeLevel = 1\nGame Volume = 0.6\nHealthLevel = 1\nPistol1Level = 1\nShowAds = yes\nSlot1 = weapon1\nStartingInfo = 0\n", output);
	}

	[Fact]
	public void StartKeepsWhatIsSavedAndAppliesTheVolume()
	{
		// Values saved in another order come back unchanged, and the saved 0.3 is applied to the
		// listener volume.
		string output = Play.Run("ShowAds = no\nGame Volume = 0.3\nStartingInfo = 1\nPistol1Level = 4\nSlot1 = weapon1\nHealthLevel = 2\nBarricadeLevel = 3\n", "wait 0.1", "prefs");
		Assert.Contains("BarricadeLevel = 3\nGame Volume = 0.3\nHealthLevel = 2\nPistol1Level = 4\nShowAds = no\nSlot1 = weapon1\nStartingInfo = 1\n", output);
		Assert.Equal(0.3f, AudioListener.volume);
	}

	[Fact]
	public void VolumeSliderStartsAtTheSavedVolumeAndSavesMoves()
	{
		// The slider opens at the default 0.6; moving it to 0.25 saves and applies the new volume.
		string output = Play.Run(Play.Defaults, "wait 0.1", "show VolumeSlider", "slider VolumeSlider 0.25", "wait 0.1", "prefs");
		Assert.Contains("slider: 0.6\n", output);
		Assert.Contains("Game Volume = 0.25\n", output);
		Assert.Equal(0.25f, AudioListener.volume);
	}

	[Fact]
	public void MoneyLabelShowsTheSavedMoney()
	{
		Assert.Contains("text: You have : 1234 $,", Play.Run(Play.Defaults + "PlayerPref_MONEY = 1234\n", "show Money"));
	}

	[Fact]
	public void SceneButtonShowsLoadingThenLoadsTheLevel()
	{
		string output = Play.Run(Play.Defaults, "click Menu LoadScene Shop", "show Loading", "wait 0.02");
		Assert.Contains("Loading: active", output);
		Assert.Contains("scene: 2 Shop", output);
	}

	[Fact]
	public void UnpauseButtonUnfreezesTimeAndLoads()
	{
		// Escape pauses first, so loading from the pause menu must also put timeScale back to 1.
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), "key Escape", "wait 0.1", "click PauseMenu LoadScene Main Menu", "show Loading", "wait 0.02"]);
		Assert.Contains("Loading: active", output);
		// Lines reading Woohoo20 are stripped so the check sees the scene load and the menu music
		// at the very end.
		Assert.EndsWith("scene: 0 Main Menu\nsound: MenuMusic\n", output.Replace("Woohoo20\n", ""));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AsyncLoadShowsTheBarAndLoadsByBuildIndex()
	{
		// ClickAync takes a build index; the loading bar shows 0 before the load of scene 3 goes
		// through.
		string output = Play.Run(Play.Defaults, "click Menu ClickAync 3", "show Loading", "show LoadingBar", "wait 0.02");
		Assert.Contains("Loading: active", output);
		Assert.Contains("LoadingBar: active, position (0.00, 0.00, 0.00)\n  slider: 0\n", output);
		Assert.Contains("scene: 3 Level Selector", output);
	}

	[Theory]
	[InlineData(1, "Zombie1(Clone)", "selector", "scene: 3 Level Selector")]
	[InlineData(27, "Zombie1(Clone)", "next", "scene: 4 Game Finished")]
	public void EndOfLevelChoiceLoadsItsScene(int level, string enemy, string choice, string scene)
	{
		// The ad is expected just before the chosen scene loads; next from level 27 goes to scene
		// 4 rather than to another level.
		string output = Play.Run(Play.Defaults, [.. Play.Level(level), .. Play.Lose(enemy), "click EndCanvas Load " + choice, "wait 0.02"]);
		Assert.Contains("interstitial ad shown\n" + scene, output);
	}

	[Theory]
	[InlineData("restart", "slider: 50\n")]
	[InlineData("next", "slider: 25\n")]
	public void EndOfLevelRestartAndNextPlayTheirLevelsWaves(string choice, string timerAfterFirstRound)
	{
		// Restart replays level 1, whose timer reads 50 at 8.6 s; next plays the following level,
		// whose timer is expected at 25 by 7.6 s.
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), .. Play.Lose("Zombie1(Clone)"), "click EndCanvas Load " + choice, "wait 0.1", "wait " + (choice == "next" ? 7.5 : 8.5), "show RoundTimer"]);
		Assert.EndsWith(timerAfterFirstRound, output);
	}

	[Fact]
	public void AdditiveLoadAddsTheLevelSelector()
	{
		string output = Play.Run(Play.Defaults, "click Menu LoadScene Game Finished", "wait 0.02", "tag Untagged");
		Assert.Contains("scene: 3 Level Selector\n", output);
		// Game Finished adds the Level Selector on top, so Selector is expected last among the
		// untagged objects.
		Assert.EndsWith("Music, Finish, Cutscene, CutDialog, Dialog, CutSpeed, CutEnd, Selector\n", output);
	}

	[Fact]
	public void MusicOutlivesTheLoadAndSwitchesInTheLevel()
	{
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), "show Music"]);
		// The Music object from the menu is expected still present in level 1, now playing
		// Level2Music.
		Assert.Contains("Music: active, position (0.00, 0.00, 0.00)\n  audio: Level2Music, playing\n", output);
	}

	[Fact]
	public void FpsOverlayShowsFrameTime()
	{
		// 50 fps matches frames of 0.02 s, as 1 / 0.02 = 50.
		Assert.EndsWith("ms (50 fps)\n", Play.Run(Play.Defaults, "wait 1", "gui"));
	}

	[Fact]
	public void EscapePausesAndResumesAndQuitEnds()
	{
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), "wait 1", "key Escape", "wait 0.1", "show PauseMenu", "tag Enemy", "wait 3", "tag Enemy",
			"click PauseManager Pause", "wait 0.1", "show PauseMenu", "click PauseManager Quit", "prefs"]);
		// While paused the single Zombie1 stays the only enemy for 3 s; Pause again hides the
		// menu.
		Assert.Contains("PauseMenu: active, position (0.00, 0.00, 0.00)\nZombie1(Clone)\nZombie1(Clone)\nPauseMenu: inactive", output);
		// No ShowAds key may appear in the prefs dump after Quit.
		Assert.DoesNotContain("ShowAds", output);
	}

	[Fact]
	public void CutSceneActionsSendTheDialogSetSpeedAndLoad()
	{
		// The three anim commands are expected to do this: CutDialog finds no StartDialog
		// receiver, CutSpeed halves time, and CutEnd removes the cameras and queues Main Menu for
		// the next step.
		string output = Play.Run(Play.Defaults, "click Menu LoadScene Game Finished", "wait 0.02", "anim CutDialog", "anim CutSpeed", "anim CutEnd");
		Assert.Contains("error: SendMessage StartDialog has no receiver!", output);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Empty(Camera.allCameras);
		Assert.Contains("scene: 0 Main Menu", Play.Capture(() => UnityEngine.EngineHost.Step(0.02f)));
	}

	[Fact]
	public void CutSceneDialogWithoutDialogObjectWarns()
	{
		Play.Run(Play.Defaults);
		// A lone CC_GUI with no dialog object only logs a warning naming its game object.
		string output = Play.Capture(() => new GameObject("Lone").AddComponent<CC_GUI>().OnAnimEvent());
		Assert.Equal("warning: CC_GUI.OnAnimEvent: no dialog GO specified: Lone\n", output);
	}
}
