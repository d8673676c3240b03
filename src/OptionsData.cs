/*
 * Holds game options and progress flags in static fields so any code can read them. Awake loads
 * them from a JSON file in the persistent data folder, and Save writes all of them back. Save uses
 * the path that Awake sets, so it should only be called after an instance has woken.
 */
using UnityEngine;
using System.IO;
using SimpleJSON;

public class OptionsData : MonoBehaviour
{
    public static bool isFirstTimePlaying = true;
    public static bool isAyaRescued = false;
    public static int countToShowRateUs = -2;
    public static bool alreadyRated = false;
    public static bool hasShownPanel18 = true;
    public static bool hasShownPanel19 = true;
    public static bool playedTheTutorial = false;
    public static float musicSoundLevel;
    public static float enviromentSoundLevel;
    public static float UISoundLevel;
    public static bool locale = false;

    /// <summary>
    /// Static so the static Save can reach it, and assigned only in Awake.
    /// </summary>
    private static string path;

    private void Awake()
    {
        path = Application.persistentDataPath + "/OptionsData.json";
        Load();
    }

    public static void Save()
    {
        JSONObject info = new JSONObject
        {
            { "isFirstTimePlaying", isFirstTimePlaying },
            { "isAyaRescued", isAyaRescued },
            { "countToShowRateUs", countToShowRateUs},
            { "alreadyRated", alreadyRated},
            { "hasShownPanel18", hasShownPanel18},
            { "hasShownPanel19", hasShownPanel19},
            { "playedTheTutorial", playedTheTutorial},
            { "musicSoundLevel", musicSoundLevel},
            { "enviromentSoundLevel", enviromentSoundLevel},
            { "UISoundLevel", UISoundLevel},
            { "locale", locale }
        };
        File.WriteAllText(path, info.ToString());
    }

    private void Load()
    {
        // With no file yet, the initial values above stay, and the sound levels stay 0 unless
        // SetDefaults runs.
        if (File.Exists(path))
        {
            // A key missing from the file reads back as false or 0 and replaces the initial value,
            // so hasShownPanel18 would become false.
            JSONObject info = (JSONObject)JSON.Parse(File.ReadAllText(path));

            isFirstTimePlaying = info["isFirstTimePlaying"];
            isAyaRescued = info["isAyaRescued"];
            countToShowRateUs = info["countToShowRateUs"];
            alreadyRated = info["alreadyRated"];
            hasShownPanel18 = info["hasShownPanel18"];
            hasShownPanel19 = info["hasShownPanel19"];
            playedTheTutorial = info["playedTheTutorial"];
            musicSoundLevel = info["musicSoundLevel"];
            enviromentSoundLevel = info["enviromentSoundLevel"];
            UISoundLevel = info["UISoundLevel"];
            locale = info["locale"];
        }
    }

    /// <summary>
    /// Only the three sound levels are set, each to 0.7. Flags and counters keep their values, and
    /// nothing reaches disk until Save runs.
    /// </summary>
    public static void SetDefaults()
    {
        musicSoundLevel = 0.7f;
        enviromentSoundLevel = 0.7f;
        UISoundLevel = 0.7f;
    }

}
