/*
 * Fills a stats panel. Best and total values are written once each time the panel is enabled,
 * while the total in-game time label is refreshed every frame. Two helpers turn a float count of
 * seconds into clock text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsPanelScript : MonoBehaviour
{
    public StatsData statsData;

    public Text text4;
    public Text text5;
    public Text text6;
    public Text text7;
    public Text text8;
    public Text text9;
    public Text text10;
    public Text text11;


    void Update()
    {
        if (gameObject.activeInHierarchy)
        {
            // Only text9 is live; the other labels keep the values from the last OnEnable.
            text9.text = FormatTime(statsData.TotalInGameHours);
        }
    }


    void OnEnable()
    {
        text4.text = StatsData.BestDistance.ToString("0") + "m";
        text5.text = FormatSessionTime(statsData.SessionTime);
        text6.text = StatsData.BestCoinsColected.ToString();
        text7.text = StatsData.BestPowerUpsColected.ToString();
        text8.text = CurrencyData.TotalCoinsColected.ToString();
        text10.text = StatsData.TotalPowerUpsColected.ToString();
        text11.text = StatsData.TotalDistanceTravelled.ToString("0") + "m";
    }



    /// <summary>
    /// Rounds to whole seconds, then peels off days, hours and minutes. For example, 90061 gives 1
    /// day with remainder 3661, then 1 hour with remainder 61, then 1 minute and 1 second, so "1d
    /// 01:01:01". Days have no padding.
    /// </summary>
    string FormatTime(float time)
    {
        int intTime = Mathf.RoundToInt(time);
        int minutes = 0;
        int hours = 0;
        int seconds = 0;
        int days = 0;

        if (intTime / 86400 > 0)
        {
            days = intTime / 86400;
            intTime = intTime - (intTime / 86400 * 86400);
        }
        if (intTime / 3600 > 0)
        {
            hours = intTime / 3600;
            intTime = intTime - (intTime / 3600 * 3600);
        }
        if (intTime / 60 > 0)
        {
            minutes = intTime / 60;
            intTime = intTime - (intTime / 60 * 60);
        }

        seconds = intTime;

        return days + "d " + hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
    }


    /// <summary>
    /// Same split without days, so hours are not capped at 23: 90061 seconds gives "25:01:01",
    /// since D2 pads to two digits but allows more.
    /// </summary>
    string FormatSessionTime(float time)
    {
        int intTime = Mathf.RoundToInt(time);
        int minutes = 0;
        int hours = 0;
        int seconds = 0;

        if (intTime / 3600 > 0)
        {
            hours = intTime / 3600;
            intTime = intTime - (intTime / 3600 * 3600);
        }
        if (intTime / 60 > 0)
        {
            minutes = intTime / 60;
            intTime = intTime - (intTime / 60 * 60);
        }

        seconds = intTime;

        return hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2");
    }
}
