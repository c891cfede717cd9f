/*
 * Fills a level summary from the level's XML data: the time limit as mm:ss, the blue stone target,
 * and a fixed red count of 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeAndCoin : MonoBehaviour
{
    public Text timeText;
    public Text blueCoinText;
    public Text redCoinText;

    void Start()
    {
        int _time = LoadObjectiveXMLData.LoadFromXml(UnitySingleton<GameManager>.Instance.levelName, "time");

        // Example: 125 seconds gives minutes 2 and seconds 5, shown as 02:05.
        int minutes = Mathf.FloorToInt(_time / 60F);
        int seconds = _time - minutes * 60;
        timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);

        int blueStoneCount = LoadObjectiveXMLData.LoadFromXml(UnitySingleton<GameManager>.Instance.levelName, "blueStone"); 
        blueCoinText.text = blueStoneCount.ToString();

        redCoinText.text = "3";
    }
}
