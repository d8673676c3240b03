/*
 * On Start, writes a default save for each data set whose JSON file is missing, then picks the
 * next scene. A first run resets options, sets the locale from the system language and loads scene
 * 5; later runs load scene 1. It then advances the rate prompt counter unless the player has
 * already rated.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class SetUpScene : MonoBehaviour
{
    public UpgradesData upgradesData;
    public SkinsData skinsData;
    public StatsData statsData;

    void Start()
    {


        // Checks if player exists to create one
        if (!File.Exists(Application.persistentDataPath + "/UpgradesData.json"))
        {
            // Saving only when the file is absent creates it from current values and leaves
            // existing saves untouched.
            upgradesData.Save();
        }

        if (!File.Exists(Application.persistentDataPath + "/SkinsData.json"))
        {
            skinsData.Save();
        }

        if (!File.Exists(Application.persistentDataPath + "/StatsData.json"))
        {
            statsData.Save();
        }

        if (!File.Exists(Application.persistentDataPath + "/CurrencyData.json"))
        {
            CurrencyData.Save();
        }

        if (!File.Exists(Application.persistentDataPath + "/OptionsData.json"))
        {
            OptionsData.Save();
        }

        if (!File.Exists(Application.persistentDataPath + "/MissionsData.json"))
        {
            MissionsData.Save();
        }

        // Goes to scene
        if (OptionsData.isFirstTimePlaying)
        {
            OptionsData.isFirstTimePlaying = false;
            OptionsData.SetDefaults();

            if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                // True selects the BRText strings in TranslateTextScript; any other system
                // language gets false.
                OptionsData.locale = true;
            }
            else
            {
                OptionsData.locale = false;
            }

            OptionsData.Save();

            SceneManager.LoadScene(5);
        }
        else
        {
            SceneManager.LoadScene(1);
        }

        // LoadScene completes on a later frame, so this still runs. The counter goes 0, 1, 2, and
        // at 2 it resets to 0 and clears hasShownPanel18, so this happens every third start.
        if (!OptionsData.alreadyRated)
        {
            if (OptionsData.countToShowRateUs >= 2) {
                OptionsData.hasShownPanel18 = false;
                OptionsData.countToShowRateUs = 0;
                OptionsData.Save();
            }
            else
            {
                OptionsData.countToShowRateUs += 1;
                OptionsData.Save();
            }
        }


    }

}
