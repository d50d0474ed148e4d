/*
 * Runs one level of a wave-based game. Start reads the level's wave settings from the
 * level-manager argument string, starts the SpawmWaves coroutine and begins loading an
 * interstitial ad. SpawmWaves spawns hazardCount enemies per round for Rounds rounds, advancing
 * CountRounds and the round slider as it goes. Update waits until spawning is over and no object
 * tagged "Enemy" remains, then calls Victory once; Victory freezes time, shows the end canvas and
 * records stars from the health and barricade sliders. Defeat is called from elsewhere and shows
 * the same canvas marked as failed, and either outcome may show the ad once per level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GameController : MonoBehaviour {

	public GameObject[] enemies;
	/// <summary>
	/// Half-extents of the spawn area: each enemy gets a y and z within plus or minus these values
	/// around the spawner, while x stays fixed.
	/// </summary>
	public Vector3 spawmValues;
	public Transform spawmer;
	public int hazardCount;
	public float spawmWait;
	public float startWait;
	public float waveWait;

	/// <summary>
	/// Prefab picked for the current spawn in SpawmWaves.
	/// </summary>
	GameObject enemy;
	/// <summary>
	/// Level name from the level manager, such as "LEVEL 3". It selects both the wave settings and
	/// the enemy pool, and it is shown on the end canvas.
	/// </summary>
	string Argument;
	int Rounds;
	/// <summary>
	/// Number of completed rounds. Only SpawmWaves writes it, and Update reads it to decide when
	/// victory can be checked.
	/// </summary>
	int CountRounds;
	public Slider RoundTimer;
	public Text LevelText;
	public Text EndTExt;
	public Image Star1;
	public Image Star2;
	public Image Star3;
	public GameObject EndCanvas;
	public GameObject NextLevel;
	public float startingHealth;
	public Slider healthSlider;
	public float barricadeHealth;
	public Slider barricadeSlider;
	/// <summary>
	/// Set once Victory has been triggered so that Update does not call it again on later frames.
	/// </summary>
	bool ended;
	/// <summary>
	/// Round slider step, equal to 100 divided by Rounds, so the slider reaches 100 after the last
	/// round.
	/// </summary>
	float AmountIncrease;
    public GameObject[] EnTargets;
    public GameObject StartingPanel;
    int StartingInfo;
	/// <summary>
	/// True once the interstitial has been shown, so Victory and Defeat show it at most once
	/// between them.
	/// </summary>
	bool shown;
	public InterstitialAd interstitial;
	/// <summary>
	/// Start overwrites this with the saved "ShowAds" string. PlayerPrefs returns an empty string
	/// when the key is missing, which turns ads off.
	/// </summary>
	string AdsInfo = "yes";
	bool AdShown = true;

	// Use this for initialization
	void Start () {
		// If no argument is given, Argument stays null, no branch below matches, and the wave
		// fields keep their inspector values while Rounds stays 0.
		if (!string.IsNullOrEmpty (MadLevelManager.MadLevel.arguments)) {
			Argument = MadLevelManager.MadLevel.arguments;
		}
		// startWait is the delay before the first spawn, spawmWait is the gap between spawns
		// within a round, and waveWait is the pause after each round. For example, LEVEL 1 gives 2
		// rounds of 5 enemies.
		if (Argument == "LEVEL 1") {
			hazardCount = 5;
			Rounds = 2;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 2") {
			hazardCount = 4;
			Rounds = 4;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 3") {
			hazardCount = 5;
			Rounds = 3;
			startWait = 0.5f;
			waveWait = 2.5f;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 4") {
			hazardCount = 5;
			Rounds = 3;
			startWait = 0.5f;
			waveWait = 2.5f;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 5") {
			hazardCount = 5;
			Rounds = 4;
			startWait = 0.5f;
			waveWait = 2.5f;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 6") {
			hazardCount = 5;
			Rounds = 3;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 7") {
			hazardCount = 5;
			Rounds = 2;
			startWait = 0.5f;
			waveWait = 1.5f;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 8") {
			hazardCount = 5;
			Rounds = 3;
			startWait = 0.5f;
			waveWait = 1.5f;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 9") {
			hazardCount = 5;
			Rounds = 4;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 10") {
			hazardCount = 4;
			Rounds = 2;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 11") {
			hazardCount = 5;
			Rounds = 2;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 12") {
			hazardCount = 5;
			Rounds = 3;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 13") {
			hazardCount = 6;
			Rounds = 2;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 14") {
			hazardCount = 6;
			Rounds = 3;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 15") {
			hazardCount = 6;
			Rounds = 3;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 16") {
			hazardCount = 6;
			Rounds = 4;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 17") {
			hazardCount = 6;
			Rounds = 5;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 18") {
			hazardCount = 6;
			Rounds = 4;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 19") {
			hazardCount = 5;
			Rounds = 3;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 20") {
			hazardCount = 4;
			Rounds = 4;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 21") {
			hazardCount = 4;
			Rounds = 4;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 22") {
			hazardCount = 5;
			Rounds = 5;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 23") {
			hazardCount = 6;
			Rounds = 6;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 24") {
			hazardCount = 6;
			Rounds = 5;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 25") {
			hazardCount = 6;
			Rounds = 6;
			startWait = 0.5f;
			waveWait = 2;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 26") {
			hazardCount = 6;
			Rounds = 7;
			startWait = 0.5f;
			waveWait = 2.5f;
			spawmWait = 1.5f;
		} else if (Argument == "LEVEL 27") {
			hazardCount = 8;
			Rounds = 10;
			startWait = 0.5f;
			waveWait = 3;
			spawmWait = 1.5f;
		}
		// Starting the coroutine before AmountIncrease is set works because the coroutine only
		// reaches its first wait here and reads AmountIncrease after a full round.
		StartCoroutine (SpawmWaves ());
		// Example: 3 rounds gives 33.33 per round. With Rounds at 0 the float division gives
		// infinity, and the spawn loop runs no rounds.
		AmountIncrease = 100f / Rounds;
		AdsInfo = PlayerPrefs.GetString ("ShowAds");
		// The ad is created and loaded at level start so it can be ready by the end;
		// ShowInterstitial checks IsLoaded before showing it.
		interstitial = new InterstitialAd ("YOUR_AD_UNIT_ID");
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}
	void Update () {
        // The flag is read every frame. While it is 0, the starting panel is re-activated and time
        // scale is forced to 0 each frame, so the game stays frozen until a nonzero value is
        // saved.
        StartingInfo = PlayerPrefs.GetInt("StartingInfo");
        if (StartingInfo == 0) {
            StartingPanel.SetActive(true);
            Time.timeScale = 0;
        }
        // Refreshes the list of live enemies by tag each frame.
        EnTargets = GameObject.FindGameObjectsWithTag ("Enemy");
        // Both conditions are needed: CountRounds reaches Rounds only after the last round's final
        // spawn, and no tagged enemy may be left. The waveWait after the last round does not delay
        // victory.
        if (CountRounds >= Rounds && ended == false) {
            if (EnTargets.Length == 0)
            {
                ended = true;
                Victory();
            }
		}
	}

	public void Victory(){
		// This toggles the time scale rather than setting it: normal speed becomes frozen, but if
		// time was already 0 it resumes at 1.
		Time.timeScale = (Time.timeScale == 0 ? 1 : 0);
		EndCanvas.SetActive (true);
		// If the ad is not loaded yet, shown stays false and Defeat or a later call can try again.
		if (AdsInfo == "yes" && shown == false) {
			ShowInterstitial ();
		}
		LevelText.text = Argument;
		EndTExt.text = "COMPLETED";
		// Finds the sliders by object name, replacing the inspector references, and reads their
		// current values as the final health and barricade.
		healthSlider = GameObject.Find ("HealthSlider").GetComponent<Slider>();
		barricadeSlider = GameObject.Find ("BarricadeSlider").GetComponent<Slider>();
		startingHealth = healthSlider.value;
		barricadeHealth = barricadeSlider.value;
		// Stars are checked in order. Three stars need health exactly 100 and barricade at least
		// 50; two stars need health 100; one star needs health at least 50; health above 0 only
		// marks the level completed. Example: health 80 and barricade 20 give one star, and health
		// 0 records nothing. Each branch sets the star sprites and the profile's star flags before
		// marking the level completed.
		if (startingHealth == 100 && barricadeHealth >= 50) {
			Star1.sprite = Resources.Load<Sprite> ("fullB");
			Star2.sprite = Resources.Load<Sprite> ("fullS");
			Star3.sprite = Resources.Load<Sprite> ("fullG");
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_1", true);
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_2", true);
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_3", true);
			MadLevelManager.MadLevelProfile.SetCompleted (MadLevelManager.MadLevel.currentLevelName, true);
		} else if (startingHealth == 100 && barricadeHealth >= 0) {
			Star1.sprite = Resources.Load<Sprite> ("fullB");
			Star2.sprite = Resources.Load<Sprite> ("fullS");
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_1", true);
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_2", true);
			MadLevelManager.MadLevelProfile.SetCompleted (MadLevelManager.MadLevel.currentLevelName, true);
		} else if (startingHealth >= 50 && barricadeHealth >= 0) {
			Star1.sprite = Resources.Load<Sprite> ("fullB");
			MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, "star_1", true);
			MadLevelManager.MadLevelProfile.SetCompleted (MadLevelManager.MadLevel.currentLevelName, true);
		} else if(startingHealth > 0 && barricadeHealth >= 0) {
			MadLevelManager.MadLevelProfile.SetCompleted (MadLevelManager.MadLevel.currentLevelName, true);
		}
	}

	/// <summary>
	/// Uses the same time toggle as Victory and hides the next-level button. It writes nothing to
	/// the level profile.
	/// </summary>
	public void Defeat(){
		Time.timeScale = (Time.timeScale == 0 ? 1 : 0);
		EndCanvas.SetActive (true);
		NextLevel.SetActive (false);
		if (AdsInfo == "yes" && shown == false) {
			ShowInterstitial ();
		}
		LevelText.text = Argument;
		EndTExt.text = "FAILED";
	}

	/// <summary>
	/// If the ad is not loaded, this only logs a message and leaves shown false.
	/// </summary>
	public void ShowInterstitial(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			shown = true;
		} else {
			Debug.Log ("Interstitial is not ready yet.");
		}
	}

	IEnumerator SpawmWaves(){
		// WaitForSeconds uses scaled time, so every wait in this coroutine stops while time scale
		// is 0, as during pause or the starting panel.
		yield return new WaitForSeconds (startWait);
		while (CountRounds < Rounds) {
			for (int i = 0; i < hazardCount; i++) {
				// Example: a spawner at y 0 with spawmValues.y of 4 places the enemy at a y
				// between -4 and 4.
				Vector3 spawmPosition = new Vector3 (spawmer.position.x, UnityEngine.Random.Range (spawmer.position.y - spawmValues.y, spawmer.position.y + spawmValues.y), UnityEngine.Random.Range (spawmer.position.z - spawmValues.z, spawmer.position.z + spawmValues.z));
				// Integer Random.Range excludes its upper bound, so Range(a, a+1) always picks
				// index a and Range(0, 2) picks 0 or 1. The enemies array needs an entry at every
				// index used here, up to index 9 for LEVEL 27.
				if (Argument == "LEVEL 1" || Argument == "LEVEL 2") {
					enemy = enemies [UnityEngine.Random.Range (0, 1)];
				} else if (Argument == "LEVEL 3" || Argument == "LEVEL 4" || Argument == "LEVEL 5") {
					enemy = enemies [UnityEngine.Random.Range (0, 2)];
				} else if (Argument == "LEVEL 6" || Argument == "LEVEL 7") {
					enemy = enemies [UnityEngine.Random.Range (0, 3)];
				} else if (Argument == "LEVEL 8") {
					enemy = enemies [UnityEngine.Random.Range (2, 3)];
				} else if (Argument == "LEVEL 9") {
					// LEVEL 9 changes its enemy pool by round: rounds 0 and 1 mix indices 0 and 1,
					// round 2 uses index 2, and round 3 uses index 3.
					if(CountRounds == 0 || CountRounds == 1 ){
					enemy = enemies [UnityEngine.Random.Range (0, 2)];
					}
					else if(CountRounds == 2){
						enemy = enemies [UnityEngine.Random.Range (2, 3)];
					}
					else if(CountRounds == 3){
						enemy = enemies [UnityEngine.Random.Range (3, 4)];
						// Setting i to hazardCount ends the for loop after this spawn, because i++
						// then pushes it past the limit. Round 3 of LEVEL 9 therefore spawns a
						// single index-3 enemy.
						i = hazardCount;
					}
				} else if (Argument == "LEVEL 10") {
					enemy = enemies [UnityEngine.Random.Range (4, 5)];
				} else if (Argument == "LEVEL 11") {
					enemy = enemies [UnityEngine.Random.Range (4, 5)];
				} else if (Argument == "LEVEL 12") {
					enemy = enemies [UnityEngine.Random.Range (4, 5)];
				} else if (Argument == "LEVEL 13") {
					enemy = enemies [UnityEngine.Random.Range (5, 6)];
				} else if (Argument == "LEVEL 14") {
					enemy = enemies [UnityEngine.Random.Range (5, 6)];
				} else if (Argument == "LEVEL 15") {
					enemy = enemies [UnityEngine.Random.Range (4, 6)];
				} else if (Argument == "LEVEL 16") {
					enemy = enemies [UnityEngine.Random.Range (4, 6)];
				} else if (Argument == "LEVEL 17") {
					enemy = enemies [UnityEngine.Random.Range (4, 6)];
				} else if (Argument == "LEVEL 18") {
					if(CountRounds == 0 || CountRounds == 1 ){
						enemy = enemies [UnityEngine.Random.Range (4, 5)];
					}
					else if(CountRounds == 2){
						enemy = enemies [UnityEngine.Random.Range (5, 6)];
					}
					else if(CountRounds == 3){
						enemy = enemies [UnityEngine.Random.Range (6, 7)];
						i = hazardCount;
					}
				} else if (Argument == "LEVEL 19") {
					enemy = enemies [UnityEngine.Random.Range (7, 8)];
				} else if (Argument == "LEVEL 20") {
					enemy = enemies [UnityEngine.Random.Range (7, 8)];
				} else if (Argument == "LEVEL 21") {
					enemy = enemies [UnityEngine.Random.Range (7, 8)];
				} else if (Argument == "LEVEL 22") {
					enemy = enemies [UnityEngine.Random.Range (7, 8)];
				} else if (Argument == "LEVEL 23") {
					enemy = enemies [UnityEngine.Random.Range (8, 9)];
				} else if (Argument == "LEVEL 24") {
					enemy = enemies [UnityEngine.Random.Range (8, 9)];
				} else if (Argument == "LEVEL 25") {
					enemy = enemies [UnityEngine.Random.Range (7, 9)];
				} else if (Argument == "LEVEL 26") {
					enemy = enemies [UnityEngine.Random.Range (7, 9)];
				} else if (Argument == "LEVEL 27") {
					if (CountRounds == 0 || CountRounds == 1) {
						enemy = enemies [UnityEngine.Random.Range (0, 2)];
					} else if (CountRounds == 2) {
						enemy = enemies [UnityEngine.Random.Range (2, 3)];
					} else if (CountRounds == 3) {
						enemy = enemies [UnityEngine.Random.Range (3, 4)];
						// Lets spawns at i = 0 to 3 through, so round 3 of LEVEL 27 spawns four
						// index-3 enemies instead of eight.
						if (i >= 3) {
							i = hazardCount;
						}
					} else if (CountRounds == 4) {
						enemy = enemies [UnityEngine.Random.Range (4, 5)];
					} else if (CountRounds == 5) {
						enemy = enemies [UnityEngine.Random.Range (5, 6)];
					} else if (CountRounds == 6) {
						enemy = enemies [UnityEngine.Random.Range (6, 7)];
						// Round 6 stops after i = 1, giving two index-6 enemies.
						if (i >= 1) {
							i = hazardCount;
						}
					} else if (CountRounds == 7) {
						enemy = enemies [UnityEngine.Random.Range (7, 8)];
					} else if (CountRounds == 8) {
						enemy = enemies [UnityEngine.Random.Range (8, 9)];
					} else if (CountRounds == 9) {
						enemy = enemies [UnityEngine.Random.Range (9, 10)];
						// The final round of LEVEL 27 spawns a single index-9 enemy.
						i = hazardCount;
					}
				}
				Instantiate (enemy, spawmPosition, enemy.transform.rotation);
				yield return new WaitForSeconds (spawmWait);
			}
			CountRounds++;
			// Advances the round slider by one step after each completed round.
			RoundTimer.value += AmountIncrease;
			yield return new WaitForSeconds (waveWait);
		}
	}
}
