/*
 * Holds a completed flag and a collected flag for each of eleven missions as static fields shared
 * with other scripts. The flags are saved as one flat JSON object in MissionsData.json under the
 * persistent data path. Awake builds the path and then loads it. Static Save can be called from
 * anywhere, but it writes to the path set by Awake, so an instance must already have woken. When
 * no file exists, Load leaves every flag at its default of false.
 */
using System.IO;
using SimpleJSON;
using UnityEngine;

public class MissionsData : MonoBehaviour
{
    /// <summary>
    /// Completed and collected are kept apart, so a finished mission can still have its reward
    /// waiting to be collected.
    /// </summary>
    public static bool hasCompletedMission1, hasCollectedMission1;
    public static bool hasCompletedMission2, hasCollectedMission2;
    public static bool hasCompletedMission3, hasCollectedMission3;
    public static bool hasCompletedMission4, hasCollectedMission4;
    public static bool hasCompletedMission5, hasCollectedMission5;
    public static bool hasCompletedMission6, hasCollectedMission6;
    public static bool hasCompletedMission7, hasCollectedMission7;
    public static bool hasCompletedMission8, hasCollectedMission8;
    public static bool hasCompletedMission9, hasCollectedMission9;
    public static bool hasCompletedMission10, hasCollectedMission10;
    public static bool hasCompletedMission11, hasCollectedMission11;

    static string path;

    void Awake()
    {
        // The path is set before Load because Load reads from it, and Save later writes to the
        // same file.
        path = Application.persistentDataPath + "/MissionsData.json";
        Load();
    }

    public static void Save()
    {
        // Save data
        JSONObject mySaveData = new JSONObject();

        // Each key is the field's own name. Load reads the same strings back, so renaming a key in
        // one method without the other loses that flag on the next load.
        mySaveData.Add("hasCompletedMission1", hasCompletedMission1);
        mySaveData.Add("hasCollectedMission1", hasCollectedMission1);
        mySaveData.Add("hasCompletedMission2", hasCompletedMission2);
        mySaveData.Add("hasCollectedMission2", hasCollectedMission2);
        mySaveData.Add("hasCompletedMission3", hasCompletedMission3);
        mySaveData.Add("hasCollectedMission3", hasCollectedMission3);
        mySaveData.Add("hasCompletedMission4", hasCompletedMission4);
        mySaveData.Add("hasCollectedMission4", hasCollectedMission4);
        mySaveData.Add("hasCompletedMission5", hasCompletedMission5);
        mySaveData.Add("hasCollectedMission5", hasCollectedMission5);
        mySaveData.Add("hasCompletedMission6", hasCompletedMission6);
        mySaveData.Add("hasCollectedMission6", hasCollectedMission6);
        mySaveData.Add("hasCompletedMission7", hasCompletedMission7);
        mySaveData.Add("hasCollectedMission7", hasCollectedMission7);
        mySaveData.Add("hasCompletedMission8", hasCompletedMission8);
        mySaveData.Add("hasCollectedMission8", hasCollectedMission8);
        mySaveData.Add("hasCompletedMission9", hasCompletedMission9);
        mySaveData.Add("hasCollectedMission9", hasCollectedMission9);
        mySaveData.Add("hasCompletedMission10", hasCompletedMission10);
        mySaveData.Add("hasCollectedMission10", hasCollectedMission10);
        mySaveData.Add("hasCompletedMission11", hasCompletedMission11);
        mySaveData.Add("hasCollectedMission11", hasCollectedMission11);


        // Rewrites the whole file each time, so every flag is saved together and none are kept
        // from the previous contents.
        File.WriteAllText(path, mySaveData.ToString());
    }

    void Load()
    {
        // With no file yet, nothing is read and all flags stay false until the first Save creates
        // it.
        if(File.Exists(path)) {
            // The top-level JSON value is cast to JSONObject and each node converts implicitly to
            // bool when assigned.
            JSONObject myLoadedData = (JSONObject)JSON.Parse(File.ReadAllText(path));
            hasCompletedMission1 = myLoadedData["hasCompletedMission1"];
            hasCollectedMission1 = myLoadedData["hasCollectedMission1"];
            hasCompletedMission2 = myLoadedData["hasCompletedMission2"];
            hasCollectedMission2 = myLoadedData["hasCollectedMission2"];
            hasCompletedMission3 = myLoadedData["hasCompletedMission3"];
            hasCollectedMission3 = myLoadedData["hasCollectedMission3"];
            hasCompletedMission4 = myLoadedData["hasCompletedMission4"];
            hasCollectedMission4 = myLoadedData["hasCollectedMission4"];
            hasCompletedMission5 = myLoadedData["hasCompletedMission5"];
            hasCollectedMission5 = myLoadedData["hasCollectedMission5"];
            hasCompletedMission6 = myLoadedData["hasCompletedMission6"];
            hasCollectedMission6 = myLoadedData["hasCollectedMission6"];
            hasCompletedMission7 = myLoadedData["hasCompletedMission7"];
            hasCollectedMission7 = myLoadedData["hasCollectedMission7"];
            hasCompletedMission8 = myLoadedData["hasCompletedMission8"];
            hasCollectedMission8 = myLoadedData["hasCollectedMission8"];
            hasCompletedMission9 = myLoadedData["hasCompletedMission9"];
            hasCollectedMission9 = myLoadedData["hasCollectedMission9"];
            hasCompletedMission10 = myLoadedData["hasCompletedMission10"];
            hasCollectedMission10 = myLoadedData["hasCollectedMission10"];
            hasCompletedMission11 = myLoadedData["hasCompletedMission11"];
            hasCollectedMission11 = myLoadedData["hasCollectedMission11"];
        }
    }
}
