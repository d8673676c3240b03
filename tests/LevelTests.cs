/*
 * Drives a level scene with simulated frames and contacts and checks the rules of the run.
 * LevelTest builds the level through Scenes.Level with scene 2 active, runs one 0.02 s frame and
 * lands the player on the start ground. Its helpers feed the player the messages that collisions
 * and triggers would send, take power-ups from the generator's pools, collect every active coin by
 * tag, and kill the player by moving it below the camera. The tests cover jumping, hanging on
 * ledges, platform generation and pooling, the magnet, flight, the captured owl and crystals,
 * speed steps, the camera and ground colours. Frames are advanced only through Host.Frame, with
 * taps, holds and escape passed as flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// A level built by Scenes.Level(), run for its first frame with the player landed on the start
/// ground, as the engine would deliver that first contact.
/// </summary>
public abstract class LevelTest : GameTest
{
    /// <summary>
    /// Set by Start; p reads the player through it, so Start must run before p is used.
    /// </summary>
    protected Level l;

    protected PlayerScript p => l.player;

    /// <summary>
    /// The hook runs after the level is built but before its first frame, so settings such as
    /// spawCoinLevel or flyDistance are in place when that frame runs.
    /// </summary>
    protected void Start(Action<Level> beforeFirstFrame = null)
    {
        SceneManager.LoadScene(2);
        l = Scenes.Level();
        beforeFirstFrame?.Invoke(l);
        Host.Frame(0.02f);
        Land(l.startGround);
    }

    /// <summary>
    /// Sent with SendMessage to every MonoBehaviour on the player, wrapping the ground collider in
    /// a Collision2D as a real contact would arrive.
    /// </summary>
    protected void Land(Collider2D ground) => p.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ground));

    /// <summary>
    /// The other object needs a Collider2D; without one, null is what the player's trigger handler
    /// receives.
    /// </summary>
    protected void Touch(GameObject other) => p.gameObject.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    /// <summary>
    /// Judging by the tests, pool 0 gives the magnet, 1 the extra jump and 2 the flight power-up;
    /// the pooled object is activated before it is returned.
    /// </summary>
    protected GameObject PowerUp(int pool)
    {
        GameObject powerUp = l.generator.powerUpPools[pool].GetPooledObject();
        powerUp.SetActive(true);
        return powerUp;
    }

    protected List<Vector3> CollectCoins()
    {
        List<Vector3> collected = new List<Vector3>();
        // Each coin's position is recorded before it is touched. The loop ends only when no active
        // object tagged Coin remains, so it relies on a touched coin leaving the active scene.
        for (GameObject coin; (coin = GameObject.FindGameObjectWithTag("Coin")) != null; Touch(coin)) collected.Add(coin.transform.position);
        return collected;
    }

    protected void Die()
    {
        // 30 units below the camera, then one frame for the game to notice the fall.
        p.transform.position = new Vector3(0, l.camera.transform.position.y - 30, 0);
        Host.Frame(0.02f);
    }

    /// <summary>
    /// Inclusive range, so expected ± tolerance still passes.
    /// </summary>
    protected static void Near(float expected, float actual, float tolerance = 0.001f) => Assert.InRange(actual, expected - tolerance, expected + tolerance);
}

public class LevelTests : LevelTest
{
    [Fact]
    public void TapsJumpUpToTheLimitHoldingLightensGravityAndLandingResets()
    {
        Start();
        // A tap jumps, and a held frame follows to check gravity while rising.
        Host.Frame(0.02f, tap: true);
        Host.Frame(0.02f, hold: true);
        Assert.Equal(1, p.jumpCount);
        // The jump sets an upward speed of exactly 12.
        Assert.Equal(12, p.rb.velocity.y);
        Near(2.4f, p.rb.gravityScale); // 3 × 0.8 while held
        // Two more taps give only one more jump: 2 is the limit without the power-up.
        Host.Frame(0.02f, tap: true);
        Host.Frame(0.02f, tap: true);
        Host.Frame(0.02f);
        Assert.Equal(2, p.jumpCount);
        // A downward speed makes the player fall, so holding no longer lightens gravity.
        p.rb.velocity = new Vector2(0, -1);
        Host.Frame(0.02f, hold: true);
        Host.Frame(0.02f, hold: true);
        Near(3.6f, p.rb.gravityScale); // 3 × 1.2: falling wins over holding

        // The extra-jump power-up shows its icon and allows a third jump, and using that jump
        // clears the icon; it also counts in both the run's and the saved statistics.
        Touch(PowerUp(1));
        Assert.True(l.doubleJumpIcon.activeSelf);
        Host.Frame(0.02f, tap: true);
        Host.Frame(0.02f, tap: true);
        Host.Frame(0.02f);
        Assert.Equal(3, p.jumpCount);
        Assert.False(l.doubleJumpIcon.activeSelf);
        Assert.Equal(1, p.powerUpsCollected);
        Assert.Equal(1, StatsData.TotalPowerUpsColected);
        // Landing on the ground resets the jump count to 0.
        Land(l.startGround);
        Assert.Equal(0, p.jumpCount);
    }

    [Fact]
    public void HittingAPlatformSideHangsAndStopsTheWorldUntilATapPullsUp()
    {
        Start();
        Host.Frame(0.02f, tap: true);
        Host.Frame(0.02f);
        BoxCollider2D ledge = l.startGround;
        // A ledge at 2.5 is hit from below, so this contact is no landing and the jump count stays
        // 1.
        ledge.transform.position = new Vector3(0, 2.5f, 0);
        Land(ledge);
        Assert.Equal(1, p.jumpCount);

        // top 1.5 and bottom 0.5 against the player's 0 to 1: a side hit
        ledge.transform.position = new Vector3(0, 1, 0);
        Land(ledge);
        // The hanging position the player is snapped to; the jump count resets and the world
        // stops.
        Near(0.15f, p.transform.position.x);
        Near(1.55f, p.transform.position.y);
        Assert.Equal(0, p.jumpCount);
        Assert.Equal(0, GameSettings.groundVelocity);
        // While hanging, no metres are counted, and over 10 frames the captured owl moves 0.5
        // closer.
        float owl = l.ayaCaptured.transform.position.x, meters = p.metersRunned;
        Frames(10);
        Assert.Equal(meters, p.metersRunned);
        Near(owl + 0.5f, l.ayaCaptured.transform.position.x);
        Assert.Equal(0, p.rb.gravityScale);
        // A tap pulls the player up: PullUp plays and speed and gravity come back.
        Host.Frame(0.02f, tap: true);
        Host.Frame(0.02f);
        Assert.True(p.anim.GetCurrentAnimatorStateInfo(0).IsName("PullUp"));
        Assert.Equal(6.5f, GameSettings.groundVelocity);
        Assert.Equal(3, p.rb.gravityScale);
        Assert.Equal(0, p.jumpCount);

        // A second side hit from y 0.5 gives a hang at x 0.25.
        p.transform.position = new Vector3(0, 0.5f, 0);
        Land(ledge);
        Near(0.25f, p.transform.position.x);
        // FallHanging disables the ledge's collider without stopping the world; a tap then counts
        // as jump 2 with no upward speed, and SetColBack re-enables the collider.
        p.FallHanging();
        Assert.False(ledge.enabled);
        Assert.Equal(6.5f, GameSettings.groundVelocity);
        Host.Frame(0.02f, tap: true);
        Host.Frame(0.02f);
        Assert.Equal(2, p.jumpCount);
        Assert.Equal(0, p.rb.velocity.y);
        p.SetColBack();
        Assert.True(ledge.enabled);
    }

    [Fact]
    public void PlatformsComeFromThePoolsWithTheirCoinsAndPowerUpsWithinTheLimits()
    {
        Start(level =>
        {
            // Three coins per platform, a certain power-up, and a height change limited to rises.
            level.upgradesData.spawCoinLevel = 3;
            level.generator.PowerUpSpawnProbability = 100;
            level.generator.maxHeightVaryDownwards = -1;
        });
        Vector3 first = GameObject.Find("Platform(Clone)").transform.position;
        // Exactly one of the three power-up tags must be active; Single throws if none is, or more
        // than one.
        GameObject powerUp = new[] { "MagnetPowerUp", "ExtraJumpPowerUp", "AdvancePowerUp" }.Select(GameObject.FindGameObjectWithTag).Single(g => g != null);
        float side = powerUp.transform.position.x - first.x;
        // The power-up sits at a whole-unit x offset of −1, 0 or 1 from the platform, 1.75 above
        // it.
        Assert.InRange(side, -1.001f, 1.001f);
        Near(Mathf.Round(side), side);
        Near(first.y + 1.75f, powerUp.transform.position.y);
        List<Vector3> coins = CollectCoins();
        Assert.Equal(3, coins.Count);
        // Coins are laid out at the platform's x, then x + 1 and x + 2, all 1.25 above it.
        for (int i = 0; i < 3; i++)
        {
            Near(first.x + i, coins[i].x);
            Near(first.y + 1.25f, coins[i].y);
        }
        Assert.Equal("3", l.coinText.text);
        Assert.Equal(3, CurrencyData.Coins);
        Assert.Equal(3, (int)Saved("CurrencyData")["Coins"]);
        Assert.Equal(3, StatsData.BestCoinsColected);

        Transform previous = GameObject.Find("Platform(Clone)").transform;
        // Runs up to 200 frames, until the next platform's coins appear.
        for (int i = 0; i < 200 && coins.Count == 3; i++)
        {
            Host.Frame(0.02f);
            coins.AddRange(CollectCoins());
        }
        Assert.Equal(6, coins.Count);
        // platforms are 6 wide; the gap may gain the one frame of scrolling (0.13) before the spawn
        Assert.InRange(coins[3].x - 3 - (previous.position.x + 3), 1, 3.14f);
        // The next platform is 1 to 1.5 higher, matching the upward-only height change.
        Assert.InRange(coins[3].y - 1.25f - previous.position.y, 0.999f, 1.501f);

        ObjectPooler pool = l.generator.platformPools[0];
        List<GameObject> taken = new List<GameObject>();
        // Five requests must give five distinct inactive objects, each then activated.
        for (int i = 0; i < 5; i++)
        {
            GameObject platform = pool.GetPooledObject();
            Assert.False(platform.activeSelf);
            Assert.DoesNotContain(platform, taken);
            platform.SetActive(true);
            taken.Add(platform);
        }
        // A deactivated object is handed out again rather than a new one.
        taken[1].SetActive(false);
        Assert.Same(taken[1], pool.GetPooledObject());
    }

    [Fact]
    public void MagnetPullsCoinsToThePlayerUntilItsDurationEnds()
    {
        Start();
        // One second of magnet with radius 4, so the timings below are in 0.02 s frames: 50 make a
        // second.
        l.upgradesData.magnetDuration = 1;
        l.upgradesData.magnetRadius = 4;
        l.upgradesData.magnetRadiusLevel = 2;
        GameObject coin = GameObject.FindGameObjectWithTag("Coin");
        CoinMagnetParent pull = coin.transform.parent.GetComponent<CoinMagnetParent>();
        // A coin touched by the player's own collider must not start its pull.
        coin.SendMessage("OnTriggerEnter2D", p.col);
        Touch(PowerUp(0));
        Assert.False(pull.magnetOn);
        Assert.True(l.magnet.gameObject.activeSelf && p.magnetEffect.activeSelf);
        Near(1, p.magnetEffect.transform.localScale.x);
        Assert.Equal(4, l.magnet.col.radius);
        Assert.Same(p.powerUpAudioClip, p.DeathNPUP.clip);

        // 40 frames (0.8 s) stay within the magnet's 1 s, so the coin's contact with the magnet
        // collider starts its pull.
        Frames(40);
        coin.SendMessage("OnTriggerEnter2D", l.magnet.col);
        // A second magnet keeps it on: 40 more frames is 1.6 s in all, yet the magnet is still
        // active and the coin has reached the player.
        Touch(PowerUp(0));
        Frames(40);
        Assert.True(l.magnet.gameObject.activeSelf);
        Assert.Equal(p.transform.position, coin.transform.position);
        // Touching the coin ends its pull.
        Touch(coin);
        Assert.False(pull.magnetOn);
        // 15 more frames, 1.1 s after the second pickup, and the magnet and its effect are off.
        Frames(15);
        Assert.False(l.magnet.gameObject.activeSelf || p.magnetEffect.activeSelf);
    }

    [Fact]
    public void FlightRunsAt40ForTheFlyDistanceThenTheStoredSpeedReturns()
    {
        // A 30 m flight, so that about 71 frames stay under it and 10 more pass it.
        Start(level => level.upgradesData.flyDistance = 30);
        Host.Frame(0.02f, tap: true);
        Host.Frame(0.02f);
        // Taking the flight power-up in mid-air shows the wing and resets the jump count.
        Touch(PowerUp(2));
        Assert.True(p.wing.activeSelf);
        Assert.Equal(0, p.jumpCount);
        // the first step counts 6.5 / 2 × 0.02 m, then 0.4 m a frame: 28.07 m after 71 frames
        Frames(70);
        // Still under 30 m: speed 40, no gravity, and the tap gives no jump.
        Host.Frame(0.02f, tap: true);
        Assert.Equal(40, GameSettings.groundVelocity);
        Assert.Equal(0, p.rb.gravityScale);
        Assert.Equal(0, p.jumpCount);
        // Landing during the flight does not change the speed.
        l.startGround.transform.position = new Vector3(0, 1, 0);
        Land(l.startGround);
        Assert.Equal(40, GameSettings.groundVelocity);

        // 10 frames at 0.4 m take the flight past 30 m, and the speed stored here comes back with
        // gravity 3 and the Falling animation.
        GameSettings.storedGroundVelocity = 8;
        Frames(10);
        Assert.Equal(8, GameSettings.groundVelocity);
        Assert.False(p.wing.activeSelf);
        Assert.True(p.anim.GetCurrentAnimatorStateInfo(0).IsName("Falling"));
        Assert.Equal(3, p.rb.gravityScale);
    }

    [Fact]
    public void ReachingTheCapturedOwlRescuesItAndPlaysTheSecondCutscene()
    {
        Start();
        // Touching the captured owl loads scene 6 and sets and saves the rescue and mission flags;
        // panel 19 stays unshown.
        Touch(l.ayaCaptured.gameObject);
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        Assert.True(OptionsData.isAyaRescued && MissionsData.hasCompletedMission11 && !OptionsData.hasShownPanel19);
        Assert.True(Saved("OptionsData")["isAyaRescued"] && Saved("MissionsData")["hasCompletedMission11"]);
        Assert.True(p.FadeOut.GetCurrentAnimatorStateInfo(0).IsName("FadeOut"));
    }

    [Fact]
    public void AfterTheRescueTheOwlIsGoneAndPast600MetresADeadOwlBringsOneCrystal()
    {
        OptionsData.isAyaRescued = true;
        // With the owl already rescued and the run past 600 m, the first platform gets a dead owl
        // and a crystal, and no captured owl is present.
        Start(level => level.player.metersRunned = 601);
        Assert.Null(GameObject.FindGameObjectWithTag("AyaCaptured"));
        Vector3 platform = GameObject.Find("Platform(Clone)").transform.position;
        GameObject crystal = GameObject.FindGameObjectWithTag("Crystal");
        // The crystal sits at the platform's x, 0.1 above it, in the same place as the dead owl.
        Near(platform.x, crystal.transform.position.x);
        Near(platform.y + 0.1f, crystal.transform.position.y);
        Assert.Equal(crystal.transform.position, GameObject.Find("DeadOwl(Clone)").transform.position);
        Assert.Contains(crystal.GetComponent<SpriteRenderer>().color, l.generator.colorsOfCrystal);
        // The crystal is counted and saved, and its text is shown.
        Touch(crystal);
        Assert.Equal(1, CurrencyData.Crystals);
        Assert.Equal(1, (int)Saved("CurrencyData")["Crystals"]);
        Assert.True(l.crystalText.activeSelf);
        // 200 frames, 4 s, and the crystal is gone.
        Frames(200);
        Assert.Null(GameObject.FindGameObjectWithTag("Crystal"));
    }

    [Fact]
    public void GroundScrollsAndSpeedsUpEvery100MetresBelowTheCap()
    {
        Start();
        float x = l.startGround.transform.position.x;
        Frames(10);
        // 10 frames × 0.02 s × 6.5 = 1.3 units of scrolling.
        Near(x - 1.3f, l.startGround.transform.position.x);
        // Frames of 1 s: the start ground is still active after 2 s and is deactivated during the
        // third.
        Frames(2, 1);
        Assert.True(l.startGround.gameObject.activeSelf);
        Frames(1, 1);
        Assert.False(l.startGround.gameObject.activeSelf);
        // Metres grow at half the ground speed: 30 s at 6.5 add 97.5 to the first frames' 0.65, so
        // "98 m" shows and the next second passes 100 m.
        Frames(27, 1);
        Assert.Equal(6.5f, GameSettings.groundVelocity);
        Assert.Equal("98 m", l.metersText.text);
        Frames(1, 1);
        // Past 100 m the speed and stored speed step to 8, platform gaps widen to 2.5–4.5, the
        // speed-up sound plays and the animation runs faster.
        Assert.Equal(8, GameSettings.groundVelocity);
        Assert.Equal(8, GameSettings.storedGroundVelocity);
        Assert.Equal(2.5f, l.generator.distanceBetweenMin);
        Assert.Equal(4.5f, l.generator.distanceBetweenMax);
        Assert.True(l.speedUp.isPlaying);
        Near(1.12f, p.anim.speed);
        // 60 more seconds take the run past 300 m, yet the speed stays 9.5, which is the cap.
        Frames(60, 1);
        Assert.Equal(9.5f, GameSettings.groundVelocity);
        Assert.Equal(4, l.generator.distanceBetweenMin);
        // The best distance and the session time follow the run as it goes.
        Assert.Equal(p.metersRunned, StatsData.BestDistance);
        Assert.Equal(p.sessionTime, l.statsData.SessionTime);
    }

    [Fact]
    public void CapturedOwlClosesInAsTheRunNears600Metres()
    {
        Start();
        // At 300 m the owl should be near −11.26 after one frame.
        p.metersRunned = 300;
        Host.Frame(0.02f);
        Near(-11.26f, l.ayaCaptured.transform.position.x, 0.01f);
    }

    [Fact]
    public void CameraFollowsZoomsOutOver1000MetresAndStopsBelowTheFloor()
    {
        Start();
        Transform cam = l.camera.transform;
        Camera view = l.camera.cam;
        // the floor is the start ground's top (0) plus minHeightOfCamera (-2)
        p.transform.position = new Vector3(0, -3, 0);
        // The player is below the floor of −2, so the camera stops and keeps the same position
        // over later frames.
        Host.Frame(0.02f);
        Vector3 stopped = cam.position;
        Frames(3);
        Assert.Equal(stopped, cam.position);

        // high above any floor the platforms can give, so the camera keeps following
        p.transform.position = new Vector3(0, 10, 0);
        p.metersRunned = 500;
        // 80 frames let the camera settle. Size grows 0.003 per metre, x leads by the view's
        // half-width less 1 + 0.002 m, and y is the player's less 1 + 0.001 m plus the size. At
        // 500 m the size is 5.5.
        Frames(80);
        float m = p.metersRunned;
        Near(4 + 0.003f * m, view.orthographicSize, 0.01f);
        Near(-1 - 0.002f * m + view.orthographicSize * view.aspect, cam.position.x, 0.02f);
        Near(10 - 1 - 0.001f * m + view.orthographicSize, cam.position.y, 0.02f);
        // Past 1000 m the size holds at 7, which is 4 + 0.003 × 1000.
        p.metersRunned = 1001;
        Host.Frame(0.02f);
        p.metersRunned = 2000;
        Host.Frame(0.02f);
        Near(7, view.orthographicSize, 0.01f);

        // The background follows the camera and is scaled to the full width and height of the
        // view.
        Transform background = GameObject.Find("Background").transform;
        Assert.Equal(cam.position, background.position);
        Near(2 * view.orthographicSize * view.aspect, background.localScale.x);
        Near(2 * view.orthographicSize, background.localScale.y);
    }

    [Fact]
    public void GroundPiecesShareOneColourLerpAndNewPiecesTakeItsStart()
    {
        Color red = new Color(1, 0, 0, 1), blue = new Color(0, 0, 1, 1);
        // Ground pieces share static colour state, so setting it once drives every piece.
        SpriteRenderer piece = Scenes.Add<SpriteRenderer>("Ground");
        piece.gameObject.AddComponent<GroundLerpColor>();
        GroundLerpColor.color1 = red;
        GroundLerpColor.color2 = blue;
        GroundLerpColor.startLerp = true;
        // Halfway between red and blue gives (0.5, 0, 0.5, 1).
        GroundLerpColor.interpolate = 0.5f;
        Host.Frame(0.02f);
        Assert.Equal(new Color(0.5f, 0, 0.5f, 1), piece.color);
        // At 1 the piece is blue, the lerp stops, the two colours swap for the next cycle and the
        // interpolation resets to 0.
        GroundLerpColor.interpolate = 1;
        Host.Frame(0.02f);
        Assert.Equal(blue, piece.color);
        Assert.False(GroundLerpColor.startLerp);
        Assert.Equal(new[] { blue, red }, new[] { GroundLerpColor.color1, GroundLerpColor.color2 });
        Assert.Equal(0, GroundLerpColor.interpolate);

        // With enableCheck on, a piece that becomes active takes color1 at once, which is blue
        // after the swap.
        GroundLerpColor.enableCheck = true;
        SpriteRenderer next = Scenes.Add<SpriteRenderer>("Ground", active: false);
        next.gameObject.AddComponent<GroundLerpColor>();
        next.gameObject.SetActive(true);
        Assert.Equal(blue, next.color);
    }
}
