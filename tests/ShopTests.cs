/*
 * Drives the shop screen end to end through Play.Run: each test starts from saved "KEY = VALUE"
 * text, loads the Shop scene, clicks shop actions, then reads "show" or "prefs" output. The prefs
 * dump lists keys in sorted order, so a run of consecutive keys in an assertion proves that no
 * other key was written between them. When a key appears twice in saved text, the run uses the
 * later value.
 */
using System.Reflection;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Defaults plus a balance of 1000; tests that append another PlayerPref_MONEY line override
	/// this balance.
	/// </summary>
	const string Saved = Play.Defaults + "PlayerPref_MONEY = 1000\n";
	static readonly string[] Shop = { "click Menu LoadScene Shop", "wait 0.1" };

	/// <summary>
	/// Returns the output from the first "BarricadeLevel = " onward, which is the first key of the
	/// sorted dump; if the text is absent, IndexOf gives -1 and Substring throws.
	/// </summary>
	static string Prefs(string output)
	{
		return output.Substring(output.IndexOf("BarricadeLevel = "));
	}

	[Fact]
	public void ShopScreenShowsTheSavedStateAndOneAd()
	{
		// With weapon1 at level 1, the upgrade label reads 1 × 100. An empty Slot2 shows the
		// "object" image, and one shop load shows exactly one interstitial ad.
		string output = Play.Run(Saved, [.. Shop, "wait 0.1", "show Money", "show Weapon1Slider", "show Weapon1Text", "show Weapon2Buy", "show Weapon2Upgrade", "show Weap2Equip", "show Slot1Image", "show Slot2Image"]);
		Assert.Contains("text: You have : 1000 $,", output);
		Assert.Contains("Weapon1Slider: active, position (0.00, 0.00, 0.00)\n  slider: 1\n", output);
		Assert.Contains("text: Upgrade for 100 $,", output);
		Assert.Contains("Weapon2Buy: active", output);
		Assert.Contains("Weapon2Upgrade: inactive", output);
		Assert.Contains("Weap2Equip: inactive", output);
		Assert.Contains("Slot1Image: active, position (0.00, 0.00, 0.00)\n  image: weapon1,", output);
		Assert.Contains("Slot2Image: active, position (0.00, 0.00, 0.00)\n  image: object,", output);
		Assert.Equal(1, Play.Count(output, "interstitial ad shown"));
	}

	[Fact]
	public void BuyWeaponPaysAndShowsUpgradeAndEquip()
	{
		// Weapon2 costs 200, so 1000 becomes 800, and the purchase writes Pistol2Level = 1.
		string output = Play.Run(Saved, [.. Shop, "click Shop BuyWeapon weapon2", "wait 0.1", "show Money", "show Weapon2Buy", "show Weapon2Upgrade", "show Weap2Equip", "prefs"]);
		Assert.Contains("text: You have : 800 $,", output);
		Assert.Contains("Weapon2Buy: inactive", output);
		Assert.Contains("Weapon2Upgrade: active", output);
		Assert.Contains("Weap2Equip: active", output);
		Assert.Contains("Pistol2Level = 1\nPlayerPref_MONEY = 800\n", output);
	}

	[Theory]
	[InlineData(2, 200)]
	[InlineData(3, 500)]
	[InlineData(4, 800)]
	[InlineData(5, 1000)]
	[InlineData(6, 1500)]
	[InlineData(7, 2000)]
	[InlineData(8, 3300)]
	public void BuyPriceTable(int weapon, int price)
	{
		// The balance equals the price, so ending at 0 shows that the whole price was taken and
		// that an exact balance is enough.
		string output = Play.Run(Play.Defaults + "PlayerPref_MONEY = " + price + "\n", [.. Shop, "click Shop BuyWeapon weapon" + weapon, "prefs"]);
		Assert.Contains("Pistol" + weapon + "Level = 1\nPlayerPref_MONEY = 0\n", output);
	}

	[Fact]
	public void NotEnoughMoneyChangesNothing()
	{
		// At 149, every action is short: weapon3 costs 500, upgrading weapon2 from level 1 costs
		// 150, and health from level 1 costs 500. The unbroken key run shows that no Pistol3Level
		// was written.
		string saved = Play.Defaults + "Pistol2Level = 1\nPlayerPref_MONEY = 149\n";
		string output = Play.Run(saved, [.. Shop, "click Shop BuyWeapon weapon3", "click Shop UpgradeWeapon weapon2", "click Shop DoUpgrades health", "prefs"]);
		Assert.Contains("BarricadeLevel = 1\nGame Volume = 0.6\nHealthLevel = 1\nPistol1Level = 1\nPistol2Level = 1\nPlayerPref_MONEY = 149\nShowAds", output);
	}

	[Fact]
	public void UpgradeWeaponPaysLevelTimesPrice()
	{
		// Upgrading weapon1 from level 1 costs 1 × 100, leaving 900; at level 2 the label reads
		// 200 and the slider shows 2.
		string output = Play.Run(Saved, [.. Shop, "click Shop UpgradeWeapon weapon1", "wait 0.1", "show Weapon1Text", "show Weapon1Slider", "prefs"]);
		Assert.Contains("text: Upgrade for 200 $,", output);
		Assert.Contains("slider: 2\n", output);
		Assert.Contains("Pistol1Level = 2\nPlayerPref_MONEY = 900\n", output);
	}

	[Theory]
	[InlineData(1, 100)]
	[InlineData(2, 150)]
	[InlineData(3, 200)]
	[InlineData(4, 350)]
	[InlineData(5, 500)]
	[InlineData(6, 750)]
	[InlineData(7, 1000)]
	[InlineData(8, 1500)]
	public void UpgradePriceTable(int weapon, int price)
	{
		// Starting at level 2 with twice the price, the label reads 2 × price before the click and
		// 3 × price after, and the balance ends at 0. For weapon4: 700, then 1050.
		string saved = Play.Defaults + "Pistol" + weapon + "Level = 2\nPlayerPref_MONEY = " + 2 * price + "\n";
		string output = Play.Run(saved, [.. Shop, "show Weapon" + weapon + "Text", "click Shop UpgradeWeapon weapon" + weapon, "wait 0.1", "show Weapon" + weapon + "Text", "prefs"]);
		Assert.Contains("text: Upgrade for " + 2 * price + " $,", output);
		Assert.Contains("text: Upgrade for " + 3 * price + " $,", output);
		Assert.Contains("Pistol" + weapon + "Level = 3\nPlayerPref_MONEY = 0\n", output);
	}

	[Fact]
	public void HealthAndBarricadeUpgradesCostLevelTimes500()
	{
		// The appended 1500 overrides 1000. Each upgrade from level 1 costs 500, leaving 500, and
		// the level 2 labels read 1000.
		string output = Play.Run(Saved + "PlayerPref_MONEY = 1500\n", [.. Shop, "click Shop DoUpgrades health", "click Shop DoUpgrades barricade", "wait 0.1", "show HealthText", "show BarricadeText", "prefs"]);
		Assert.Contains("HealthText: active, position (0.00, 0.00, 0.00)\n  text: Upgrade for 1000 $,", output);
		Assert.Contains("BarricadeText: active, position (0.00, 0.00, 0.00)\n  text: Upgrade for 1000 $,", output);
		Assert.Contains("BarricadeLevel = 2\nGame Volume = 0.6\nHealthLevel = 2\nPistol1Level = 1\nPlayerPref_MONEY = 500\n", output);
	}

	[Fact]
	public void LevelFiveIsMaxedAndPaysNothing()
	{
		// These later lines override the level-1 defaults. At level 5 all three labels show
		// "Maxed", and the 9000 balance is untouched.
		string saved = Play.Defaults + "Pistol1Level = 5\nHealthLevel = 5\nBarricadeLevel = 5\nPlayerPref_MONEY = 9000\n";
		string output = Play.Run(saved, [.. Shop, "click Shop UpgradeWeapon weapon1", "click Shop DoUpgrades health", "click Shop DoUpgrades barricade", "wait 0.1",
			"show Weapon1Text", "show HealthText", "show BarricadeText", "prefs"]);
		Assert.Equal(3, Play.Count(output, "text: Maxed,"));
		Assert.Contains("BarricadeLevel = 5\nGame Volume = 0.6\nHealthLevel = 5\nPistol1Level = 5\nPlayerPref_MONEY = 9000\n", output);
	}

	[Fact]
	public void EquipFillsTheFirstEmptySlotAndUnequipEmptiesIt()
	{
		string saved = Saved + "Pistol2Level = 1\nPistol3Level = 1\n";
		// With weapon1 in Slot1, weapon2 takes Slot2 and weapon3 takes Slot3, and an equipped
		// weapon hides its equip button. Unequipping slot2 restores the "object" image, shows the
		// button again and saves Slot2 as an empty value.
		string output = Play.Run(saved, [.. Shop, "click Shop EquipWeapon weapon2", "click Shop EquipWeapon weapon3", "wait 0.1", "show Slot2Image", "show Slot3Image", "show Weap2Equip",
			"click Shop UnequipWeapon slot2", "wait 0.1", "show Slot2Image", "show Weap2Equip", "prefs"]);
		Assert.Contains("Slot2Image: active, position (0.00, 0.00, 0.00)\n  image: weapon2,", output);
		Assert.Contains("Slot3Image: active, position (0.00, 0.00, 0.00)\n  image: weapon3,", output);
		Assert.Contains("Weap2Equip: inactive", output);
		Assert.Contains("Slot2Image: active, position (0.00, 0.00, 0.00)\n  image: object,", output);
		Assert.Contains("Weap2Equip: active", output);
		Assert.Contains("Slot2 = \nSlot3 = weapon3\n", output);
	}

	[Theory]
	[InlineData("Slot2 = weapon3\nSlot3 = weapon4\n", "weapon2")]
	[InlineData("Slot3 = weapon2\n", "weapon2")]
	[InlineData("Slot2 = weapon2\n", "weapon2")]
	public void EquipChangesNothingWhenSlotsAreFullOrTheWeaponIsInTheOther(string slots, string weapon)
	{
		string output = Play.Run(Saved + slots, [.. Shop, "click Shop EquipWeapon " + weapon, "prefs"]);
		// The Slot keys and StartingInfo end the sorted dump, so EndsWith proves that the slot
		// lines stay exactly as saved and that no slot key was added.
		Assert.EndsWith("Slot1 = weapon1\n" + slots + "StartingInfo = 1\n", output);
	}

	[Fact]
	public void UnpaidCoinPacksCreditNothing()
	{
		// Without a paid store answer, each pack reports that it was not completed, and the
		// balance and ShowAds stay as saved.
		string output = Play.Run(Saved, [.. Shop, "click Shop Button1", "click Shop Button2", "click Shop Button3", "prefs"]);
		Assert.Contains("pack1 was not completed", output);
		Assert.Contains("pack2 was not completed", output);
		Assert.Contains("pack3 was not completed", output);
		Assert.Contains("PlayerPref_MONEY = 1000\nShowAds = yes\n", output);
	}

	[Theory]
	[InlineData(1, 2000)]
	[InlineData(2, 4000)]
	[InlineData(3, 11000)]
	public void PaidCoinPacksCreditMoneyAndStopAds(int pack, int money)
	{
		// storeAnswersPaid is private and static, so its value outlives a single run. The finally
		// block resets it so that later tests see unpaid packs, and disabled test parallelization
		// keeps other tests from running while it is true.
		FieldInfo paid = typeof(GameBillingManagerExample).GetField("storeAnswersPaid", BindingFlags.NonPublic | BindingFlags.Static);
		paid.SetValue(null, true);
		try
		{
			// The packs add 1000, 3000 and 10000 to the 1000 balance and set ShowAds to no.
			// Reloading the shop then shows no second ad.
			string output = Play.Run(Saved, [.. Shop, "click Shop Button" + pack, "click Shop LoadScene Shop", "wait 0.1", "prefs"]);
			Assert.Contains("PlayerPref_MONEY = " + money + "\nShowAds = no\n", output);
			Assert.Equal(1, Play.Count(output, "interstitial ad shown"));
		}
		finally
		{
			paid.SetValue(null, false);
		}
	}
}
