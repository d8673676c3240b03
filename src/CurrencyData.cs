/*
 * Keeps coin, diamond and crystal balances and a collected-coins total in static fields that other
 * scripts read and change. All four are stored as one JSON object in CurrencyData.json under the
 * persistent data path. Awake sets that path and loads, so Save depends on an instance having
 * woken first. With no file, the fields keep zero.
 */
using System.IO;
using SimpleJSON;
using UnityEngine;

public class CurrencyData : MonoBehaviour
{
    public static int Coins;
    public static int Diamonds;
    public static int Crystals;

    public static int TotalCoinsColected;

    static string path;

    void Awake()
    {
        path = Application.persistentDataPath + "/CurrencyData.json";
        Load();
    }

    public static void Save()
    {
        JSONObject mySaveData = new JSONObject();
        mySaveData.Add("Coins", Coins);
        mySaveData.Add("Diamonds", Diamonds);
        mySaveData.Add("Crystals", Crystals);
        mySaveData.Add("TotalCoinsColected", TotalCoinsColected);

        File.WriteAllText(path, mySaveData.ToString());
    }

    void Load()
    {
        if(File.Exists(path)) {
            // Keys match the names written by Save. The SimpleJSON nodes convert implicitly to
            // int.
            JSONObject myLoadedData = (JSONObject)JSON.Parse(File.ReadAllText(path));
            Coins = myLoadedData["Coins"];
            Diamonds = myLoadedData["Diamonds"];
            Crystals = myLoadedData["Crystals"];
            TotalCoinsColected = myLoadedData["TotalCoinsColected"];
        }
    }
}
