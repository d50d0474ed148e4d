using UnityEngine;

public class PauseManager : MonoBehaviour {
	public GameObject PauseMenu;
	bool isEnabled;
    void Start () {
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Pause ();
		}
	}
	public void Pause(){
		if (isEnabled == false) {
		
			PauseMenu.SetActive (true);
			isEnabled = true;
		} else {
			PauseMenu.SetActive (false);
			isEnabled = false;
        }
        Time.timeScale = (Time.timeScale == 0 ? 1 : 0);
	}
	public void Quit(){
		Application.Quit ();
	}
}
