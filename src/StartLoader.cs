/*
 * When the scene starts, seeds first-run defaults in PlayerPrefs and applies the stored volume and
 * a running time scale.
 */
using UnityEngine;

public class StartLoader : MonoBehaviour {
	int StartingValue = new int();
	int FirstGun = new int();
	int FirstHealth = new int();
	int FirstBarricade = new int();
	int StartingInfo = new int();
	int Pistol1Level = 1;
	int HealthLevel = 1;
	int BarricadeLevel = 1;
	float gameVolume = .6f;
	string AdsInfo = "yes";
	// Use this for initialization
	void Start () {
		// Ads stay on until a pack purchase stores "no".
		if(PlayerPrefs.HasKey("ShowAds")){
			AdsInfo = PlayerPrefs.GetString("ShowAds");
		}
		else
			PlayerPrefs.SetString("ShowAds", AdsInfo);
		// Undoes a pause that was left at zero time scale.
		if(Time.timeScale == 0)
		Time.timeScale = 1;
		if(PlayerPrefs.HasKey("Game Volume")){
			AudioListener.volume = PlayerPrefs.GetFloat("Game Volume");
		}
		else {
			PlayerPrefs.SetFloat("Game Volume", gameVolume);
			AudioListener.volume = gameVolume;
		}
		StartingInfo = PlayerPrefs.GetInt("StartingInfo");
		// StartingValue is 0, so this stores 0; StartLevel.StartGame later stores 1.
		if(StartingInfo < 1){
			PlayerPrefs.SetInt ("StartingInfo", StartingValue);
		}
		FirstGun = PlayerPrefs.GetInt("Pistol1Level");
		// The starter weapon, health and barricade begin at level 1, and weapon1 goes in Slot1, so
		// the shop's level-times-rate prices start above zero.
		if(FirstGun < 1){
			PlayerPrefs.SetInt ("Pistol1Level", Pistol1Level);
			PlayerPrefs.SetString ("Slot1", "weapon1");
		}
		FirstHealth = PlayerPrefs.GetInt("HealthLevel");
		if(FirstHealth < 1){
			PlayerPrefs.SetInt ("HealthLevel", HealthLevel);
		}
		FirstBarricade = PlayerPrefs.GetInt("BarricadeLevel");
		if(FirstBarricade < 1){
			PlayerPrefs.SetInt ("BarricadeLevel", BarricadeLevel);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	
	
	}
}
