/*
 * Loads the saved volume into the slider (0.6 if unset). Then, every frame, applies the slider
 * value to AudioListener.volume and saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{

    float gameVolume;
    
    public Slider VolumeSlider;
    

	void Start ()
    {
        gameVolume = PlayerPrefs.GetFloat("Game Volume", .6f);

        VolumeSlider.value = gameVolume;
    }
	
	void Update ()
    {
         gameVolume = VolumeSlider.value;

         AudioListener.volume = gameVolume;

         PlayerPrefs.SetFloat("Game Volume", gameVolume);
    }
}
