/*
 * Adds the scene at build index 3 to the current scene as soon as this object wakes.
 */
using UnityEngine;

public class LoadAdditive : MonoBehaviour {

	void Awake()
	{
		Application.LoadLevelAdditive(3);
	}
}
