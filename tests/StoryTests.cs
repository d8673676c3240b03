/*
 * Tests drive the tutorial, cutscene, credits, sound and scene-helper components through a
 * simulated host. Each test builds its objects with Scenes.Add or new GameObject, advances time
 * with Host.Frame or Frames, and asserts on component state, Time.timeScale and the active scene's
 * build index. The tutorial tests must call Tutorial first, because it fills the player, images,
 * ground and loader fields they read. Trigger, Tap and Is are shared helpers that feed input to
 * the player and read animator states.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoryTests : GameTest
{
    /// <summary>
    /// Set by Tutorial and read only by the two tutorial tests.
    /// </summary>
    PlayerTutorialScript player;
    Animator[] images;
    BoxCollider2D ground;
    LevelLoader loader;

    /// <summary>
    /// Loads build index 3, then builds the tutorial by hand: ground, player, the four hint
    /// animators and a following camera. It runs one frame at the end so the new components start
    /// before a test acts.
    /// </summary>
    void Tutorial()
    {
        Scenes.StartUp();
        Host.Frame(0.02f);
        Host.Reset(saveFolder);
        SceneManager.LoadScene(3);
        Scenes.Add<GameSettings>("GameSettings");
        ground = Scenes.Add<BoxCollider2D>("Ground");
        ground.tag = "Ground";
        ground.gameObject.layer = Scenes.GroundLayer;
        // With a height of 1 and a centre at y = -0.5, the ground's top lies at y = 0. The
        // player's 1-unit collider, centred at 0.5, rests exactly on it.
        ground.size = new Vector2(40, 1);
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.gameObject.AddComponent<MoveGroundTutorial>();

        GameObject body = new GameObject("Player") { tag = "Player" };
        body.transform.position = new Vector3(0, 0.5f, 0);
        player = body.AddComponent<PlayerTutorialScript>();
        player.rb = body.AddComponent<Rigidbody2D>();
        player.rb.gravityScale = 3;
        player.col = body.AddComponent<BoxCollider2D>();
        player.col.size = new Vector2(0.5f, 1);
        player.anim = body.AddComponent<Animator>();
        player.jumpLimit = 2;
        player.jumpForce = 12;
        player.platformColliderHeight = 1;
        // A mask with only the ground layer's bit set, so ground checks ignore every other layer.
        player.groundLayer = 1 << Scenes.GroundLayer;
        player.levelLoader = loader = Scenes.Add<LevelLoader>("LevelLoader");
        player.FadeOut = Scenes.Add<Animator>("Fade");
        // Image1 to Image4 go to image1 to image4 in order, so images[i] is the hint that
        // Trigger("Trigger" + (i + 1)) shows.
        images = Enumerable.Range(1, 4).Select(i => Scenes.Add<Animator>("Image" + i)).ToArray();
        (player.image1, player.image2, player.image3, player.image4) = (images[0], images[1], images[2], images[3]);

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(2, 3, -10);
        CameraTutorial follow = camera.AddComponent<CameraTutorial>();
        follow.cam = camera.AddComponent<Camera>();
        follow.Player = body.transform;
        follow.minHeightOfCamera = -2;
        follow.groundLayer = 1 << Scenes.GroundLayer;
        follow.smoothSpeed = 5;
        follow.offset = new Vector3(-3, -2, -10);
        Host.Frame(0.02f);
    }

    /// <summary>
    /// Sends the collider straight to the player's OnTriggerEnter2D, bypassing physics, so the
    /// handler only has the tag to react to.
    /// </summary>
    void Trigger(string tag)
    {
        BoxCollider2D trigger = Scenes.Add<BoxCollider2D>(tag);
        trigger.tag = tag;
        player.gameObject.SendMessage("OnTriggerEnter2D", trigger);
    }

    /// <summary>
    /// Reads the state of layer 0 only.
    /// </summary>
    static bool Is(Animator animator, string state) => animator.GetCurrentAnimatorStateInfo(0).IsName(state);

    /// <summary>
    /// A press frame followed by a release frame, used as one screen tap.
    /// </summary>
    void Tap()
    {
        Host.Frame(0.02f, true);
        Host.Frame(0.02f);
    }

    /// <summary>
    /// Checks the asserted tutorial flow: jumps, a ledge hang with pull-up, then a pause at each
    /// hint that only a tap ends.
    /// </summary>
    [Fact]
    public void TutorialJumpsHangsAndPausesAtEachHintUntilATap()
    {
        Tutorial();
        float x = ground.transform.position.x;
        Tap();
        // The jump speed of 12 equals jumpForce, and the ground moving left shows the level is
        // scrolling.
        Assert.Equal(new Vector2(0, 12), player.rb.velocity);
        Assert.True(ground.transform.position.x < x);
        Tap();
        player.rb.velocity = Vector2.down;
        // The third tap comes after two jumps have reached jumpLimit 2, so jumpCount stays at 2
        // and the velocity set by hand is untouched.
        Tap();
        Assert.Equal(2, player.jumpCount);
        Assert.Equal(Vector2.down, player.rb.velocity);
        // Falling gives 3.6, which is 1.2 × the base gravityScale of 3; holding while rising,
        // below, gives 2.4, which is 0.8 × 3.
        Assert.Equal(3.6f, player.rb.gravityScale, 3);
        player.rb.velocity = Vector2.up;
        Host.Frame(0.02f, hold: true);
        Host.Frame(0.02f, hold: true);
        Assert.Equal(2.4f, player.rb.gravityScale, 3);
        Host.Frame(0.02f);

        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ground));
        Assert.Equal(0, player.jumpCount);
        // After the first collision resets jumpCount, the player is moved below the ground's top
        // at y = 0. The second collision then starts the hang: the ground stops and the player
        // snaps to (0.15, 0.05).
        player.transform.position = new Vector3(0, -0.6f, 0);
        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ground));
        x = ground.transform.position.x;
        Frames(3);
        Assert.Equal(x, ground.transform.position.x);
        Assert.Equal(new Vector3(0.15f, 0.05f, 0), player.transform.position);
        Assert.True(Is(player.anim, "Hanging"));
        // The pull-up restores gravityScale 3 and sets the scroll speed to 6.5.
        Tap();
        Assert.True(Is(player.anim, "PullUp"));
        Assert.Equal(3, player.rb.gravityScale);
        Assert.Equal(6.5f, GameSettings.groundVelocity);
        Assert.Equal(0, player.jumpCount);

        // Hints 1, 2 and 4 each freeze time and the ground until a tap, and the scene stays at
        // build index 3.
        foreach (int i in new[] { 0, 1, 3 })
        {
            Trigger("Trigger" + (i + 1));
            Assert.True(Is(images[i], "ImageIn"));
            x = ground.transform.position.x;
            Frames(3);
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(x, ground.transform.position.x);
            Tap();
            Assert.Equal(1, Time.timeScale);
            Assert.True(Is(images[i], "ImageOut"));
            Assert.Equal(0, player.jumpCount);
        }
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        // Hint 3 acts as the last hint: it records playedTheTutorial as soon as it shows, and the
        // tap after it loads build index 2 with time restored.
        Trigger("Trigger3");
        Assert.True(Is(images[2], "ImageIn"));
        Assert.True((bool)Saved("OptionsData")["playedTheTutorial"]);
        Frames(3);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Tap();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// While the player is 10 units down, the camera holds its height and loader.sceneIndex stays
    /// 0. A drop to 20.5 below that held height reloads index 3.
    /// </summary>
    [Fact]
    public void ATutorialFallBelowTheStillCameraReloadsTheTutorial()
    {
        Tutorial();
        Transform camera = Camera.main.transform;
        player.transform.position = new Vector3(0, -10, 0);
        Frames(2);
        float y = camera.position.y;
        Frames(3);
        Assert.Equal(y, camera.position.y);
        Assert.Equal(0, loader.sceneIndex);

        // The height y is taken after the camera has stopped, so the drop is measured from its
        // held position.
        player.transform.position = new Vector3(0, y - 20.5f, 0);
        Host.Frame(0.02f);
        Assert.Equal(3, loader.sceneIndex);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Builds a cutscene for the given scene index with a hidden skip button. One AudioSource plays
    /// the narration, and a second one (OwlNPage) plays the owl and page clips. One frame runs so
    /// the skip visibility is decided.
    /// </summary>
    CutscenesScript Cutscene(int index)
    {
        CutscenesScript cutscene = Scenes.Add<CutscenesScript>("Cutscene" + index);
        cutscene.currentSceneIndex = index;
        cutscene.skip = Scenes.Add<Button>("Skip", null, false);
        cutscene.audioSource = cutscene.gameObject.AddComponent<AudioSource>();
        cutscene.OwlNPage = cutscene.gameObject.AddComponent<AudioSource>();
        cutscene.owl = new AudioClip { name = "owl" };
        cutscene.pageTurn = new AudioClip { name = "page" };
        Host.Frame(0.02f);
        return cutscene;
    }

    /// <summary>
    /// Index 5 hides skip, then 6 hides it too, then 5 and 6 both show it. So each index is tracked
    /// separately, and only a second viewing offers the skip.
    /// </summary>
    [Fact]
    public void CutscenesOfferASkipFromTheSecondViewingAndLoadTheNextScene()
    {
        SceneManager.LoadScene(5);
        CutscenesScript first = Cutscene(5);
        Assert.False(first.skip.gameObject.activeSelf);
        first.PlayOwlSound();
        Assert.Same(first.owl, first.OwlNPage.clip);
        first.PlayPageTurnSound();
        Assert.Same(first.pageTurn, first.OwlNPage.clip);
        Assert.True(first.OwlNPage.isPlaying);
        // setAudioTime seeks the narration source, not the effects source.
        first.setAudioTime(12.5f);
        Assert.Equal(12.5f, first.audioSource.time);
        first.loadLevel(3);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

        Assert.False(Cutscene(6).skip.gameObject.activeSelf);
        Assert.True(Cutscene(5).skip.gameObject.activeSelf);
        Assert.True(Cutscene(6).skip.gameObject.activeSelf);
    }

    [Fact]
    public void CreditsButtonGoesBackToTheMenu()
    {
        SceneManager.LoadScene(4);
        // Button11 loads build index 1.
        Scenes.Add<ButtonCallsFromCredits>("Credits").Button11();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Four mixers cover each flag mix: i = 0 wind plus environment, i = 1 environment only, i = 2
    /// UI only, i = 3 none.
    /// </summary>
    [Fact]
    public void SoundHelpersPlayAndMixAsTheOptionsSay()
    {
        (OptionsData.musicSoundLevel, OptionsData.enviromentSoundLevel, OptionsData.UISoundLevel) = (0.2f, 0.4f, 0.6f);
        GameObject audio = new GameObject("Audio");
        AudioSource[] mixed = new AudioSource[4];
        for (int i = 0; i < 4; i++)
        {
            SoundMixerScript mixer = audio.AddComponent<SoundMixerScript>();
            mixer.audioToMix = mixed[i] = audio.AddComponent<AudioSource>();
            (mixer.windType, mixer.enviromentType, mixer.UIType) = (i == 0, i <= 1, i == 2);
        }
        ButtonSounds button = audio.AddComponent<ButtonSounds>();
        button.audioSource = audio.AddComponent<AudioSource>();
        FootStepsSound steps = audio.AddComponent<FootStepsSound>();
        steps.audioSource = audio.AddComponent<AudioSource>();
        steps.footSteps = new[] { new AudioClip(), new AudioClip() };
        steps.jumpSound = new AudioClip();
        PlaySoundRandomly random = audio.AddComponent<PlaySoundRandomly>();
        random.audioSource = audio.AddComponent<AudioSource>();
        random.audioClips = new[] { new AudioClip() };
        (random.minTimeBetween, random.maxTimeBetween) = (2, 3);
        Frames(2, 1);

        // The first source has both flags set yet gets the music level 0.2, so the wind flag wins.
        // The source with no flags keeps volume 1.
        Assert.Equal(new[] { 0.2f, 0.4f, 0.6f, 1 }, mixed.Select(a => a.volume));
        // With gaps between 2 and 3 set, the random player is idle after the first Frames(2, 1)
        // call and playing after the second.
        Assert.False(random.audioSource.isPlaying);
        Frames(2, 1);
        Assert.True(random.audioSource.isPlaying);
        Assert.Same(random.audioClips[0], random.audioSource.clip);
        button.ButtonSound();
        Assert.True(button.audioSource.isPlaying);
        steps.StepSound();
        Assert.Contains(steps.audioSource.clip, steps.footSteps);
        Assert.True(steps.audioSource.isPlaying);
        steps.JumpSound();
        Assert.Same(steps.jumpSound, steps.audioSource.clip);
    }

    [Fact]
    public void SceneHelpersSetUpAndRemoveTheirObjects()
    {
        // Starts at -1 so that reading 60 later proves SetTargetFrameRate changed it.
        Application.targetFrameRate = -1;
        BGStuff stuff = Scenes.Add<BGStuff>("BGStuff");
        stuff.stuffs = Enumerable.Range(0, 3).Select(i => Scenes.Add<SpriteRenderer>("Stuff" + i, stuff.transform, false).gameObject).ToArray();
        BGStuffCall call = Scenes.Add<BGStuffCall>("BGStuffCall");
        call.bGStuff = stuff;
        Animator palm = Scenes.Add<Animator>("Coqueiro");
        palm.gameObject.AddComponent<CoqueiroOffset>();
        SpriteRenderer sprite = Scenes.Add<SpriteRenderer>("Sprite");
        SetSortingLayer sorting = sprite.gameObject.AddComponent<SetSortingLayer>();
        (sorting.sortingLayer, sorting.orderInLayer) = ("Foreground", 4);
        sprite.gameObject.AddComponent<SetTargetFrameRate>();
        DeactivateSelf pooled = Scenes.Add<DeactivateSelf>("Pooled");
        DeactivateSelf spark = Scenes.Add<DeactivateSelf>("Spark");
        spark.gameObject.AddComponent<DestroyOnDisable>();
        Host.Frame(0.02f);

        // Ten calls check that exactly the child at activeStuff is active each time, including the
        // state before the first call.
        for (int i = 0; i < 10; i++)
        {
            Assert.Equal(new[] { stuff.stuffs[stuff.activeStuff] }, stuff.stuffs.Where(s => s.activeSelf));
            call.Call();
        }
        // CoqueiroOffset must move speed off exactly 1 while keeping it within 0.9 to 1.1.
        Assert.InRange(palm.speed, 0.9f, 1.1f);
        Assert.NotEqual(1, palm.speed);
        Assert.Equal(("Foreground", 4), (sprite.sortingLayerName, sprite.sortingOrder));
        Assert.Equal(60, Application.targetFrameRate);
        pooled.SelfDeactivate();
        spark.SelfDeactivate();
        Assert.False(pooled.gameObject.activeSelf);
        // Both objects are reactivated first because GameObject.Find skips inactive objects. After
        // that, a null for Spark means DestroyOnDisable destroyed it rather than just hiding it.
        pooled.gameObject.SetActive(true);
        spark.gameObject.SetActive(true);
        Assert.NotNull(GameObject.Find("Pooled"));
        Assert.Null(GameObject.Find("Spark"));
    }
}
