using UnityEngine;

public class StartLevel : MonoBehaviour {
	public GameObject StartingPanel;
	int StartingValue = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartGame(){
		StartingPanel.SetActive(false);
		Time.timeScale = 1;
		PlayerPrefs.SetInt("StartingInfo", StartingValue);
	}
}
