/*
 * Runs the skin picker. It shows the currencies, builds the list of owned skin indexes, and lets
 * the player step the hood and legs through that list, previewing on local renderers until
 * Button38 saves the choice to SkinsData. The sprite arrays come from ChangeSkin after its
 * reordering, so the indexes match SkinsData's. Crystals appear only once OptionsData.isAyaRescued
 * is set.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class InventoryScript : MonoBehaviour {

    //------------UI-Vars-
    [Header("Save Stuff")]
    public Button saveButton;
    public Text savedText;

    [Header("Crystals")]
    public GameObject Crystals;
    public Text crystalsText;

    [Header("currencies")]
    public Text coinText;
    public Text diamondText;

    [Header("Skin")]//----------------
    public SpriteRenderer hood;
    public SpriteRenderer arm_R;
    public SpriteRenderer arm_L;
    public SpriteRenderer leg_R;
    public SpriteRenderer leg_L;
    public ChangeSkin changeSkin;

    //-------------Other-Vars
    public SkinsData skinsData;

    int howManySkins;
    int howManySkinsHave = 0;
    int indexOfFrontHood;
    int indexOfFrontLegs;
    /// <summary>
    /// One flag per skin: 1 if owned, 0 if not.
    /// </summary>
    int[] hasSkinIndexes;
    /// <summary>
    /// Owned skin indexes in ascending order; the arrow buttons step through this array.
    /// </summary>
    int[] whatAreTheIndexes;

    //----------Funcs

    void Start() {
        if (OptionsData.isAyaRescued)
        {
            Crystals.SetActive(true);
            crystalsText.text = CurrencyData.Crystals.ToString();
        }

        coinText.text = CurrencyData.Coins.ToString();
        diamondText.text = CurrencyData.Diamonds.ToString();

        // hasSkinIndexes must be sized before CheckWhichSkinHas fills it, and SetWhatAreTheIndexes
        // relies on the count that call leaves.
        howManySkins = changeSkin.hoods.Length;
        hasSkinIndexes = new int[howManySkins];
        CheckWhichSkinHas();
        SetWhatAreTheIndexes();

        indexOfFrontHood = skinsData.activeSkinHoodIndex;
        indexOfFrontLegs = skinsData.activeSkinLegsIndex;
    }
    
    /// <summary>
    /// The hood and both arms change together, matching ChangeSkin.ChangeSkinSprites.
    /// </summary>
    public void Button34()
    {
        indexOfFrontHood = NextIndex(indexOfFrontHood);
        hood.sprite = changeSkin.hoods[indexOfFrontHood];
        arm_R.sprite = changeSkin.arm_Rs[indexOfFrontHood];
        arm_L.sprite = changeSkin.arm_Ls[indexOfFrontHood];

        // Any change shows Save again and hides the saved notice.
        saveButton.gameObject.SetActive(true);
        savedText.gameObject.SetActive(false);
    }

    public void Button35() {
        indexOfFrontHood = PreviousIndex(indexOfFrontHood);
        hood.sprite = changeSkin.hoods[indexOfFrontHood];
        arm_R.sprite = changeSkin.arm_Rs[indexOfFrontHood];
        arm_L.sprite = changeSkin.arm_Ls[indexOfFrontHood];

        saveButton.gameObject.SetActive(true);
        savedText.gameObject.SetActive(false);
    }

    public void Button36() {
        indexOfFrontLegs = NextIndex(indexOfFrontLegs);
        leg_R.sprite = changeSkin.leg_Rs[indexOfFrontLegs];
        leg_L.sprite = changeSkin.leg_Ls[indexOfFrontLegs];

        saveButton.gameObject.SetActive(true);
        savedText.gameObject.SetActive(false);
    }

    public void Button37() {
        indexOfFrontLegs = PreviousIndex(indexOfFrontLegs);
        leg_R.sprite = changeSkin.leg_Rs[indexOfFrontLegs];
        leg_L.sprite = changeSkin.leg_Ls[indexOfFrontLegs];

        saveButton.gameObject.SetActive(true);
        savedText.gameObject.SetActive(false);
    }

    public void Button38() {
        skinsData.activeSkinHoodIndex = indexOfFrontHood;
        skinsData.activeSkinLegsIndex = indexOfFrontLegs;

        // Choosing pieces one by one clears isCompleteSet.
        skinsData.isCompleteSet = false;

        skinsData.Save();

        saveButton.gameObject.SetActive(false);
        savedText.gameObject.SetActive(true);
    }
    
    void CheckWhichSkinHas()
    {
        for (int i = 0; i < howManySkins; i++) {
            if (skinsData.hasSkin(i))
            {
                hasSkinIndexes[i] = 1;
                howManySkinsHave++;
            }
            else hasSkinIndexes[i] = 0;
        }
    }

    /// <summary>
    /// Flags {1, 0, 1, 1} become {0, 2, 3}.
    /// </summary>
    void SetWhatAreTheIndexes()
    {
        int j = 0;
        whatAreTheIndexes = new int[howManySkinsHave];
        for (int i = 0; i < howManySkins; i++)
        {
            if (hasSkinIndexes[i] == 1)
            {
                whatAreTheIndexes[j] = i;
                j++;
            }
        }
    }

    /// <summary>
    /// Wraps around: with owned {0, 2, 3}, 0 gives 2 and 3 gives 0. An index not in the list, or an
    /// empty list, gives 0.
    /// </summary>
    int NextIndex(int index)
    {
        for (int i = 0; i < whatAreTheIndexes.Length; i++)
        {
            if (whatAreTheIndexes[i] == index)
            {
                if (i == whatAreTheIndexes.Length - 1)
                    return whatAreTheIndexes[0];
                else return whatAreTheIndexes[i + 1];
            }
        }
        return 0;
    }

    /// <summary>
    /// Mirror of NextIndex: with {0, 2, 3}, 0 gives 3 and 3 gives 2; an index that is not found
    /// gives 0.
    /// </summary>
    int PreviousIndex(int index)
    {
        for (int i = 0; i < whatAreTheIndexes.Length; i++)
        {
            if (whatAreTheIndexes[i] == index)
            {
                if (i == 0)
                    return whatAreTheIndexes[whatAreTheIndexes.Length - 1];
                else return whatAreTheIndexes[i - 1];
            }
        }
        return 0;
    }
}
