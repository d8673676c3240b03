using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects that the game's scenes hold, built as the engine would load them: objects, their
/// components and the fields that the scenes set. No game logic lives here.
/// </summary>
public static class Scenes
{
    public const int GroundLayer = 8;

    /// <summary>
    /// The start-up scene: SetUpScene with the six data scripts.
    /// </summary>
    public static SetUpScene StartUp()
    {
        GameObject data = Data();
        SetUpScene setUp = data.AddComponent<SetUpScene>();
        setUp.upgradesData = data.GetComponent<UpgradesData>();
        setUp.skinsData = data.GetComponent<SkinsData>();
        setUp.statsData = data.GetComponent<StatsData>();
        return setUp;
    }

    public static GameObject Data()
    {
        GameObject data = new GameObject("Data");
        data.AddComponent<UpgradesData>();
        data.AddComponent<SkinsData>();
        data.AddComponent<StatsData>();
        data.AddComponent<CurrencyData>();
        data.AddComponent<OptionsData>();
        data.AddComponent<MissionsData>();
        return data;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    public static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + i };
        return sprites;
    }

    /// <summary>
    /// The hood, arms and legs of a character, dressed by ChangeSkin from eight blank skins.
    /// </summary>
    public static ChangeSkin Skin(GameObject body, SkinsData skinsData)
    {
        SkinHolderScript holder = body.AddComponent<SkinHolderScript>();
        holder.hoods = Sprites("hood", 8);
        holder.arm_Rs = Sprites("arm_R", 8);
        holder.arm_Ls = Sprites("arm_L", 8);
        holder.leg_Rs = Sprites("leg_R", 8);
        holder.leg_Ls = Sprites("leg_L", 8);
        ChangeSkin changeSkin = body.AddComponent<ChangeSkin>();
        changeSkin.skinData = skinsData;
        changeSkin.skinHolder = holder;
        changeSkin.realSkinIndexes = new[] { 0, 1, 2, 3, 4, 5, 6, 7 };
        changeSkin.hood = Add<SpriteRenderer>("hood", body.transform);
        changeSkin.arm_R = Add<SpriteRenderer>("arm_R", body.transform);
        changeSkin.arm_L = Add<SpriteRenderer>("arm_L", body.transform);
        changeSkin.leg_R = Add<SpriteRenderer>("leg_R", body.transform);
        changeSkin.leg_L = Add<SpriteRenderer>("leg_L", body.transform);
        return changeSkin;
    }

    static GameObject Prefab(string name, string tag, float width)
    {
        GameObject go = new GameObject(name) { tag = tag, layer = tag == "Ground" ? GroundLayer : 0 };
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, 1);
        go.AddComponent<MoveGround>();
        return go;
    }

    static ObjectPooler Pool(Transform parent, GameObject prefab, int amount)
    {
        ObjectPooler pool = Add<ObjectPooler>(prefab.name + "Pool", parent);
        pool.pooledObject = Host.Prefab(prefab);
        pool.pooledAmount = amount;
        return pool;
    }

    /// <summary>
    /// The level (scene 2) as its scripts join it.
    /// </summary>
    public static Level Level()
    {
        Level level = new Level();
        GameObject data = Data();
        level.upgradesData = data.GetComponent<UpgradesData>();
        level.statsData = data.GetComponent<StatsData>();
        level.gameSettings = Add<GameSettings>("GameSettings");
        new GameObject("groundDestroyPoint").transform.position = new Vector3(-20, 0, 0);

        // Sounds
        GameObject audio = new GameObject("Audio");
        AudioSource deathNPUP = audio.AddComponent<AudioSource>();
        level.deathSong = audio.AddComponent<AudioSource>();
        level.speedUp = audio.AddComponent<AudioSource>();
        AudioSource wind = audio.AddComponent<AudioSource>();
        level.buttonSounds = audio.AddComponent<ButtonSounds>();
        level.buttonSounds.audioSource = audio.AddComponent<AudioSource>();

        // Interface
        GameObject canvas = new GameObject("Canvas");
        level.coinText = Add<Text>("CoinText", canvas.transform);
        level.metersText = Add<Text>("MetersText", canvas.transform);
        level.pauseButton = Add<Button>("PauseButton", canvas.transform);
        level.pausePanel = new GameObject("PausePanel");
        level.pausePanel.transform.parent = canvas.transform;
        level.pausePanel.SetActive(false);
        level.notEnoughDiamonds = Add<Text>("NotEnoughDiamonds", canvas.transform, false).gameObject;
        level.crystalText = Add<Text>("CrystalText", canvas.transform, false).gameObject;
        level.doubleJumpIcon = Add<Image>("DoubleJumpIcon", canvas.transform, false).gameObject;
        Animator fade = Add<Animator>("Fade", canvas.transform);
        LevelLoader levelLoader = fade.gameObject.AddComponent<LevelLoader>();
        levelLoader.sceneIndex = 1;

        DeathPanel deathPanel = Add<DeathPanel>("DeathPanel", canvas.transform, false);
        level.deathPanel = deathPanel;
        Transform panel = deathPanel.transform;
        deathPanel.upgradesData = level.upgradesData;
        deathPanel.meters = Add<Text>("Meters", panel);
        deathPanel.pUps = Add<Text>("PowerUps", panel);
        deathPanel.sessionTime = Add<Text>("SessionTime", panel);
        deathPanel.coins = Add<Text>("Coins", panel);
        deathPanel.multiplier = Add<Text>("Multiplier", panel);
        deathPanel.total = Add<Text>("Total", panel);
        deathPanel.adsToRevive = Add<Button>("AdsToRevive", panel);
        deathPanel.priceToReviveText = Add<Text>("PriceToRevive", panel);

        // Player
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 0.5f, 0);
        level.player = player.AddComponent<PlayerScript>();
        PlayerScript p = level.player;
        p.rb = player.AddComponent<Rigidbody2D>();
        p.rb.gravityScale = 3;
        p.col = player.AddComponent<BoxCollider2D>();
        p.col.size = new Vector2(0.5f, 1);
        p.anim = player.AddComponent<Animator>();
        level.changeSkin = Skin(player, data.GetComponent<SkinsData>());
        p.jumpLimit = 2;
        p.jumpForce = 12;
        p.platformColliderHeight = 1;
        p.groundLayer = 1 << GroundLayer;
        p.crystalText = level.crystalText;
        p.doubleJumpIcon = level.doubleJumpIcon;
        p.deathPanel = deathPanel.gameObject;
        p.coinText = level.coinText;
        p.PauseButton = level.pauseButton;
        p.metersText = level.metersText;
        p.statsData = level.statsData;
        p.upgradesData = level.upgradesData;
        p.levelLoader = levelLoader;
        p.FadeOut = fade;
        p.DeathNPUP = deathNPUP;
        p.DeathSong = level.deathSong;
        p.deathAudioClip = new AudioClip { name = "death" };
        p.powerUpAudioClip = new AudioClip { name = "powerUp" };
        p.magnetEffect = Add<SpriteRenderer>("MagnetEffect", player.transform, false).gameObject;
        p.wing = Add<SpriteRenderer>("Wing", player.transform, false).gameObject;
        level.magnet = Add<TimeToSelfDeactivate>("Magnet", player.transform);
        level.magnet.tag = "Magnet";
        level.magnet.magnetEffect = p.magnetEffect;
        level.magnet.upgradesData = level.upgradesData;
        level.magnet.col = level.magnet.gameObject.AddComponent<CircleCollider2D>();
        deathPanel.playerScript = p;

        // Start ground under the player, and the captured character far behind
        BoxCollider2D ground = Prefab("StartGround", "Ground", 20).GetComponent<BoxCollider2D>();
        ground.transform.position = new Vector3(0, -0.5f, 0);
        level.startGround = ground;
        GameObject aya = new GameObject("OwlAya") { tag = "AyaCaptured" };
        aya.transform.position = new Vector3(-16.26f, 3, 0);
        aya.AddComponent<CircleCollider2D>();
        level.ayaCaptured = aya.AddComponent<AyaCapturedScript>();
        level.ayaCaptured.playerScript = p;
        p.OwlAya = aya;

        // Camera and background
        GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObject.transform.position = new Vector3(2, 3, -10);
        level.camera = cameraObject.AddComponent<CameraScript>();
        CameraScript cam = level.camera;
        cam.cam = cameraObject.AddComponent<Camera>();
        cam.Player = player.transform;
        cam.minHeightOfCamera = -2;
        cam.groundLayer = 1 << GroundLayer;
        cam.metersText = level.metersText;
        cam.playerScript = p;
        cam.beginOffset = new Vector3(-1, -1, -10);
        cam.finalOffset = new Vector3(-3, -2, -10);
        cam.smoothSpeed = 5;
        cam.windAudioSource = wind;
        p.camTransform = cameraObject.transform;
        SpriteRenderer background = Add<SpriteRenderer>("Background");
        background.sharedMaterial = new Material { name = "Background" };
        background.gameObject.AddComponent<MoveBackground>().xSpeed = 0.05f;
        background.gameObject.AddComponent<ResizeBackground>();
        background.gameObject.AddComponent<Follow>().objToFollow = cameraObject.transform;

        // Platforms, coins and power-ups
        GameObject coin = new GameObject("Coin");
        coin.AddComponent<SpriteRenderer>();
        coin.AddComponent<MoveGround>();
        CoinMagnetParent coinParent = coin.AddComponent<CoinMagnetParent>();
        coinParent.rb = coin.AddComponent<Rigidbody>();
        coinParent.velocity = 0.5f;
        CoinMagnetChild coinChild = Add<CoinMagnetChild>("CoinTrigger", coin.transform);
        coinChild.tag = "Coin";
        coinChild.gameObject.AddComponent<CircleCollider2D>();
        coinChild.parent = coinParent;

        PlatformGenerator generator = Add<PlatformGenerator>("PlatformGenerator");
        level.generator = generator;
        generator.transform.position = new Vector3(12, 0, 0);
        Transform pools = generator.transform;
        generator.coinHeight = 1;
        generator.powerUpHeight = 1.5f;
        generator.maxHeightVaryUpwards = 1.5f;
        generator.maxHeightVaryDownwards = 1;
        generator.distanceBetweenMin = 1;
        generator.distanceBetweenMax = 3;
        generator.upgradesData = level.upgradesData;
        generator.playerScript = p;
        generator.ayaCapturedScript = level.ayaCaptured;
        generator.platformPools = new[] { Pool(pools, Prefab("Platform", "Ground", 6), 4) };
        generator.powerUpPools = new[]
        {
            Pool(pools, Prefab("Magnet", "MagnetPowerUp", 1), 1),
            Pool(pools, Prefab("ExtraJump", "ExtraJumpPowerUp", 1), 1),
            Pool(pools, Prefab("Advance", "AdvancePowerUp", 1), 1)
        };
        generator.Coins = Pool(pools, coin, 10);
        generator.deadOwl = Host.Prefab(Prefab("DeadOwl", "Untagged", 1));
        generator.crystal = Host.Prefab(Prefab("Crystal", "Crystal", 1));
        generator.colorsOfCrystal = new[] { new Color(0.4f, 0.8f, 1), new Color(1, 0.4f, 0.8f) };

        level.speed = Add<IncreaseGroundVelocity>("IncreaseGroundVelocity");
        level.speed.platformGenerator = generator;
        level.speed.SpeedUp = level.speedUp;
        level.speed.playerAnim = p.anim;

        // Buttons, revive and ads
        RestartAnimationScript restart = Add<RestartAnimationScript>("RestartAnimation", canvas.transform, false);
        level.restart = restart;
        restart.gameObject.AddComponent<Animator>();
        restart.player = player;
        restart.pauseButton = level.pauseButton;
        level.buttons = Add<ButtonCallsFromLevel>("LevelButtons");
        ButtonCallsFromLevel buttons = level.buttons;
        buttons.pausePanel = level.pausePanel;
        buttons.deathPanel = deathPanel.gameObject;
        buttons.notEnoughDiamonds = level.notEnoughDiamonds;
        buttons.pauseButton = level.pauseButton;
        buttons.levelLoader = levelLoader;
        buttons.restartAnim = restart.gameObject;
        buttons.FadeInNOut = fade;
        buttons.playerScript = p;
        buttons.upgradesData = level.upgradesData;
        buttons.buttonSounds = level.buttonSounds;
        Add<AdsManager>("AdsManager").buttonCallsFromLevel = buttons;
        return level;
    }
}

/// <summary>
/// What the level scene holds, for the start and the tests to reach.
/// </summary>
public class Level
{
    public PlayerScript player;
    public UpgradesData upgradesData;
    public StatsData statsData;
    public GameSettings gameSettings;
    public ChangeSkin changeSkin;
    public TimeToSelfDeactivate magnet;
    public AudioSource deathSong, speedUp;
    public ButtonSounds buttonSounds;
    public Text coinText, metersText;
    public Button pauseButton;
    public GameObject pausePanel, notEnoughDiamonds, crystalText, doubleJumpIcon;
    public DeathPanel deathPanel;
    public BoxCollider2D startGround;
    public AyaCapturedScript ayaCaptured;
    public CameraScript camera;
    public PlatformGenerator generator;
    public IncreaseGroundVelocity speed;
    public RestartAnimationScript restart;
    public ButtonCallsFromLevel buttons;
}
