/*
 * Tracks level progress, records and totals. Awake loads them from a JSON file, and Update saves
 * them every couple of seconds of real time. The record and total fields are static so any code
 * can update them, while the level fields and play time belong to the instance.
 */
using UnityEngine;
using System.IO;
using SimpleJSON;

public class StatsData : MonoBehaviour
{
    public int Level;
    public int LevelBar;
    public int xpRequired;
    public static float BestDistance;
    public static int BestPowerUpsColected;
    public static int BestCoinsColected;
    public float SessionTime;
    public static float TotalDistanceTravelled;
    public static int TotalPowerUpsColected;
    public float TotalInGameHours;

    /// <summary>
    /// The number of seconds of unscaled time between automatic saves.
    /// </summary>
    private int saveInterval = 2;

    private string path;

    private float timeCount;

    private void Awake()
    {
        path = Application.persistentDataPath + "/StatsData.json";
        Load();
    }

    public void Save()
    {
        // The record and total keys keep the names earlier saves were written with.
        JSONObject info = new JSONObject
        {
            { "Level", Level },
            { "LevelBar", LevelBar },
            { "xpRequired", xpRequired},
            { "BestDistance", BestDistance},
            { "TotalPowerUpsColected", BestPowerUpsColected},
            { "TotalCoinsColected", BestCoinsColected},
            { "SessionTime", SessionTime},
            { "TotalDistanceTravelled", TotalDistanceTravelled},
            { "_TotalPowerUpsColected", TotalPowerUpsColected},
            { "TotalInGameHours", TotalInGameHours }
        };
        File.WriteAllText(path, info.ToString());
    }
    private void Load()
    {
        if (File.Exists(path))
        {
            JSONObject info = (JSONObject)JSON.Parse(File.ReadAllText(path));
            Level = info["Level"];
            LevelBar = info["LevelBar"];
            xpRequired = info["xpRequired"];
            BestDistance = info["BestDistance"];
            // The record counts come from the Total-named keys, and the power-up total comes from
            // the underscore key. Save and Load must keep these pairs identical.
            BestPowerUpsColected = info["TotalPowerUpsColected"];
            BestCoinsColected = info["TotalCoinsColected"];
            SessionTime = info["SessionTime"];
            TotalDistanceTravelled = info["TotalDistanceTravelled"];
            TotalPowerUpsColected = info["_TotalPowerUpsColected"];
            TotalInGameHours = info["TotalInGameHours"];
        }
    }

    private void Update()
    {
        // Unscaled time keeps counting, and saves keep happening, while timeScale is 0.
        timeCount += Time.unscaledDeltaTime;

        // The comparison is strictly greater, so with an interval of 2 a save happens on the first
        // frame past two seconds. The reset drops any leftover time.
        if (timeCount > saveInterval)
        {
            timeCount = 0f;
            Save();
        }

        // Adds unscaled seconds of play.
        TotalInGameHours += Time.unscaledDeltaTime;
    }
}
