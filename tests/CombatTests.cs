/*
 * xUnit checks of the game's combat, run through the Play helper: each test hands Play.Run a block
 * of saved "KEY = VALUE" settings and a script of host commands, then searches the text it
 * returns. The asserts read what the show, tag and prefs commands print. Several tests then reach
 * into the live scene with GameObject.Find or FindGameObjectWithTag and call game methods
 * directly, which relies on Play.Run leaving its last scene in place. The expected numbers come
 * from game code, so changing weapon, armour or enemy values means changing these tables with
 * them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests
{
	/// <summary>
	/// Color.green as Color.ToString prints it, the highlight the asserts expect on the selected
	/// slot.
	/// </summary>
	const string Green = "color RGBA(0.000, 1.000, 0.000, 1.000)";

	[Fact]
	public void WeaponHudShowsSlotsAndSwitchesThePlayer()
	{
		// Slot 2 is saved with weapon4 at level 2; choosing slot 2 is expected to swap the player
		// to the shotgun, turn that slot green and turn slot 1 white.
		string output = Play.Run(Play.Defaults + "Slot2 = weapon4\nPistol4Level = 2\n", [.. Play.Level(1), "show Slot1Image", "show Slot2Image", "show Slot3Image", "show Slot1Main",
			"click HUDCanvas ChangeWeapon weapon2", "wait 0.1", "tag PlayerMain", "show Slot1Main", "show Slot2Main", "show Ammo2Text",
			"click HUDCanvas ChangeWeapon weapon3", "wait 0.1", "tag PlayerMain", "show Slot2Main"]);
		Assert.Contains("image: weapon1,", output);
		Assert.Contains("image: weapon4,", output);
		Assert.Contains("image: object,", output);
		// Before any switch, slot 1 carries the green highlight.
		Assert.Contains("Slot1Main: active, position (0.00, 0.00, 0.00)\n  image: none, " + Green, output);
		Assert.Contains("PlayerShotgun(Clone)\nSlot1Main: active, position (0.00, 0.00, 0.00)\n  image: none, color RGBA(1.000, 1.000, 1.000, 1.000)\nSlot2Main: active, position (0.00, 0.00, 0.00)\n  image: none, " + Green, output);
		// Four rounds is the same magazine ReloadRefillsTheWeaponsMagazine expects for weapon 4.
		Assert.Contains("text: 4 x,", output);
		// Choosing slot 3 is expected to leave the shotgun in hand and the highlight on slot 2,
		// since the output must end there.
		Assert.EndsWith("PlayerShotgun(Clone)\nSlot2Main: active, position (0.00, 0.00, 0.00)\n  image: none, " + Green + "\n", output);
	}

	[Fact]
	public void ShotFliesTowardThePointerAtTheFireRate()
	{
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), .. Play.Fire, "show Bullet(Clone)", "show PlayerPistol", "show Ammo1Text",
			"fire on", "wait 1.1", "fire off", "show Ammo1Text"]);
		Assert.Contains("sound: GlockSound\nBullet(Clone): active", output);
		// The speed works out to 300, since 294.17 squared plus 58.83 squared is about 90000.
		Assert.Contains("velocity: (294.17, 58.83, 0.00)", output);
		Assert.Contains("animator: trigger PistolShooting", output);
		// One shot takes the magazine from 12 to 11; holding fire 1.1 s more is expected to take
		// two more shots, leaving 9.
		Assert.Contains("text: 11 x,", output);
		Assert.Contains("text: 9 x,", output);
	}

	[Fact]
	public void NoShotOverUIOrInsideShootBoundary()
	{
		// The first second is spent with the pointer over UI, the second with it at 120, 250,
		// inside the shoot boundary by the test's name; neither may fire, so ammo stays at 12.
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), "mouse 400 300", "ui on", "fire on", "wait 1", "ui off", "mouse 120 250", "wait 1", "fire off", "tag Bullet", "show Ammo1Text"]);
		Assert.DoesNotContain("sound: GlockSound", output);
		Assert.Contains("text: 12 x,", output);
	}

	[Fact]
	public void EmptyMagazineReloadsAfterTheReloadTime()
	{
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), "mouse 400 300", "fire on", "wait 6", "fire off", "show PlayerPistol", "show Ammo1Text", "wait 1", "show Ammo1Text"]);
		// Six seconds of fire are expected to empty the 12-round magazine exactly, play the reload
		// sound and animation, and show 12 again one second later.
		Assert.Equal(12, Play.Count(output, "sound: GlockSound"));
		Assert.Contains("sound: PistolReload\nPlayerPistol: active, position (100.00, 240.00, 0.00)\n  animator: trigger PistolReload", output);
		Assert.Contains("text: 0 x,", output);
		Assert.EndsWith("text: 12 x, color RGBA(1.000, 1.000, 1.000, 1.000)\n", output);
	}

	[Theory]
	[InlineData(2, 2, "6 x")]
	[InlineData(2, 3, "30 x")]
	[InlineData(2, 4, "4 x")]
	[InlineData(2, 5, "25 x")]
	[InlineData(2, 6, "20 x")]
	[InlineData(2, 7, "8 x")]
	[InlineData(2, 8, "50 x")]
	[InlineData(3, 2, "6 x")]
	[InlineData(3, 3, "30 x")]
	[InlineData(3, 4, "4 x")]
	[InlineData(3, 5, "25 x")]
	[InlineData(3, 6, "20 x")]
	[InlineData(3, 7, "8 x")]
	[InlineData(3, 8, "50 x")]
	public void ReloadRefillsTheWeaponsMagazine(int slot, int weapon, string ammo)
	{
		// Saves the weapon into the slot and selects that slot, so the HUD points at its ammo
		// label before ReloadAmmo is called directly.
		Play.Run(Play.Defaults + "Slot" + slot + " = weapon" + weapon + "\n", [.. Play.Level(1), "click HUDCanvas ChangeWeapon weapon" + slot, "wait 0.1"]);
		var equip = GameObject.Find("HUDCanvas").GetComponent<EquipLoader>();
		Text label = slot == 2 ? equip.Ammo2Text : equip.Ammo3Text;
		// Cleared first so the assert sees only what ReloadAmmo writes, not text left over from
		// the switch.
		label.text = "";
		equip.ReloadAmmo();
		Assert.Equal(ammo, label.text);
	}

	[Theory]
	[InlineData(1, "weapon1", 3, 13f)]
	[InlineData(2, "weapon2", 1, 16.5f)]
	[InlineData(2, "weapon3", 2, 8.4f)]
	[InlineData(2, "weapon4", 2, 30f)]
	[InlineData(2, "weapon5", 3, 18.2f)]
	[InlineData(2, "weapon6", 4, 25.2f)]
	[InlineData(2, "weapon7", 5, 60f)]
	[InlineData(2, "weapon8", 1, 17.6f)]
	[InlineData(3, "weapon2", 5, 22.5f)]
	[InlineData(3, "weapon3", 1, 7.7f)]
	[InlineData(3, "weapon4", 3, 32.5f)]
	[InlineData(3, "weapon5", 2, 16.8f)]
	[InlineData(3, "weapon6", 1, 19.8f)]
	[InlineData(3, "weapon7", 2, 48f)]
	[InlineData(3, "weapon8", 4, 22.4f)]
	public void BodyHitDamageFollowsTheEquippedWeaponAndLevel(int slot, string weapon, int level, float damage)
	{
		// Builds the save from the row: weapon.Substring(6) is the number after "weapon", so slot
		// 3 with weapon4 at level 3 gives "Slot3 = weapon4" and "Pistol4Level = 3".
		string saved = Play.Defaults + "Slot" + slot + " = " + weapon + "\nPistol" + weapon.Substring(6) + "Level = " + level + "\n";
		Play.Run(saved, [.. Play.Level(1), "wait 1", "click HUDCanvas ChangeWeapon weapon" + slot, "wait 0.1", .. Play.Fire, "touch Bullet(Clone) Body"]);
		// Compared to three decimal places, since damages such as 16.5 and 8.4 are floats.
		Assert.Equal(damage, GameObject.Find("Bullet(Clone)").GetComponent<DestroyByContact>().damage, 3);
	}

	[Fact]
	public void UnknownWeaponKeepsTheBulletsLastDamage()
	{
		// weapon9 matches no known weapon; the bullet hits the barricade, the slot is switched,
		// then it hits a body, and the 11 it held before the switch is expected to stay.
		Play.Run(Play.Defaults + "Slot2 = weapon9\n", [.. Play.Level(1), "wait 1", .. Play.Fire, "touch Bullet(Clone) Barricade",
			"click HUDCanvas ChangeWeapon weapon2", "touch Bullet(Clone) Body"]);
		Assert.Equal(11f, GameObject.Find("Bullet(Clone)").GetComponent<DestroyByContact>().damage, 3);
	}

	[Fact]
	public void HeadHitDoublesDamageBleedsAndRemovesTheBullet()
	{
		// Level 10, so the enemy is Zombie5; the blank line after the shot's sound means no bullet
		// is listed 0.02 s after the head hit.
		string output = Play.Run(Play.Defaults, [.. Play.Level(10), "wait 1", .. Play.Fire, "touch Bullet(Clone) Head", "wait 0.02",
			"tag Bullet", "show HealthBar", "tag Untagged", "wait 0.4", "tag Untagged"]);
		Assert.Contains("sound: GlockSound\n\nHealthBar: active", output);
		// After one head shot the enemy's health bar is expected at 0.56 of its width.
		Assert.Contains("sprite: color RGBA(0.440, 0.560, 0.000, 0.998), scale (0.56, 0.10, 1.00)", output);
		Assert.Contains(", BloodBig(Clone)\n", output);
		// 0.4 s later the Untagged listing is expected to end with HealthBar rather than the
		// BloodBig clone.
		Assert.EndsWith(", HealthBar\n", output);
	}

	[Fact]
	public void BoundaryRemovesOnlyBulletsLeavingIt()
	{
		// Both the bullet and the player body leave the boundary, but only the bullet is expected
		// to go: the Bullet listing prints empty while PlayerBody remains.
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), .. Play.Fire, "leave Boundary Bullet(Clone)", "leave Boundary PlayerBody",
			"wait 0.02", "tag Bullet", "tag Player"]);
		Assert.EndsWith("sound: GlockSound\n\nPlayerBody\n", output);
	}

	[Fact]
	public void EnemyWalksStopsAttacksAndPaysOnDeath()
	{
		// At BarricadeLevel 2 the zombie walks at speed 2, then stops and attacks on touching the
		// barricade; 84 then 68 fit one hit of 16 about a second apart. A head-shot kill is
		// expected to pay 10, save it as PlayerPref_MONEY and count one kill.
		string output = Play.Run(Play.Defaults + "BarricadeLevel = 2\n", [.. Play.Level(1), "wait 1", "show Zombie1(Clone)", "touch Zombie1(Clone) Barricade", "wait 0.02",
			"show Zombie1(Clone)", "show BarricadeSlider", "wait 1.02", "show BarricadeSlider", .. Play.Shoot("Head"),
			"show Zombie1(Clone)", "show MoneyText", "show MoneyUpdate", "show KillsText", "wait 1", "show BarricadeSlider", "tag Enemy", "prefs"]);
		Assert.Contains("velocity: (-2.00, 0.00, 0.00)\n  animator: trigger , bools \n", output);
		Assert.Contains("velocity: (-0.00, 0.00, 0.00)\n  animator: trigger Attack, bools \n", output);
		Assert.Contains("slider: 84\n", output);
		Assert.Contains("slider: 68\n", output);
		Assert.Contains("bools Death=True\n", output);
		Assert.Contains("text: Earned Money: 10 $,", output);
		Assert.Contains("text: + 10 $,", output);
		Assert.Contains("text: Kills: 1,", output);
		Assert.Contains("\nZombie1(Clone), Zombie1(Clone)\n", output);
		// The barricade still reads 68 a second after the kill, so the dead zombie deals no more
		// damage.
		Assert.Contains("slider: 68\nZombie1(Clone), Zombie1(Clone)\n", output);
		Assert.Contains("PlayerPref_MONEY = 10\n", output);
	}

	[Fact]
	public void EnemyKilledBeforeAnyContactStopsWalking()
	{
		string output = Play.Run(Play.Defaults, [.. Play.Level(1), "wait 1", .. Play.Shoot("Head"), "show Zombie1(Clone)"]);
		// Shot dead while still walking, the zombie is expected to stop at zero velocity (printed
		// -0.00) with only the Death bool set.
		Assert.EndsWith("velocity: (-0.00, 0.00, 0.00)\n  animator: trigger , bools Death=True\n", output);
	}

	[Theory]
	[InlineData(1, 1, 55, 55)]
	[InlineData(3, 2, 65, 60)]
	public void ArmourTakesTenPercentALevelBarricadeFirst(int barricadeLevel, int healthLevel, float barricade, float health)
	{
		// Each level takes 10 percent off a hit: 50 damage at barricade level 1 costs 45 and
		// leaves 55, at level 3 costs 35 and leaves 65; health at level 2 loses 40, leaving 60.
		Play.Run(Play.Defaults + "BarricadeLevel = " + barricadeLevel + "\nHealthLevel = " + healthLevel + "\n", Play.Level(1));
		var player = GameObject.FindGameObjectWithTag("PlayerMain").GetComponent<PlayerController>();
		player.TakeDamage(50);
		Assert.Equal(barricade, player.barricadeSlider.value, 3);
		// 1000 damage breaks the barricade, yet health is expected to stay full, so the excess
		// does not carry over.
		player.TakeDamage(1000);
		Assert.Equal(100, player.healthSlider.value);
		player.TakeDamage(50);
		Assert.Equal(health, player.healthSlider.value, 3);
		// One 0.02 s step after the barricade breaks, no object tagged Wall may remain.
		EngineHost.Step(0.02f);
		Assert.Null(GameObject.FindGameObjectWithTag("Wall"));
	}

	[Fact]
	public void DeathCallsDefeatOnce()
	{
		Play.Run(Play.Defaults, Play.Level(1));
		var player = GameObject.FindGameObjectWithTag("PlayerMain").GetComponent<PlayerController>();
		// Three lethal hits in a row must give one interstitial ad, time frozen at 0 and the
		// FAILED text, so defeat runs only once.
		string output = Play.Capture(() => { player.TakeDamage(1000); player.TakeDamage(1000); player.TakeDamage(1000); });
		Assert.Equal("interstitial ad shown\n", output);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("FAILED", GameObject.Find("GameController").GetComponent<GameController>().EndTExt.text);
	}

	[Fact]
	public void DurationCountsSecondsOfPlay()
	{
		// 65 seconds of play read as one minute and five seconds.
		Assert.Contains("text: Duration: 00 : 01 : 05,", Play.Run(Play.Defaults, [.. Play.Level(1), "wait 65", "show Duration"]));
	}

	[Fact]
	public void MoverMovesAlongItsRightAxis()
	{
		// With no level loaded, the cloud is expected at x 101 after 0.1 s and 10 further on after
		// another second at velocity 10.
		string output = Play.Run(Play.Defaults, "wait 0.1", "show Cloud", "wait 1", "show Cloud");
		Assert.Contains("position (101.00, 400.00, 0.00)\n  velocity: (10.00, 0.00, 0.00)\n", output);
		Assert.Contains("position (111.00, 400.00, 0.00)\n", output);
	}
}
