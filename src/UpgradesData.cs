using UnityEngine;
using System.IO;
using SimpleJSON;

/// <summary>
/// Bought upgrades; the field initializers are the values for a player with no save file.
/// </summary>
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

    }
    private void Start()
    {
        // Loaded in Start, not Awake, so another component reading these values in its own Awake
        // sees the defaults; PlatformGenerator reads spawCoinLevel in Start, whose order against
        // this one is not fixed.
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
        if (File.Exists(path))
        {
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
