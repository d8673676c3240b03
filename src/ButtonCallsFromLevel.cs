/*
 * Handles the in-level buttons: pause, resume, main menu, restart, and revive with diamonds or an
 * ad, plus Escape to toggle pause. The revive price and count are static and shared with
 * DeathPanel, which sets priceToRevive from reviveCount when it is shown; ReviveCode bumps the
 * count. Leaving by menu or restart first writes the session's coins into CurrencyData and resets
 * the count.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonCallsFromLevel : MonoBehaviour {

    public GameObject pausePanel;
    public GameObject deathPanel;
    public GameObject notEnoughDiamonds;
    public Button pauseButton;
    public LevelLoader levelLoader;
    public GameObject restartAnim;
    public Animator FadeInNOut;
    public PlayerScript playerScript;
    public UpgradesData upgradesData;
    public ButtonSounds buttonSounds;

    public static int priceToRevive = 5;
    public static int reviveCount = 0;

    //-----------Button Functions

    public void Button8()
    {             //Pause Button

        pausePanel.gameObject.SetActive(true);
        pauseButton.gameObject.SetActive(false);

        // A time scale of 0 freezes physics and time-scaled animation while the pause panel is up.
        Time.timeScale = 0;
        buttonSounds.ButtonSound();
    }

    public void Button9()
    {        //Resume Btn

        pausePanel.gameObject.SetActive(false);
        pauseButton.gameObject.SetActive(true);

        buttonSounds.ButtonSound();
        Time.timeScale = 1;
    }

    public void Button10()
    {           // MainMenu Btn

        if (deathPanel.activeInHierarchy)
        {
            deathPanel.gameObject.SetActive(false);
        }

        // Unfreezes time, which Update held at 0 while the death panel was visible.
        Time.timeScale = 1;

        playerScript.enabled = false;

        FadeInNOut.Play("FadeOut");


        buttonSounds.ButtonSound();
        ApplyCoins();
        reviveCount = 0;
    }
    
    public void Button12()
    {                                            //Restart Btn

        playerScript.enabled = false;
        deathPanel.gameObject.SetActive(false);
        Time.timeScale = 1;

        restartAnim.SetActive(true);

        buttonSounds.ButtonSound();
        GameSettings.groundVelocity = 0;
        ApplyCoins();
        reviveCount = 0;
    }

    public void Button33() {            //UseJellyJham

        // Revives only with enough diamonds; the price comes from DeathPanel's table (5, 10, 15,
        // then 25).
        if (CurrencyData.Diamonds >= priceToRevive)
        {
            ReviveCode();

            CurrencyData.Diamonds -= priceToRevive;
            CurrencyData.Save();
        }else
            notEnoughDiamonds.SetActive(true);

        buttonSounds.ButtonSound();
    }
    
    public void Button47() {  // Ads to Revive Btn
        AdsManager.instance.ShowAd(1);
        buttonSounds.ButtonSound();
    }

    // ------------------- Unity Functions 
    private void Start()
    {
        reviveCount = 0;
    }

    private void Update()
    {
        // Keeps the game frozen as long as the death panel is visible, so every path out of it
        // must hide the panel or the next frame sets timeScale back to 0.
        if (deathPanel.activeInHierarchy && Time.timeScale != 0)
        {
            Time.timeScale = 0;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (pausePanel.activeInHierarchy)
            {
                Button9();
            }
            else if (!deathPanel.activeInHierarchy)
            {
                // Escape does not pause while the restart animation is playing.
                if (!restartAnim.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RestartAnimation"))
                {
                    Button8();
                }
            }
        }
    }
    //------------------ other functions below :)

    void ApplyCoins()
    {
        // Totals are rebuilt from the session-start values, not added to, so calling this twice
        // gives the same result: 100 coins at start and 7 collected at x1.5 give 100 + ceil(10.5)
        // = 111.
        CurrencyData.Coins = (playerScript.coinsAtBeginSession + Mathf.CeilToInt(playerScript.playerCoins * upgradesData.coinMultiplier));
        CurrencyData.TotalCoinsColected = (playerScript.totalCoinsAtBeginSession + Mathf.CeilToInt(playerScript.playerCoins * upgradesData.coinMultiplier));
        CurrencyData.Save();
    }

    public void ReviveCode() {
        playerScript.enabled = false;
        deathPanel.gameObject.SetActive(false);

        restartAnim.SetActive(true);
        restartAnim.GetComponent<Animator>().Play("ReviveAnimation");
        // The ground stops during the revive; RestartAnimationScript.ReviveLevel puts the stored
        // speed back.
        GameSettings.groundVelocity = 0;

        playerScript.SetColBack();

        reviveCount++;

        playerScript.FreezePlayer();
    }
}
