/*
 * Toggles time scale, turning 0 into 1 and anything else into 0, then shows the loading image and
 * loads the named scene.
 */
using UnityEngine;

public class LoadOnCLickUnpause : MonoBehaviour {
    public GameObject loadingImage;

    public void LoadScene(string level)
    {
        Time.timeScale = (Time.timeScale == 0 ? 1 : 0);
        loadingImage.SetActive (true);
		MadLevelManager.MadLevel.LoadLevelByName(level);
    }
}
