/*
 * Checks the start-up scene against save files in saveFolder. Launch resets the host to that
 * folder, loads the start-up scene and runs one frame, so each launch reads what the previous one
 * saved. The tests cover the first launch, the rate-panel counter and a round trip of the public
 * fields of the six data types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartUpTests : GameTest
{
    /// <summary>
    /// Each type saves to a file named after it with a .json extension.
    /// </summary>
    static readonly Type[] dataTypes = { typeof(CurrencyData), typeof(OptionsData), typeof(StatsData), typeof(UpgradesData), typeof(SkinsData), typeof(MissionsData) };

    void Launch()
    {
        Host.Reset(saveFolder);
        Scenes.StartUp();
        Host.Frame(0.02f);
    }

    [Theory]
    [InlineData("pt-BR", true)]
    [InlineData("en-US", false)]
    public void FirstLaunchWritesSavesAndPlaysTheFirstCutsceneThenTheMenu(string culture, bool portuguese)
    {
        // A first launch is expected to write all six files, open scene 5, set the three volumes
        // to 0.7 and take the locale from the culture.
        InCulture(culture, Launch);

        foreach (Type type in dataTypes)
        {
            Assert.True(File.Exists(Path.Combine(saveFolder, type.Name + ".json")), type.Name);
        }
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(new[] { 0.7f, 0.7f, 0.7f }, new[] { OptionsData.musicSoundLevel, OptionsData.enviromentSoundLevel, OptionsData.UISoundLevel });
        Assert.Equal(portuguese, OptionsData.locale);

        // These edits are not saved, so the second launch must read the stored values back and
        // open scene 1.
        OptionsData.isFirstTimePlaying = true;
        OptionsData.locale = !portuguese;
        OptionsData.musicSoundLevel = 0;
        Launch();

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.False(OptionsData.isFirstTimePlaying);
        Assert.Equal(portuguese, OptionsData.locale);
        Assert.Equal(0.7f, OptionsData.musicSoundLevel);
    }

    [Fact]
    public void EveryThirdLaunchWithoutARatingClearsTheRatePanelFlag()
    {
        Launch();
        List<(int, bool)> launches = new List<(int, bool)>();
        for (int i = 0; i < 5; i++)
        {
            OptionsData.hasShownPanel18 = true;
            OptionsData.alreadyRated = i == 4;
            OptionsData.Save();
            Launch();
            // Without a rating the saved counter runs 0, 1, 2, then wraps to 0 and clears the
            // flag; with alreadyRated it stays 0 and the flag stays set.
            launches.Add((Saved("OptionsData")["countToShowRateUs"], Saved("OptionsData")["hasShownPanel18"]));
        }

        Assert.Equal(new[] { (0, true), (1, true), (2, true), (0, false), (0, true) }, launches);
    }

    [Fact]
    public void SavedProgressIsReadBackAndAMissingKeyReadsAsZero()
    {
        MonoBehaviour[] owners = null;
        void Open()
        {
            GameObject data = Scenes.Data();
            owners = new MonoBehaviour[] { data.GetComponent<StatsData>(), data.GetComponent<UpgradesData>(), data.GetComponent<SkinsData>() };
            Host.Frame(0);
        }
        Open();
        FieldInfo[] fields = dataTypes.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly)).ToArray();
        object Owner(FieldInfo f) => f.IsStatic ? null : owners.First(o => o.GetType() == f.DeclaringType);
        Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();
        for (int i = 0; i < fields.Length; i++)
        {
            FieldInfo f = fields[i];
            // Values tied to position, 1000 + i for ints and i + 0.3 for non-bool others, make a
            // field read from another key fail to match.
            saved[f] = f.FieldType == typeof(bool) ? true : f.FieldType == typeof(int) ? 1000 + i : (object)(i + 0.3f);
            f.SetValue(Owner(f), saved[f]);
        }
        CurrencyData.Save();
        OptionsData.Save();
        MissionsData.Save();
        ((StatsData)owners[0]).Save();
        ((UpgradesData)owners[1]).Save();
        ((SkinsData)owners[2]).Save();
        // Defaulting the static fields after saving means only the reload can restore them.
        foreach (FieldInfo f in fields.Where(f => f.IsStatic))
        {
            f.SetValue(null, Activator.CreateInstance(f.FieldType));
        }

        Host.Reset(saveFolder);
        Open();
        foreach (FieldInfo f in fields)
        {
            Assert.True(saved[f].Equals(f.GetValue(Owner(f))), f.Name + " = " + f.GetValue(Owner(f)));
        }

        foreach (Type type in dataTypes)
        {
            // An empty JSON object has no keys, so every field must load as its type's default.
            File.WriteAllText(Path.Combine(saveFolder, type.Name + ".json"), "{}");
        }
        Host.Reset(saveFolder);
        Open();
        foreach (FieldInfo f in fields)
        {
            Assert.True(Activator.CreateInstance(f.FieldType).Equals(f.GetValue(Owner(f))), f.Name + " = " + f.GetValue(Owner(f)));
        }
    }
}
