/*
 * Shows the loading image, then loads the named scene.
 */
using UnityEngine;

public class LoadOnClick : MonoBehaviour {
    public GameObject loadingImage;

    public void LoadScene(string level)
    {
        loadingImage.SetActive (true);
		MadLevelManager.MadLevel.LoadLevelByName(level);
    }
}
