using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClickToLoadAsync  : MonoBehaviour 
{
	public 	Slider				loadingBar;				// Reference to the UI's progress bar.
	public 	GameObject			loadingImage;			// Reference to the default loading screen.
	private AsyncOperation		async; 					// Used to store information about whether Unity has finished loading the new scene or not.
	
	
	// Called by the Start Game button.
	public void ClickAync (int level)
	{
		// Currently the loading image is a static image, if you wish you could easily create some kind of loading animation and call it here.
		loadingImage.SetActive (true);
		
		// Start the asynchronous operation to load the new scene.
		StartCoroutine(LoadLevelWithBar (level));
	}
	
	
	private IEnumerator LoadLevelWithBar (int level)
	{	
		// Takes a build index; this Application call is marked obsolete in newer Unity in favour
		// of SceneManager.LoadSceneAsync.
		async = Application.LoadLevelAsync (level);

		// Runs once per frame until the scene is ready; progress runs from 0 to 1, so the slider
		// should use that range.
		while(!async.isDone)				
		{
			// Set the slider's value to match that of the load operation's progress value.
			loadingBar.value = async.progress;
			yield return null;
		}
	}
}
