/*
 * Counts play time in whole seconds from when this object starts updating and shows it on the
 * attached Text as hh : mm : ss, also publishing it through the static Duration string for other
 * code to read.
 */
using UnityEngine;
using UnityEngine.UI;

//this code is to update Duration time to player
public class DurationTimer : MonoBehaviour
{
    Text text;
    float sec;
    float min;
    float h;
    float lastUpdate;
    string seconds;
    string minutes;
    string hours;

    public static string Duration = "00 : 00 : 00";

    void Awake()
    {
        text = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        // Adds exactly one second per tick, so a gap of several seconds between frames still
        // counts as one; lastUpdate starts at 0, so the first tick comes once Time.time reaches 1.
        if (Time.time - lastUpdate >= 1)//update every 1 seconds
        {
            sec++;
            lastUpdate = Time.time;
            if (sec >= 60)
            {
                min++;
                sec = sec - 60;
            }
            if (min >= 60)
            {
                h++;
                min = min - 60;
            }

            // Pads each part to two digits: 59 seconds rolls over to 00 : 01 : 00.
            if (sec < 10) { seconds = "0" + (sec).ToString(); }
            else { seconds = (sec).ToString(); }
            if (min < 10) { minutes = "0" + (min).ToString(); }
            else { minutes = (min).ToString(); }
            if (h < 10) { hours = "0" + (h).ToString(); }
            else { hours = (h).ToString(); }
            Duration = hours + " : " + minutes + " : " + seconds;
        }
        text.text = "Duration: " + Duration;
    }
}
