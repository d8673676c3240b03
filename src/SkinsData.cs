/*
 * Keeps which skins the player owns and which hood and legs indices are worn. Awake reads them
 * from a JSON file, and Save writes them back. hasSkin and buySkin map the same numeric skin index
 * to an ownership flag, so a shop can check and unlock skins by index and then call Save to keep
 * the change.
 */
using UnityEngine;
using System.IO;
using SimpleJSON;

public class SkinsData : MonoBehaviour
{
    /// <summary>
    /// These are the worn hood and legs indices. They are saved and restored with the flags, and
    /// nothing here checks them against owned skins.
    /// </summary>
    public int activeSkinHoodIndex;
    public int activeSkinLegsIndex;
    public bool isCompleteSet = true;
    public bool hasUrban;
    public bool hasStriped;
    public bool hasChronomancer;
    public bool hasShadow;
    public bool hasArmy;
    public bool hasAstronaut;
    public bool hasSkellington;
    public bool hasRedHood;

    /// <summary>
    /// Set in Awake, so Save needs this component to have woken first.
    /// </summary>
    private string path;

    private void Awake()
    {
        path = Application.persistentDataPath + "/SkinsData.json";
        Load();
    }
    public void Save()
    {
        JSONObject info = new JSONObject
        {
            { "activeSkinHoodIndex", activeSkinHoodIndex },
            { "activeSkinLegsIndex", activeSkinLegsIndex },
            { "isCompleteSet", isCompleteSet },
            { "hasUrban", hasUrban },
            { "hasStriped", hasStriped },
            { "hasChronomancer", hasChronomancer },
            { "hasShadow", hasShadow },
            { "hasArmy", hasArmy},
            { "hasAstronaut", hasAstronaut},
            { "hasSkellington", hasSkellington},
            { "hasRedHood", hasRedHood}
        };
        File.WriteAllText(path, info.ToString());
    }
    private void Load()
    {
        // Without a file, only isCompleteSet starts true. Both indices start at 0 and no ownership
        // flag is set.
        if (File.Exists(path))
        {
            // A key missing from the file reads as false or 0 instead of keeping the field's
            // initial value.
            JSONObject info = (JSONObject)JSON.Parse(File.ReadAllText(path));
            activeSkinHoodIndex = info["activeSkinHoodIndex"];
            activeSkinLegsIndex = info["activeSkinLegsIndex"];
            isCompleteSet = info["isCompleteSet"];
            hasUrban = info["hasUrban"];
            hasStriped = info["hasStriped"];
            hasChronomancer = info["hasChronomancer"];
            hasShadow = info["hasShadow"];
            hasArmy = info["hasArmy"];
            hasAstronaut = info["hasAstronaut"];
            hasSkellington = info["hasSkellington"];
            hasRedHood = info["hasRedHood"];
        }
    }

/// <summary>
/// Index 0 counts as owned regardless of hasUrban. Indices 1 to 7 map to Striped, Shadow,
/// Chronomancer, Army, Astronaut, Skellington and RedHood, with 2 and 3 listed out of order. Any
/// other index returns false.
/// </summary>
public bool hasSkin(int indexOfSkin)
    {
        switch (indexOfSkin)
        {
            case 0:
                {
                    return true;
                }
            case 1:
                {
                    if (hasStriped)
                    {
                        return true;
                    }
                    return false;
                }
            case 3:
                {
                    if (hasChronomancer)
                    {
                        return true;
                    }
                    return false;
                }
            case 2:
                {
                    if (hasShadow)
                    {
                        return true;
                    }
                    return false;
                }
            case 4:
                {
                    if (hasArmy)
                    {
                        return true;
                    }
                    return false;
                }

            case 5:
                {
                    if (hasAstronaut)
                    {
                        return true;
                    }
                    return false;
                }

            case 6:
                {
                    if (hasSkellington)
                    {
                        return true;
                    }
                    return false;
                }

            case 7:
                {
                    if (hasRedHood)
                    {
                        return true;
                    }
                    return false;
                }

        }

        return false;
    }

    /// <summary>
    /// Uses the same index order as hasSkin, so 2 sets hasShadow and 3 sets hasChronomancer, while
    /// 0 sets hasUrban. Other indices change nothing, and nothing is written to disk until Save is
    /// called.
    /// </summary>
    public void buySkin(int indexOfSkin)
    {
        switch (indexOfSkin)
        {
            case 0:
                {
                    hasUrban = true;
                    break;
                }
            case 1:
                {
                    hasStriped = true;
                    break;
                }
            case 3:
                {
                    hasChronomancer = true;
                    break;
                }
            case 2:
                {
                    hasShadow = true;
                    break;
                }
            case 4:
                {
                    hasArmy = true;
                    break;
                }

            case 5:
                {
                    hasAstronaut = true;
                    break;
                }

            case 6:
                {
                    hasSkellington = true;
                    break;
                }

            case 7:
                {
                    hasRedHood = true;
                    break;
                }
        }
    }

}
