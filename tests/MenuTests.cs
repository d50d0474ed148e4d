using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstStartSavesTheDefaults()
	{
		string output = Play.Run(null, "wait 0.1", "prefs");
		Assert.Contains("BarricadeLevel = 1\nGame Volume = 0.6\nHealthLevel = 1\nPistol1Level = 1\nShowAds = yes\nSlot1 = weapon1\nStartingInfo = 0\n", output);
	}

	[Fact]
	public void StartKeepsWhatIsSavedAndAppliesTheVolume()
	{
		string output = Play.Run("ShowAds = no\nGame Volume = 0.3\nStartingInfo = 1\nPistol1Level = 4\nSlot1 = weapon1\nHealthLevel = 2\nBarricadeLevel = 3\n", "wait 0.1", "prefs");
		Assert.Contains("BarricadeLevel = 3\nGame Volume = 0.3\nHealthLevel = 2\nPistol1Level = 4\nShowAds = no\nSlot1 = weapon1\nStartingInfo = 1\n", output);
		Assert.Equal(0.3f, AudioListener.volume);
	}

	[Fact]
	public void VolumeSliderStartsAtTheSavedVolumeAndSavesMoves()
	{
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
}
