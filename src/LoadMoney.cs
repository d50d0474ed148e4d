/*
 * Shows the saved money total once in this object's Text on wake; PlayerPrefs gives 0 if nothing
 * has been saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadMoney : MonoBehaviour {

	Text text;
	public int money;	
	void Awake () {
		text = GetComponent<Text>();
		money = PlayerPrefs.GetInt("PlayerPref_MONEY");
		text.text = "You have : " + money + " $";
	}
}
