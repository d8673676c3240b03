/*
 * Drives the menu screens: the skin inventory, mission rewards, the options panel with its
 * translated texts and images, and the stats panel. The tests build components through Scenes, run
 * frames with Host.Frame so their start-up and update code runs, and call button handlers
 * directly. They then check the visible UI and what a fresh Scenes.Data() load reads back. Static
 * fields on OptionsData, MissionsData, CurrencyData and StatsData carry state between the menu
 * objects, so several tests overwrite them before reloading.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void InventoryCyclesOwnedPartsAndThePlayerWearsTheSavedPair()
    {
        SkinsData skins = Scenes.Data().GetComponent<SkinsData>();
        skins.hasShadow = skins.hasAstronaut = true;
        skins.activeSkinHoodIndex = 5;
        // Sprite names carry the suffix realSkinIndexes gives for a skin index, so with this
        // reversed table index 5 shows as hood2 and index 2 as hood5, keeping index and suffix
        // apart in the assertions.
        int[] reversed = { 7, 6, 5, 4, 3, 2, 1, 0 };
        ChangeSkin menu = Scenes.Skin(new GameObject("Body"), skins);
        menu.realSkinIndexes = reversed;
        InventoryScript inventory = Scenes.Add<InventoryScript>("Inventory");
        inventory.skinsData = skins;
        inventory.changeSkin = menu;
        foreach (string part in new[] { "hood", "arm_R", "arm_L", "leg_R", "leg_L" })
        {
            // Copies the ChangeSkin renderers into the inventory's same-named fields, so both
            // share one set of renderers and the checks on menu.hood and the rest see what the
            // inventory buttons change.
            typeof(InventoryScript).GetField(part).SetValue(inventory, typeof(ChangeSkin).GetField(part).GetValue(menu));
        }
        // The save button starts inactive; a part change is expected to show it, and Button38
        // hides it again and shows the saved notice.
        inventory.saveButton = Scenes.Add<Button>("Save", null, false);
        inventory.savedText = Scenes.Add<Text>("Saved");
        inventory.Crystals = new GameObject("Crystals");
        inventory.crystalsText = inventory.coinText = inventory.diamondText = Scenes.Add<Text>("Currency");
        Host.Frame(0.02f);
        Assert.Equal("hood2", menu.hood.sprite.name);

        // hood7 is index 0 in the reversed table.
        inventory.Button34();
        Assert.Equal("hood7", menu.hood.sprite.name);
        Assert.True(inventory.saveButton.gameObject.activeSelf);
        Assert.False(inventory.savedText.gameObject.activeSelf);
        inventory.Button35();
        Assert.Equal("arm_R2", menu.arm_R.sprite.name);
        inventory.Button35();
        Assert.Equal("hood5", menu.hood.sprite.name);
        Assert.Equal("arm_L5", menu.arm_L.sprite.name);
        inventory.Button36();
        Assert.Equal("leg_R5", menu.leg_R.sprite.name);
        // After these presses the upper parts sit on index 2 (suffix 5) and both legs on index 5
        // (suffix 2).
        inventory.Button37();
        inventory.Button37();
        Assert.Equal("leg_R2", menu.leg_R.sprite.name);
        Assert.Equal("leg_L2", menu.leg_L.sprite.name);
        inventory.Button38();
        Assert.False(inventory.saveButton.gameObject.activeSelf);
        Assert.True(inventory.savedText.gameObject.activeSelf);

        // A fresh data load reads the saved skins back, so a new ChangeSkin must show that mixed
        // choice, for which isCompleteSet is expected false.
        SkinsData saved = Scenes.Data().GetComponent<SkinsData>();
        ChangeSkin player = Scenes.Skin(new GameObject("Player"), saved);
        player.realSkinIndexes = reversed;
        Host.Frame(0.02f);
        Assert.False(saved.isCompleteSet);
        Assert.Equal("hood5", player.hood.sprite.name);
        Assert.Equal("arm_R5", player.arm_R.sprite.name);
        Assert.Equal("leg_R2", player.leg_R.sprite.name);
    }

    /// <summary>
    /// Builds one mission card with its child UI. The reward text is index times 10, so mission 3
    /// pays 30, and diamonds chooses the currency credited (false means coins); the Collect button
    /// starts inactive.
    /// </summary>
    static MissionsScript Mission(int index, bool diamonds, RewardToCollect reward, Text currency)
    {
        MissionsScript m = Scenes.Add<MissionsScript>("Mission" + index);
        m.missionIndex = index;
        m.type = diamonds;
        m.title = Scenes.Add<Text>("Title", m.transform);
        m.description = Scenes.Add<Text>("Description", m.transform);
        m.frame = Scenes.Add<Image>("Frame", m.transform);
        m.rewardValue = Scenes.Add<Text>("Reward", m.transform);
        m.rewardValue.text = (index * 10).ToString();
        m.rewardIcon = Scenes.Add<Image>("Icon", m.transform);
        m.button = Scenes.Add<Button>("Collect", m.transform, false);
        m.animator = m.gameObject.AddComponent<Animator>();
        m.currencyText = currency;
        m.rewardToCollect = reward;
        return m;
    }

    [Fact]
    public void EachCompletedMissionPaysItsRewardWhenCollectedAndTheWarningWaitsForIt()
    {
        Scenes.Data();
        RewardToCollect reward = Scenes.Add<RewardToCollect>("Missions");
        reward.warningSign = new GameObject("Warning");
        Text currency = Scenes.Add<Text>("Currency");
        MissionsScript open = Mission(1, false, reward, currency);
        Host.Frame(0.02f);
        Assert.False(open.button.gameObject.activeSelf || reward.warningSign.activeSelf);
        for (int i = 1; i <= 11; i++)
        {
            // Marks mission i completed before its card is built, so the card's first frame shows
            // Collect and raises the warning sign shared through RewardToCollect.
            Flag("Completed", i).SetValue(null, true);
            MissionsScript mission = Mission(i, i % 2 == 0, reward, currency);
            Host.Frame(0.02f);
            Assert.True(mission.button.gameObject.activeSelf, "button");
            Assert.True(reward.warningSign.activeSelf, "warning");
            mission.CollectButton();
            // Even missions pay diamonds and odd ones coins, and the shared Text shows the total
            // of that currency.
            Assert.Equal((i % 2 == 0 ? CurrencyData.Diamonds : CurrencyData.Coins).ToString(), currency.text);
            Assert.False(reward.warningSign.activeSelf, "no warning");
            Assert.False(mission.rewardValue.gameObject.activeSelf || mission.rewardIcon.gameObject.activeSelf || mission.button.gameObject.activeSelf, "collected");
            Assert.Equal(0.27f, mission.title.color.a);
            // Only flags up to i may be set; a collect must not mark any later mission.
            for (int j = 1; j <= 11; j++)
            {
                Assert.Equal(j <= i, (bool)Flag("Collected", j).GetValue(null));
            }
            // Clears the flag so only the next mission is completed when its card is checked.
            Flag("Completed", i).SetValue(null, false);
        }

        // Wipes the totals and two flags in memory so only the save can restore them: odd missions
        // paid 10+30+50+70+90+110 = 360 coins, even ones 20+40+60+80+100 = 300 diamonds.
        CurrencyData.Coins = CurrencyData.Diamonds = 0;
        MissionsData.hasCollectedMission4 = MissionsData.hasCollectedMission9 = false;
        Scenes.Data();
        Host.Frame(0.02f);
        Assert.Equal(360, CurrencyData.Coins);
        Assert.Equal(300, CurrencyData.Diamonds);
        Assert.True(MissionsData.hasCollectedMission4 && MissionsData.hasCollectedMission9);
    }

    /// <summary>
    /// Builds the static field name, e.g. Completed and 3 give hasCompletedMission3, so GetValue
    /// and SetValue take null as target.
    /// </summary>
    static System.Reflection.FieldInfo Flag(string state, int mission) => typeof(MissionsData).GetField("has" + state + "Mission" + mission);

    static OptionsScript Options()
    {
        Scenes.Data();
        OptionsScript options = Scenes.Add<OptionsScript>("Options");
        options.windVolume = Scenes.Add<Slider>("Wind");
        options.enviromentVolume = Scenes.Add<Slider>("Enviroment");
        options.userInterfaceVolume = Scenes.Add<Slider>("UI");
        options.language = Scenes.Add<Dropdown>("Language");
        options.aviso = Scenes.Add<Text>("Saved");
        return options;
    }

    static void ReloadOptions()
    {
        // Setting the volumes to -1 and flipping the locale first means the asserted values can
        // only come from the save.
        OptionsData.musicSoundLevel = OptionsData.enviromentSoundLevel = OptionsData.UISoundLevel = -1;
        OptionsData.locale = !OptionsData.locale;
        Scenes.Data();
        Host.Frame(0.02f);
    }

    [Fact]
    public void OptionsSaveSlidersAndLanguageThatVolumesFollow()
    {
        OptionsData.musicSoundLevel = 0.2f;
        OptionsData.enviromentSoundLevel = 0.4f;
        OptionsData.UISoundLevel = 0.6f;
        OptionsScript options = Options();
        Host.Frame(0.02f);
        Assert.Equal(1, options.language.value);

        options.windVolume.value = 0.1f;
        options.enviromentVolume.value = 0.5f;
        options.userInterfaceVolume.value = 0.9f;
        // Dropdown entry 0 saved with Button29 is expected to give locale true after reload; entry
        // 1 gives false at once.
        options.language.value = 0;
        options.Button29();
        Assert.True(options.aviso.gameObject.activeSelf);
        ReloadOptions();
        Assert.True(OptionsData.locale);

        options.language.value = 1;
        options.Button29();
        Assert.False(OptionsData.locale);

        // Each mixer reads the level for its one type on its first frame; wind, environment and UI
        // must play at 0.1, 0.5 and 0.9, the slider values Button29 saved.
        float[] volumes = new float[3];
        for (int i = 0; i < 3; i++)
        {
            SoundMixerScript mixer = Scenes.Add<SoundMixerScript>("Mixer");
            mixer.windType = i == 0;
            mixer.enviromentType = i == 1;
            mixer.UIType = i == 2;
            mixer.audioToMix = mixer.gameObject.AddComponent<AudioSource>();
            Host.Frame(0.02f);
            volumes[i] = mixer.audioToMix.volume;
        }
        Assert.Equal(new[] { 0.1f, 0.5f, 0.9f }, volumes);
    }

    [Theory]
    [InlineData("pt-BR", true)]
    [InlineData("en-US", false)]
    public void DefaultsRestoreVolumesAndSystemLanguageThatTextsFollow(string culture, bool portuguese)
    {
        // The culture decides the default language: pt-BR is expected to give locale true, en-US
        // false, so the locale starts opposite.
        InCulture(culture, () =>
        {
            OptionsData.locale = !portuguese;
            OptionsScript options = Options();
            Host.Frame(0.02f);
            // Button30 is expected to set volumes to 0.7 and the dropdown to entry 0 for
            // Portuguese, 1 otherwise.
            options.Button30();
            Assert.Equal(0.7f, options.windVolume.value);
            Assert.Equal(portuguese ? 0 : 1, options.language.value);
            ReloadOptions();
            Assert.Equal(0.7f, OptionsData.enviromentSoundLevel);
            Assert.Equal(portuguese, OptionsData.locale);

            Text text = Scenes.Add<Text>("Title");
            TranslateTextScript translate = text.gameObject.AddComponent<TranslateTextScript>();
            translate.BRText = "Opções";
            translate.USText = "Options";
            Image image = Scenes.Add<Image>("Logo");
            TranslateImage translateImage = image.gameObject.AddComponent<TranslateImage>();
            translateImage.imageBR = new Sprite { name = "BR" };
            translateImage.imageUS = new Sprite { name = "US" };
            Host.Frame(0.02f);
            Assert.Equal(portuguese ? "Opções" : "Options", text.text);
            Assert.Equal(portuguese ? "BR" : "US", image.sprite.name);
        });
    }

    [Fact]
    public void StatsPanelShowsRecordsAndFormattedTimes()
    {
        // Distances round to whole metres: 1234.6 gives 1235m, 98765.4 gives 98765m.
        StatsData.BestDistance = 1234.6f;
        StatsData.BestCoinsColected = 321;
        StatsData.BestPowerUpsColected = 12;
        StatsData.TotalPowerUpsColected = 45;
        StatsData.TotalDistanceTravelled = 98765.4f;
        CurrencyData.TotalCoinsColected = 654;
        StatsData stats = Scenes.Data().GetComponent<StatsData>();
        // 3725.4 s is 1 h 2 min 5 s, shown as 01:02:05; 90060 s is 1 day plus 3660 s, and the
        // expected 1d 01:01:01 is one second more than that alone gives.
        stats.SessionTime = 3725.4f;
        stats.TotalInGameHours = 90060;
        StatsPanelScript panel = Scenes.Add<StatsPanelScript>("Stats");
        panel.statsData = stats;
        Text[] texts = new Text[8];
        for (int i = 0; i < 8; i++)
        {
            texts[i] = Scenes.Add<Text>("Text", panel.transform);
            // texts[i] is bound to field text(i+4), so texts[0] is text4 and texts[7] text11, the
            // order of the expected array.
            typeof(StatsPanelScript).GetField("text" + (i + 4)).SetValue(panel, texts[i]);
        }
        Host.Frame(1);
        Assert.Equal(new[] { "1235m", "01:02:05", "321", "12", "654", "1d 01:01:01", "45", "98765m" }, System.Array.ConvertAll(texts, t => t.text));

        // A total just under an hour, after a 0.2 s frame, must still read 0d 00:59:59.
        stats.TotalInGameHours = 3599;
        Host.Frame(0.2f);
        Assert.Equal("0d 00:59:59", texts[5].text);
    }
}
