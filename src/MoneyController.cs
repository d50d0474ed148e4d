/*
 * UpdateMoney adds the amount to both this level's earnings and the saved total, saves it
 * immediately, and shows a "+ amount $" popup. FixedUpdate fades the popup's alpha to 0 over Mtime
 * seconds, then restores the alpha and clears the text. A call made during a fade replaces the
 * text but keeps the current alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyController : MonoBehaviour
{
    Text text;
    public Text moneyUpdate;
    public int money;
    public int level_money;
    bool faded;
    Color color;
    float Mtime = 1f;

   void Start()
    {
        text = GetComponent<Text>();
        money = PlayerPrefs.GetInt("PlayerPref_MONEY");
    }
	void FixedUpdate(){
		color = moneyUpdate.color;
		if (faded == true) {
			color.a -= Time.deltaTime / Mtime;
			moneyUpdate.color = color;
			if (color.a <= 0) {
				faded = false;
				color.a = 1;
				moneyUpdate.color = color;
				moneyUpdate.text = "";
			}
		}
	}
    public void UpdateMoney(int amount)
    {
        level_money += amount;
        money += amount;
        text.text = "Earned Money: " + level_money + " $";
		PlayerPrefs.SetInt("PlayerPref_MONEY", money);
		moneyUpdate.text = "+ " + amount + " $";
		faded = true;
    }
}
