/*
 * The Escape key or the Pause button toggles the pause menu. Opening it saves the current time
 * scale and sets it to 0; closing it restores the saved value, so a game that was already frozen
 * stays frozen.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {
	public GameObject PauseMenu;
	bool isEnabled;
	float resumeTimeScale;
    void Start () {
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Pause ();
		}
	}
	public void Pause(){
		if (isEnabled == false) {
			resumeTimeScale = Time.timeScale;
			PauseMenu.SetActive (true);
			isEnabled = true;
		} else {
			PauseMenu.SetActive (false);
			isEnabled = false;
        }
        Time.timeScale = (isEnabled ? 0 : resumeTimeScale);
	}
	public void Quit(){
		Application.Quit ();
	}
}
