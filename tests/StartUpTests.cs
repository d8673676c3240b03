using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartUpTests : GameTest
{
    [Fact]
    public void FirstLaunchWritesSavesAndPlaysTheFirstCutscene()
    {
        Scenes.StartUp();
        Host.Frame(0.02f);

        foreach (string file in new[] { "UpgradesData", "SkinsData", "StatsData", "CurrencyData", "OptionsData", "MissionsData" })
        {
            Assert.True(File.Exists(Path.Combine(saveFolder, file + ".json")), file);
        }
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0.7f, OptionsData.musicSoundLevel);
        Assert.False(OptionsData.isFirstTimePlaying);
    }
}
