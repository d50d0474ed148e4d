/*
 * Drives a shop screen whose lasting state is kept in PlayerPrefs. Start reads weapon, health and
 * barricade levels, the equipped slot names and the ad flag, and begins loading an interstitial
 * ad. Update re-reads the money balance every frame and redraws sliders, price texts, slot sprites
 * and the buy, upgrade and equip objects from the cached fields. The UI calls BuyWeapon,
 * UpgradeWeapon, DoUpgrades, EquipWeapon and UnequipWeapon, which change the cached fields and
 * write them straight back under the same keys, so the next Update shows the result. The static
 * purchasedPack methods credit money and turn ads off in PlayerPrefs only.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class ShopLoader : MonoBehaviour {
	/// <summary>
	/// Each weapon has a Buy object, shown while its level is 0, and an Upgrade object, shown once
	/// it is owned.
	/// </summary>
	public GameObject Weapon1Buy, Weapon1Upgrade, Weapon2Buy, Weapon2Upgrade, Weapon3Buy, Weapon3Upgrade, Weapon4Buy, Weapon4Upgrade, Weapon5Buy, Weapon5Upgrade, Weapon6Buy, Weapon6Upgrade, Weapon7Buy, Weapon7Upgrade, Weapon8Buy, Weapon8Upgrade;
	public Slider Weapon1Slider, Weapon2Slider, Weapon3Slider, Weapon4Slider, Weapon5Slider, Weapon6Slider, Weapon7Slider, Weapon8Slider, HealthSlider, BarricadeSlider;
	public Text Weapon1Text, Weapon2Text, Weapon3Text, Weapon4Text, Weapon5Text, Weapon6Text, Weapon7Text, Weapon8Text, HealthText, BarricadeText, Money;
	public GameObject Weap1Equip, Weap2Equip, Weap3Equip, Weap4Equip, Weap5Equip, Weap6Equip, Weap7Equip, Weap8Equip;
	/// <summary>
	/// Weapon levels: 0 means not owned, 1 to 5 means owned, and 5 is the highest UpgradeWeapon
	/// allows. The level also multiplies each weapon's upgrade price.
	/// </summary>
	int Pistol1Level, Pistol2Level, Pistol3Level, Pistol4Level, Pistol5Level, Pistol6Level, Pistol7Level, Pistol8Level;
	int HealthLevel, BarricadeLevel;
	/// <summary>
	/// Equipped weapon names such as "weapon2", also used as Resources sprite names. Slot1 is only
	/// read here, while EquipWeapon and UnequipWeapon manage Slot2 and Slot3.
	/// </summary>
	string Slot1, Slot2, Slot3;
	public Image Slot1Image, Slot2Image, Slot3Image;
	/// <summary>
	/// Cached balance, refreshed from PlayerPrefs each Update and spent by the buy and upgrade
	/// methods before they write it back.
	/// </summary>
	int money;
	/// <summary>
	/// Sprite name loaded for a slot that holds no weapon.
	/// </summary>
	string obj = "object";
	/// <summary>
	/// Set once the interstitial has been displayed, so Update stops trying to show it.
	/// </summary>
	bool shown = false;
	string AdsInfo = "yes";
	bool AdShown = true;

	public InterstitialAd interstitial; 
	void Start () {
			GameBillingManagerExample.init();
			Pistol1Level = PlayerPrefs.GetInt("Pistol1Level");
			Pistol2Level = PlayerPrefs.GetInt ("Pistol2Level");
			Pistol3Level = PlayerPrefs.GetInt ("Pistol3Level");
			Pistol4Level = PlayerPrefs.GetInt ("Pistol4Level");
			Pistol5Level = PlayerPrefs.GetInt ("Pistol5Level");
			Pistol6Level = PlayerPrefs.GetInt ("Pistol6Level");
			Pistol7Level = PlayerPrefs.GetInt ("Pistol7Level");
			Pistol8Level = PlayerPrefs.GetInt ("Pistol8Level");
			HealthLevel = PlayerPrefs.GetInt ("HealthLevel");
			BarricadeLevel = PlayerPrefs.GetInt ("BarricadeLevel");
			Slot1 = PlayerPrefs.GetString ("Slot1");
			Slot2 = PlayerPrefs.GetString ("Slot2");
			Slot3 = PlayerPrefs.GetString ("Slot3");
			// Holds "yes" or "no". The purchasedPack methods write "no", and StartLoader writes
			// "yes" when the key is missing.
			AdsInfo = PlayerPrefs.GetString ("ShowAds");
			// Initialize an InterstitialAd.
		interstitial = new InterstitialAd ("ca-app-pub-0000000000000000/0000000000");
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build ();
		// Load the interstitial with the request.
		interstitial.LoadAd (request);
	}

	void Update () {
		// Retried every frame until the ad has loaded and been shown once. After a pack purchase
		// stores "no", a later Start reads it and the ad is skipped.
		if (AdsInfo == "yes" && !shown){
		ShowInterstitial ();
		}
			
			// Re-read each frame so that money credited by the static purchasedPack methods
			// appears without reloading the scene.
			money = PlayerPrefs.GetInt ("PlayerPref_MONEY");
			Money.text = "You have : " + money + " $";
			//Upgrades
			if (Slot1 != string.Empty)
			Slot1Image.sprite = Resources.Load<Sprite> (Slot1);
			else
			Slot1Image.sprite = Resources.Load <Sprite> (obj);
			// Each slot sprite is loaded by the weapon name stored in that slot, falling back to
			// the obj sprite when the slot is empty. Slot1 above follows the same rule.
			if (Slot2 != string.Empty)
			Slot2Image.sprite = Resources.Load<Sprite> (Slot2);
			else
			Slot2Image.sprite = Resources.Load <Sprite> (obj);
			if (Slot3 != string.Empty)
			Slot3Image.sprite = Resources.Load<Sprite> (Slot3);
			else	
			Slot3Image.sprite = Resources.Load <Sprite> (obj);
			// The health and barricade sliders only update for levels above 0, and StartLoader
			// seeds both at 1. The shown price is level times 500, matching DoUpgrades, so level 3
			// shows 1500 $.
			if(HealthLevel > 0){
			HealthSlider.value = HealthLevel;
			if (HealthLevel == 5)
				HealthText.text = "Maxed";
			else
				HealthText.text = "Upgrade for " + HealthLevel * 500 + " $";
			}
			if(BarricadeLevel > 0){
				BarricadeSlider.value = BarricadeLevel;
				if (BarricadeLevel == 5)
					BarricadeText.text = "Maxed";
				else
				BarricadeText.text = "Upgrade for " + BarricadeLevel * 500 + " $";
			}
			//Weapons
			if(Pistol1Level > 0){
				// Weapon1 has no equip logic, because StartLoader puts it in Slot1 on first run.
				// Its price text uses 100 per level, matching UpgradeWeapon.
				Weapon1Upgrade.SetActive(true);
				Weapon1Buy.SetActive (false);
				Weapon1Slider.value = Pistol1Level;
				if (Pistol1Level == 5)
					Weapon1Text.text = "Maxed";
				else
				Weapon1Text.text = "Upgrade for " + Pistol1Level * 100 + " $";
			}else{
				Weapon1Upgrade.SetActive(false);
				Weapon1Buy.SetActive (true);
			}
			if(Pistol2Level > 0){
				//Text
				Weapon2Upgrade.SetActive(true);
				Weapon2Buy.SetActive (false);
				Weapon2Slider.value = Pistol2Level;
				// Price rates per level are 100, 150, 200, 350, 500, 750, 1000 and 1500 for
				// weapons 1 to 8, and these texts must match the rates in UpgradeWeapon.
				if (Pistol2Level == 5)
					Weapon2Text.text = "Maxed";
				else
				Weapon2Text.text = "Upgrade for " + Pistol2Level * 150 + " $";
				//Equip Button
				if(Slot2 == "weapon2" || Slot3 == "weapon2"){
					// Hide the equip button while this weapon sits in Slot2 or Slot3. Otherwise
					// show it only if one of those slots is free, because EquipWeapon does nothing
					// when both are full.
					Weap2Equip.SetActive(false);
				}
				else if(Slot2 == string.Empty || Slot3 == string.Empty){
					Weap2Equip.SetActive(true);
				}
				else
					Weap2Equip.SetActive(false);
			}else{
				// Level 0 shows the Buy object; BuyWeapon moves the weapon to level 1.
				Weapon2Upgrade.SetActive(false);
				Weapon2Buy.SetActive (true);
			}
			// Weapons 3 to 8 repeat the weapon2 pattern with their own level, rate and name.
			if(Pistol3Level > 0){
				Weapon3Upgrade.SetActive(true);
				Weapon3Buy.SetActive (false);
				Weapon3Slider.value = Pistol3Level;
				if (Pistol3Level == 5)
					Weapon3Text.text = "Maxed";
				else
				Weapon3Text.text = "Upgrade for " + Pistol3Level * 200 + " $";
				if(Slot2 == "weapon3" || Slot3 == "weapon3"){
					Weap3Equip.SetActive(false);
				}
				else if(Slot2 == string.Empty || Slot3 == string.Empty){
					Weap3Equip.SetActive(true);
				}
				else
					Weap3Equip.SetActive(false);
			}else{
				Weapon3Upgrade.SetActive(false);
				Weapon3Buy.SetActive (true);
			}
			if(Pistol4Level > 0){
				Weapon4Upgrade.SetActive(true);
				Weapon4Buy.SetActive (false);
				Weapon4Slider.value = Pistol4Level;
				if (Pistol4Level == 5)
					Weapon4Text.text = "Maxed";
				else
				Weapon4Text.text = "Upgrade for " + Pistol4Level * 350 + " $";
				if(Slot2 == "weapon4" || Slot3 == "weapon4"){
					Weap4Equip.SetActive(false);
				}
				else if(Slot2 == string.Empty || Slot3 == string.Empty){
					Weap4Equip.SetActive(true);
				}
				else
					Weap4Equip.SetActive(false);
			}else{
				Weapon4Upgrade.SetActive(false);
				Weapon4Buy.SetActive (true);
			}
			if(Pistol5Level > 0){
				Weapon5Upgrade.SetActive(true);
				Weapon5Buy.SetActive (false);
				Weapon5Slider.value = Pistol5Level;
				if (Pistol5Level == 5)
					Weapon5Text.text = "Maxed";
				else
				Weapon5Text.text = "Upgrade for " + Pistol5Level * 500 + " $";
				if(Slot2 == "weapon5" || Slot3 == "weapon5"){
					Weap5Equip.SetActive(false);
				}
				else if(Slot2 == string.Empty || Slot3 == string.Empty){
					Weap5Equip.SetActive(true);
				}
				else
					Weap5Equip.SetActive(false);
			}else{
				Weapon5Upgrade.SetActive(false);
				Weapon5Buy.SetActive (true);
			}
			if(Pistol6Level > 0){
				Weapon6Upgrade.SetActive(true);
				Weapon6Buy.SetActive (false);
				Weapon6Slider.value = Pistol6Level;
				if (Pistol6Level == 5)
					Weapon6Text.text = "Maxed";
				else
				Weapon6Text.text = "Upgrade for " + Pistol6Level * 750 + " $";
				if(Slot2 == "weapon6" || Slot3 == "weapon6"){
					Weap6Equip.SetActive(false);
				}
				else if(Slot2 == string.Empty || Slot3 == string.Empty){
					Weap6Equip.SetActive(true);
				}
				else
					Weap6Equip.SetActive(false);
			}else{
				Weapon6Upgrade.SetActive(false);
				Weapon6Buy.SetActive (true);
			}
			if(Pistol7Level > 0){
				Weapon7Upgrade.SetActive(true);
				Weapon7Buy.SetActive (false);
				Weapon7Slider.value = Pistol7Level;
				if (Pistol7Level == 5)
				Weapon7Text.text = "Maxed";
				else
				Weapon7Text.text = "Upgrade for " + Pistol7Level * 1000 + " $";
				if(Slot2 == "weapon7" || Slot3 == "weapon7"){
					Weap7Equip.SetActive(false);
				}
				else if(Slot2 == string.Empty || Slot3 == string.Empty){
					Weap7Equip.SetActive(true);
				}
				else
					Weap7Equip.SetActive(false);
			}else{
				Weapon7Upgrade.SetActive(false);
				Weapon7Buy.SetActive (true);
			}
			if(Pistol8Level > 0){
				Weapon8Upgrade.SetActive(true);
				Weapon8Buy.SetActive (false);
				Weapon8Slider.value = Pistol8Level;
				if (Pistol8Level == 5)
					Weapon8Text.text = "Maxed";
				else
				Weapon8Text.text = "Upgrade for " + Pistol8Level * 1500 + " $";
				if(Slot2 == "weapon8" || Slot3 == "weapon8"){
					Weap8Equip.SetActive(false);
				}
				else if(Slot2 == string.Empty || Slot3 == string.Empty){
					Weap8Equip.SetActive(true);
				}
				else
					Weap8Equip.SetActive(false);
			}else{
				Weapon8Upgrade.SetActive(false);
				Weapon8Buy.SetActive (true);
			}
	}

	
	/// <summary>
	/// Shows the interstitial only once it reports loaded. Until then it logs and leaves shown
	/// false, so Update calls it again on the next frame.
	/// </summary>
	public void ShowInterstitial() {
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			shown = true;
		} else {
			Debug.Log("Interstitial is not ready yet.");
		}
	}

	/// <summary>
	/// Buys a weapon only while its level is 0, for a fixed price: 200, 500, 800, 1000, 1500, 2000
	/// and 3300 for weapons 2 to 8. Too little money or an unmatched name leaves everything
	/// unchanged, and weapon1 has no branch here. The new level and the new balance are written to
	/// PlayerPrefs together.
	/// </summary>
	public void BuyWeapon(string weapon){
		if(weapon == "weapon2" && Pistol2Level < 1){
			if(money >= 200){
				money -= 200;
				Pistol2Level++;
				PlayerPrefs.SetInt("Pistol2Level", Pistol2Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon3" && Pistol3Level < 1){
			if(money >= 500){
				money -= 500;
				Pistol3Level++;
				PlayerPrefs.SetInt ("Pistol3Level", Pistol3Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon4" && Pistol4Level < 1){
			if(money >= 800){
				money -= 800;
				Pistol4Level++;
				PlayerPrefs.SetInt ("Pistol4Level", Pistol4Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon5" && Pistol5Level < 1){
			if(money >= 1000){
				money -= 1000;
				Pistol5Level++;
				PlayerPrefs.SetInt ("Pistol5Level", Pistol5Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon6" && Pistol6Level < 1){
			if(money >= 1500){
				money -= 1500;
				Pistol6Level++;
				PlayerPrefs.SetInt ("Pistol6Level", Pistol6Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon7" && Pistol7Level < 1){
			if(money >= 2000){
				money -= 2000;
				Pistol7Level++;
				PlayerPrefs.SetInt ("Pistol7Level", Pistol7Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon8" && Pistol8Level < 1){
			if(money >= 3300){
				money -= 3300;
				Pistol8Level++;
				PlayerPrefs.SetInt ("Pistol8Level", Pistol8Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}

		}
	}

	/// <summary>
	/// The cost is the current level times 500, charged before the level rises, so level 2 costs
	/// 1000 and leaves level 3. Level 5 is the cap, and a short balance changes nothing.
	/// </summary>
	public void DoUpgrades(string upgrade){
		if(upgrade == "health" && HealthLevel < 5){
			if(money >= HealthLevel * 500){
				money -= HealthLevel * 500;
				HealthLevel++;
				PlayerPrefs.SetInt("HealthLevel", HealthLevel);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		if(upgrade == "barricade" && BarricadeLevel < 5){
			if(money >= BarricadeLevel * 500){
				money -= BarricadeLevel * 500;
				BarricadeLevel++;
				PlayerPrefs.SetInt("BarricadeLevel", BarricadeLevel);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
	}
	
	
	/// <summary>
	/// Each of the three buttons only starts a purchase through the billing helper with a fixed
	/// product ID. Nothing is credited here.
	/// </summary>
	public void Button1() {
		Debug.Log("Button click 1");
		GameBillingManagerExample.purchase("projectexterminate.pack1");
		
	}
	
	public void Button2() {
		Debug.Log("Button click 2");
		GameBillingManagerExample.purchase("projectexterminate.pack2");
		
		
	}
	
	public void Button3() {
		Debug.Log("Button click 3");
		GameBillingManagerExample.purchase("projectexterminate.pack3");
		
	}
	
	/// <summary>
	/// Being static, it works only on PlayerPrefs, not on an instance's cached money. It adds 1000
	/// to the stored balance, turns ads off and saves at once, and the next Update shows the new
	/// balance. Packs 2 and 3 add 3000 and 10000 in the same way.
	/// </summary>
	public static void purchasedPack1(){
		
		int goldvalue = PlayerPrefs.GetInt("PlayerPref_MONEY");
		int newgoldvalue= goldvalue + 1000;
		string showadds = "no";
		PlayerPrefs.SetString("ShowAds", showadds);
		PlayerPrefs.SetInt("PlayerPref_MONEY", newgoldvalue);
		PlayerPrefs.Save();
		

	}
	public static void purchasedPack2(){
		
		int goldvalue = PlayerPrefs.GetInt("PlayerPref_MONEY");
		int newgoldvalue= goldvalue + 3000;
		string showadds = "no";
		PlayerPrefs.SetString("ShowAds", showadds);
		PlayerPrefs.SetInt("PlayerPref_MONEY", newgoldvalue);
		PlayerPrefs.Save();
		
		
	}
	public static void purchasedPack3(){
		
		int goldvalue = PlayerPrefs.GetInt("PlayerPref_MONEY");
		int newgoldvalue= goldvalue + 10000;
		string showadds = "no";
		PlayerPrefs.SetString("ShowAds", showadds);
		PlayerPrefs.SetInt("PlayerPref_MONEY", newgoldvalue);
		PlayerPrefs.Save();
		
	}
	

	/// <summary>
	/// Charges the current level times the weapon's rate, then raises the level by one, up to 5.
	/// For example, weapon4 at level 2 costs 700 and becomes level 3. If money is short, nothing
	/// changes.
	/// </summary>
	public void UpgradeWeapon(string weapon){
		if(weapon == "weapon1" && Pistol1Level < 5){
			if(money >= Pistol1Level * 100){
				money -= Pistol1Level * 100;
				Pistol1Level++;
				PlayerPrefs.SetInt("Pistol1Level", Pistol1Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon2" && Pistol2Level < 5){
			if(money >= Pistol2Level * 150){
				money -= Pistol2Level * 150;
				Pistol2Level++;
				PlayerPrefs.SetInt("Pistol2Level", Pistol2Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon3" && Pistol3Level < 5){
			if(money >= Pistol3Level * 200){
				money -= Pistol3Level * 200;
				Pistol3Level++;
				PlayerPrefs.SetInt ("Pistol3Level", Pistol3Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon4" && Pistol4Level < 5){
			if(money >= Pistol4Level * 350){
				money -= Pistol4Level * 350;
				Pistol4Level++;
				PlayerPrefs.SetInt ("Pistol4Level", Pistol4Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon5" && Pistol5Level < 5){
			if(money >= Pistol5Level * 500){
				money -= Pistol5Level * 500;
				Pistol5Level++;
				PlayerPrefs.SetInt ("Pistol5Level", Pistol5Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon6" && Pistol6Level < 5){
			if(money >= Pistol6Level * 750){
				money -= Pistol6Level * 750;
				Pistol6Level++;
				PlayerPrefs.SetInt ("Pistol6Level", Pistol6Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon7" && Pistol7Level < 5){
			if(money >= Pistol7Level * 1000){
				money -= Pistol7Level * 1000;
				Pistol7Level++;
				PlayerPrefs.SetInt ("Pistol7Level", Pistol7Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
		else if(weapon == "weapon8" && Pistol8Level < 5){
			if(money >= Pistol8Level * 1500){
				money -= Pistol8Level * 1500;
				Pistol8Level++;
				PlayerPrefs.SetInt ("Pistol8Level", Pistol8Level);
				PlayerPrefs.SetInt("PlayerPref_MONEY", money);
			}
		}
	}

	/// <summary>
	/// Fills Slot2 first, then Slot3, and skips the assignment when the other slot already holds
	/// this weapon. So if Slot2 is empty but Slot3 already holds the weapon, nothing happens, and
	/// when both slots are full the call is ignored.
	/// </summary>
	public void EquipWeapon(string weapon){
		if(Slot2 == string.Empty){
			if(Slot3 != weapon){
				Slot2 = weapon;
				PlayerPrefs.SetString("Slot2", Slot2);
			}
		}
		else if(Slot3 == string.Empty){
			if(Slot2 != weapon){
				Slot3 = weapon;
				PlayerPrefs.SetString("Slot3", Slot3);
			}
		}
	}

	/// <summary>
	/// Clears "slot2" or "slot3" and stores the empty name, so Update shows the obj sprite and can
	/// show the equip buttons again. Any other value does nothing.
	/// </summary>
	public void UnequipWeapon(string slot){
		if(slot == "slot2"){
			Slot2 = string.Empty;
			PlayerPrefs.SetString("Slot2", Slot2);
		}
		else if(slot == "slot3"){
			Slot3 = string.Empty;
			PlayerPrefs.SetString("Slot3", Slot3);
		}

	}
}
