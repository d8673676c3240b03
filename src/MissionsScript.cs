/*
 * Drives one mission entry in a list of eleven. It reads the static MissionsData flags for its
 * missionIndex and switches the entry between a completed look with a collect button and a dimmed,
 * collected look. Collecting credits coins or diamonds from the number shown in rewardValue and
 * saves CurrencyData and MissionsData. It then reloads the entry and asks RewardToCollect to
 * update its warning sign. LoadMission runs on enable and on start, so the entry reflects saved
 * progress each time it appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsScript : MonoBehaviour
{
    /// <summary>
    /// Selects which pair of hasCompleted/hasCollected flags this entry reads and writes; only
    /// values 1 to 11 have cases, and other values make LoadMission and the flag step of
    /// CollectButton do nothing.
    /// </summary>
    public int missionIndex;
    /// <summary>
    /// True pays the reward in diamonds, false in coins.
    /// </summary>
    public bool type;
    public Text title;
    public Text description;
    public Image frame;
    public Text rewardValue;
    public Image rewardIcon;
    public Button button;
    public Text currencyText;
    public Animator animator;

    public RewardToCollect rewardToCollect;


    void Start()
    {
        LoadMission();
        // Runs after the first LoadMission so the warning sign matches the saved flags once the
        // entry exists.
        rewardToCollect.CheckIfNeedsToWarn();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start on first activation and again every time the panel is
        // reopened, so a mission completed in the meantime shows its new state.
        LoadMission();
    }


    /// <summary>
    /// The credited amount is the integer parsed from rewardValue's text, so that text must hold a
    /// plain integer or int.Parse throws before anything is saved; e.g. text "50" with type false
    /// adds 50 coins and shows the new coin total in currencyText.
    /// </summary>
    public void CollectButton()
    {
        if (type) // diamonds
        {
            CurrencyData.Diamonds += int.Parse(rewardValue.text);
            CurrencyData.Save();
            currencyText.text = CurrencyData.Diamonds.ToString();
        }
        else // coins
        {
            CurrencyData.Coins += int.Parse(rewardValue.text);
            CurrencyData.Save();
            currencyText.text = CurrencyData.Coins.ToString();
        }
        // Marks this entry's mission as collected so that LoadMission below takes the HasCollected
        // branch and the button disappears.
        switch (missionIndex)
        {
            case 1:
                MissionsData.hasCollectedMission1 = true;
                MissionsData.Save();
                break;
            case 2:
                MissionsData.hasCollectedMission2 = true;
                MissionsData.Save();
                break;
            case 3:
                MissionsData.hasCollectedMission3 = true;
                MissionsData.Save();
                break;
            case 4:
                MissionsData.hasCollectedMission4 = true;
                MissionsData.Save();
                break;
            case 5:
                MissionsData.hasCollectedMission5 = true;
                MissionsData.Save();
                break;
            case 6:
                MissionsData.hasCollectedMission6 = true;
                MissionsData.Save();
                break;
            case 7:
                MissionsData.hasCollectedMission7 = true;
                MissionsData.Save();
                break;
            case 8:
                MissionsData.hasCollectedMission8 = true;
                MissionsData.Save();
                break;
            case 9:
                MissionsData.hasCollectedMission9 = true;
                MissionsData.Save();
                break;
            case 10:
                MissionsData.hasCollectedMission10 = true;
                MissionsData.Save();
                break;
            case 11:
                MissionsData.hasCollectedMission11 = true;
                MissionsData.Save();
                break;
        }
        LoadMission();
        // Checked again here because this mission no longer counts toward the warning; the sign
        // clears if no other completed mission is waiting.
        rewardToCollect.CheckIfNeedsToWarn();
    }


    /// <summary>
    /// Collected wins over completed, so a mission that is both shows the dimmed idle look. When
    /// neither flag is set nothing is changed, and the entry keeps whatever button and colours it
    /// already has.
    /// </summary>
    public void LoadMission()
    {
        switch (missionIndex)
        {
            case 1:
                if (MissionsData.hasCollectedMission1)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission1)
                {
                    HasCompleted();
                    return;
                }
                break;
            case 2:
                if (MissionsData.hasCollectedMission2)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission2)
                {
                    HasCompleted();
                    return;
                }
                break;
            case 3:
                if (MissionsData.hasCollectedMission3)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission3)
                {
                    HasCompleted();
                    return;
                }
                break;
            case 4:
                if (MissionsData.hasCollectedMission4)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission4)
                {
                    HasCompleted();
                    return;
                }
                break;
            case 5:
                if (MissionsData.hasCollectedMission5)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission5)
                {
                    HasCompleted();
                    return;
                }
                break;
            case 6:
                if (MissionsData.hasCollectedMission6)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission6)
                {
                    HasCompleted();
                    return;
                }
                break;
            case 7:
                if (MissionsData.hasCollectedMission7)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission7)
                {
                    HasCompleted();
                    return;
                }
                break;
            case 8:
                if (MissionsData.hasCollectedMission8)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission8)
                {
                    HasCompleted();
                    return;
                }
                break;
            case 9:
                if (MissionsData.hasCollectedMission9)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission9)
                {
                    HasCompleted();
                    return;
                }
                break;
            case 10:
                if (MissionsData.hasCollectedMission10)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission10)
                {
                    HasCompleted();
                    return;
                }
                break;
            case 11:
                if (MissionsData.hasCollectedMission11)
                {
                    HasCollected();
                    return;
                }
                else if (MissionsData.hasCompletedMission11)
                {
                    HasCompleted();
                    return;
                }
                break;
        }
    }


    /// <summary>
    /// Hides the button and reward, and sets frame, title and description to the frame's colour at
    /// alpha 0.27, so the two texts also take the frame's RGB; nothing in this class restores the
    /// full alpha.
    /// </summary>
    void HasCollected()
    {
        button.gameObject.SetActive(false);
        rewardIcon.gameObject.SetActive(false);
        rewardValue.gameObject.SetActive(false);
        Color frameColour = frame.color;
        frameColour.a = 0.27f;
        frame.color = frameColour;
        title.color = frameColour;
        description.color = frameColour;
        animator.Play("MissionIdle");
    }


    /// <summary>
    /// Only shows the collect button and plays the completed animation; the reward icon, value and
    /// colours are left as they are.
    /// </summary>
    void HasCompleted()
    {
        button.gameObject.SetActive(true);
        animator.Play("MissionCompleted");
    }
}
