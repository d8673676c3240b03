/*
 * Holds the player's upgrade values and their levels. Awake loads them from a JSON file, and Save
 * writes every field back. The field initializers act as the values for a first run with no file.
 */
using UnityEngine;
using System.IO;
using SimpleJSON;

public class UpgradesData : MonoBehaviour
{

    public float coinMultiplier = 1f;
    public int magnetDuration = 20;
    public int magnetDurationLevel;
    public int magnetRadius = 3;
    public int magnetRadiusLevel;
    public int flyDistance = 50;
    public int flyDistanceLevel;
    public int spawCoinLevel;


    private string path;

    private void Awake()
    {
        path = Application.persistentDataPath + "/UpgradesData.json";
        // Loaded in Awake, so components reading these values in their Start, such as
        // PlatformGenerator with spawCoinLevel, see the saved ones whatever their order.
        Load();
    }

    public void Save()
    {
        JSONObject info = new JSONObject
        {
            { "coinMultiplier", coinMultiplier },
            { "magnetDuration", magnetDuration },
            { "magnetDurationLevel", magnetDurationLevel },
            { "magnetRadius", magnetRadius},
            { "magnetRadiusLevel", magnetRadiusLevel},
            { "flyDistance", flyDistance },
            { "flyDistanceLevel", flyDistanceLevel },
            { "spawCoinLevel", spawCoinLevel }
        };
        File.WriteAllText(path, info.ToString());
    }
    private void Load()
    {
        // With no file, the initial values stand: a multiplier of 1, magnet duration 20, magnet
        // radius 3, fly distance 50 and every level at 0.
        if (File.Exists(path))
        {
            // A key missing from an older file reads as 0, so coinMultiplier would become 0 rather
            // than 1.
            JSONObject info = (JSONObject)JSON.Parse(File.ReadAllText(path));
            coinMultiplier = info["coinMultiplier"];
            magnetDuration = info["magnetDuration"];
            magnetDurationLevel = info["magnetDurationLevel"];
            magnetRadius = info["magnetRadius"];
            magnetRadiusLevel = info["magnetRadiusLevel"];
            flyDistance = info["flyDistance"];
            flyDistanceLevel = info["flyDistanceLevel"];
            spawCoinLevel = info["spawCoinLevel"];
        }
    }
}
