/*
 * Loads a scene chosen by a UI string. "next" goes to the next Level-type entry, or to "Game
 * Finished" after the last one; any other unknown string does nothing.
 */
using UnityEngine;

public class LoadLevels : MonoBehaviour {

	void Start () {
	}
	void Update () {
	}
	public void Load(string leveltype){

		if(leveltype == "selector"){
		MadLevelManager.MadLevel.LoadLevelByName("Level Selector");
		}
		else if(leveltype == "restart"){
			MadLevelManager.MadLevel.ReloadCurrent();
		}
		else if(leveltype == "next"){
			if(MadLevelManager.MadLevel.HasNext(MadLevelManager.MadLevel.Type.Level)){
			MadLevelManager.MadLevel.LoadNext(MadLevelManager.MadLevel.Type.Level);
			}
			else{
				MadLevelManager.MadLevel.LoadLevelByName("Game Finished");
			}
		}
	}
}
