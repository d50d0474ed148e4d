using UnityEngine;

public class ChangeMusic : MonoBehaviour {
	public AudioClip level2Music;					// The audio to play in level 2
	/// <summary>
	/// Looked up on this same GameObject.
	/// </summary>
	private AudioSource source;						// Store a reference to the Audio Source
	
	// Use this for initialization
	private  void Awake ()
	{
		// Store the reference to the AudioSource
		source = GetComponent<AudioSource>();
	}
	
	// When a level is loaded
	void OnLevelWasLoaded(int level)
	{
		Debug.Log("Woohoo2"+level);
		// If the player is in level 1 - play the new audio clip
		if (level == 1) {
			Debug.Log("Woohoo");
			// Build index 1 is the second level, because Unity numbers scenes from zero.
			source.clip = level2Music;
			source.Play();
		}
	}
}
