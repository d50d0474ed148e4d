/*
 * Counts kills and shows the running total in the Text component on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillsController : MonoBehaviour {

	Text text;
	private int kills = 0;

	void Awake()
	{
		text = GetComponent<Text>();
	}

	void Update()
	{
	
	}

	/// <summary>
	/// Each call adds one kill and rewrites the label, so the first call shows "Kills: 1".
	/// </summary>
	public void UpdateKills()
	{
		kills++;
		text.text = "Kills: " + kills;
	}
}
