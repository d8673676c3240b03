/*
 * Fills the death panel's texts each time it is enabled: distance, power-ups, session time, raw
 * coins, multiplier and the multiplied total. It also sets the next revive price from
 * ButtonCallsFromLevel.reviveCount and hides the ad revive from the fourth death on.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathPanel : MonoBehaviour
{
    public PlayerScript playerScript;
    public UpgradesData upgradesData;

    //texts:
    public Text meters;
    public Text pUps;
    public Text sessionTime;
    public Text coins;
    public Text multiplier;
    public Text total;
    public Button adsToRevive;

    //priceToRevive:
    public Text priceToReviveText;
    public static int reviveCount = 0;

    private void OnEnable()
    {
        //top category
        meters.text = playerScript.metersRunned.ToString("0") + " m";
        pUps.text = playerScript.powerUpsCollected.ToString();
        sessionTime.text = FormatSessionTime(playerScript.sessionTime);

        //coin session category
        coins.text = playerScript.playerCoins.ToString();
        multiplier.text = ("x" + upgradesData.coinMultiplier.ToString("0.0"));
        // Uses the same rounding as ButtonCallsFromLevel.ApplyCoins, so the shown total matches
        // what is saved: 7 coins at x1.5 shows 11.
        total.text = Mathf.CeilToInt(playerScript.playerCoins * upgradesData.coinMultiplier).ToString();

        //priceToR

        switch (ButtonCallsFromLevel.reviveCount)
        {
            case 0:
                ButtonCallsFromLevel.priceToRevive = 5;
                priceToReviveText.text = ButtonCallsFromLevel.priceToRevive.ToString();
                adsToRevive.gameObject.SetActive(true);
                break;
            case 1:
                ButtonCallsFromLevel.priceToRevive = 10;
                priceToReviveText.text = ButtonCallsFromLevel.priceToRevive.ToString();
                adsToRevive.gameObject.SetActive(true);
                break;
            case 2:
                ButtonCallsFromLevel.priceToRevive = 15;
                priceToReviveText.text = ButtonCallsFromLevel.priceToRevive.ToString();
                adsToRevive.gameObject.SetActive(true);
                break;
            default:
                ButtonCallsFromLevel.priceToRevive = 25;
                priceToReviveText.text = ButtonCallsFromLevel.priceToRevive.ToString();
                adsToRevive.gameObject.SetActive(false);
                break;

        }


    }

    /// <summary>
    /// Splits rounded seconds into hh:mm:ss. For example, 3725.4 rounds to 3725, giving 1 hour with
    /// 125 left, then 2 minutes with 5 left, so "01:02:05". D2 pads to two digits but does not cap,
    /// so 100 hours prints "100".
    /// </summary>
    string FormatSessionTime(float time)
    {
        int tempTime = Mathf.RoundToInt(time);
        int hours = 0, minutes = 0, seconds = 0;

        if (tempTime / 3600 > 0)
        {
            hours = tempTime / 3600;
            tempTime -= tempTime / 3600 * 3600;
        }

        if (tempTime / 60 > 0)
        {
            minutes =  tempTime / 60;
            tempTime -= tempTime / 60 * 60;
        }

        seconds = tempTime;

        return (hours.ToString("D2") + ":" + minutes.ToString("D2") + ":" + seconds.ToString("D2"));
    }
}
