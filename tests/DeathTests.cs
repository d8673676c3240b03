/*
 * Exercises a level run's death and what follows it. LevelTest.Start builds the level and lands
 * the player, and Die drops the player 30 below the camera for one frame. The tests then read the
 * death panel, the pause state, the coin award and the revive costs. They set static counters such
 * as CurrencyData.Coins and ButtonCallsFromLevel.reviveCount directly, which works because
 * GameTest puts every static back to its initial value before each test. Buttons are pressed by
 * calling ButtonCallsFromLevel methods on l.buttons, and each button's effect is known only from
 * what the asserts check.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class DeathTests : LevelTest
{
    [Fact]
    public void FallingFarBelowTheCameraEndsTheRunWithItsStats()
    {
        Start();
        // Set after the first frame so the panel shows "x1.5", and the total is 7 × 1.5 = 10.5
        // rounded up to 11.
        l.upgradesData.coinMultiplier = 1.5f;
        p.metersRunned = 123.4f;
        p.playerCoins = 7;
        p.powerUpsCollected = 2;
        // 3725.4 s is 1 h 2 min 5.4 s, which must show as "01:02:05", and 123.4 m must show as
        // "123 m".
        p.sessionTime = 3725.4f;
        Die();
        DeathPanel panel = l.deathPanel;
        Assert.True(panel.gameObject.activeSelf && p.isDead);
        // Order: metres, power-ups, time, coins, multiplier, total, revive price; 5 is the price
        // of the first revive.
        Assert.Equal(new[] { "123 m", "2", "01:02:05", "7", "x1.5", "11", "5" }, new[] { panel.meters.text, panel.pUps.text, panel.sessionTime.text, panel.coins.text, panel.multiplier.text, panel.total.text, panel.priceToReviveText.text });
        Assert.True(panel.adsToRevive.gameObject.activeSelf);
        Assert.True(l.deathSong.isPlaying && p.DeathNPUP.isPlaying);
        Assert.Same(p.deathAudioClip, p.DeathNPUP.clip);
        Assert.False(l.pauseButton.gameObject.activeSelf);
        // Both the ground and the time scale are stopped, so sessionTime must not advance over the
        // next five frames.
        Assert.Equal(0, GameSettings.groundVelocity);
        Assert.Equal(0, Time.timeScale);
        float time = p.sessionTime;
        Frames(5);
        Assert.Equal(time, p.sessionTime);
    }

    [Fact]
    public void PauseResumeAndEscapeStopAndRestartTheWorld()
    {
        Start();
        // Button8 is expected to open the pause panel, hide the pause button, freeze time and play
        // the click sound.
        l.buttons.Button8();
        Assert.True(l.pausePanel.activeSelf);
        Assert.False(l.pauseButton.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(l.buttonSounds.audioSource.isPlaying);
        // While paused, the ground must not scroll and no metres may be counted.
        float x = l.startGround.transform.position.x, meters = p.metersRunned;
        Frames(5);
        Assert.Equal(x, l.startGround.transform.position.x);
        Assert.Equal(meters, p.metersRunned);
        // Button9 is expected to undo the pause: panel hidden, pause button back, time scale 1.
        l.buttons.Button9();
        Assert.False(l.pausePanel.activeSelf);
        Assert.True(l.pauseButton.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Escape toggles the pause: the first press pauses and the second resumes.
        Host.Frame(0.02f, escape: true);
        Assert.True(l.pausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Host.Frame(0.02f, escape: true);
        Assert.False(l.pausePanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Once the player is dead, escape must not open the pause panel.
        Die();
        Host.Frame(0.02f, escape: true);
        Assert.False(l.pausePanel.activeSelf);
        // After Button12 starts a restart, escape must still leave the pause panel closed.
        l.buttons.Button12();
        // the restart object's animator starts in its default state
        l.restart.GetComponent<Animator>().Play("RestartAnimation");
        Host.Frame(0.02f, escape: true);
        Assert.False(l.pausePanel.activeSelf);
    }

    [Fact]
    public void MainMenuAndRestartApplyTheSessionCoinsWithTheMultiplierOnce()
    {
        // The starting balances let the test check that the run's coins are added exactly once.
        CurrencyData.Coins = 100;
        CurrencyData.TotalCoinsColected = 200;
        // spawCoinLevel must be set before the first frame so that the first platform already
        // carries the three coins counted below.
        Start(level => level.upgradesData.spawCoinLevel = 3);
        l.upgradesData.coinMultiplier = 1.5f;
        Assert.Equal(3, CollectCoins().Count);
        // A nonzero count shows that leaving through the main menu resets it.
        ButtonCallsFromLevel.reviveCount = 2;
        Die();
        // Button10 is the main-menu exit: it hides the panel, disables the player, restores time
        // and starts the FadeOut animation.
        l.buttons.Button10();
        Assert.False(l.deathPanel.gameObject.activeSelf || p.enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.True(p.FadeOut.GetCurrentAnimatorStateInfo(0).IsName("FadeOut"));
        Assert.Equal(0, ButtonCallsFromLevel.reviveCount);
        // 100 + ceil(3 × 1.5)
        Assert.Equal(105, CurrencyData.Coins);
        // 200 + 5, the same ceil(3 × 1.5) the balance gained.
        Assert.Equal(205, CurrencyData.TotalCoinsColected);
        // The balance must also be written to CurrencyData.json in the test's own save folder.
        Assert.Equal(105, (int)Saved("CurrencyData")["Coins"]);
        // The fade object's LoadLevel message is expected to switch to build index 1.
        p.FadeOut.gameObject.SendMessage("LoadLevel");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        SceneManager.LoadScene(2); // back in the level for the restart

        // The restart path must reset reviveCount too, but since the coins were already applied,
        // the balances stay at 105 and 205.
        ButtonCallsFromLevel.reviveCount = 2;
        l.buttons.Button12();
        Assert.True(l.restart.gameObject.activeSelf);
        Assert.Equal(0, GameSettings.groundVelocity);
        Assert.Equal(0, ButtonCallsFromLevel.reviveCount);
        Assert.Equal(105, CurrencyData.Coins);
        Assert.Equal(205, CurrencyData.TotalCoinsColected);
        // RestartLevel reloads the level's own build index, 2.
        l.restart.RestartLevel();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void RevivesCostFiveTenFifteenThenTwentyFiveWithoutTheAdAndNeedTheDiamonds()
    {
        Start();
        // 30 diamonds pay exactly for the revives at 5, 10 and 15, leaving 0.
        CurrencyData.Diamonds = 30;
        foreach (int price in new[] { 5, 10, 15 })
        {
            // A nonzero jump count shows that the revive resets it.
            p.jumpCount = 2;
            Die();
            Assert.Equal(price.ToString(), l.deathPanel.priceToReviveText.text);
            Assert.True(l.deathPanel.adsToRevive.gameObject.activeSelf);
            // Button33 pays in diamonds: the panel closes, the player is disabled and the restart
            // object plays ReviveAnimation.
            l.buttons.Button33();
            Assert.False(l.deathPanel.gameObject.activeSelf || p.enabled);
            Assert.True(l.restart.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ReviveAnimation"));
            // Until ReviveLevel runs, a further frame must leave the ground stopped.
            Host.Frame(0.02f);
            Assert.Equal(0, GameSettings.groundVelocity);
            l.restart.ReviveLevel();
            // The revived player is placed at x 0, 10 units above the camera, with speed 6.5,
            // gravity scale 3 and time scale 1 restored.
            Assert.Equal(new Vector3(0, l.camera.transform.position.y + 10, 0), p.transform.position);
            Assert.True(p.enabled && !p.isDead && !l.deathSong.isPlaying);
            Assert.Equal(0, p.jumpCount);
            Assert.Equal(6.5f, GameSettings.groundVelocity);
            Assert.Equal(3, p.rb.gravityScale);
            Assert.Equal(1, Time.timeScale);
            Assert.True(l.pauseButton.gameObject.activeSelf);
            Assert.False(l.restart.gameObject.activeSelf);
        }
        Assert.Equal(0, CurrencyData.Diamonds);
        Assert.Equal(0, (int)Saved("CurrencyData")["Diamonds"]);

        // A fourth death costs 25, and the ad option is no longer offered.
        Die();
        Assert.Equal("25", l.deathPanel.priceToReviveText.text);
        Assert.False(l.deathPanel.adsToRevive.gameObject.activeSelf);
        l.buttons.Button33();
        // With too few diamonds, the warning shows, the death panel stays and nothing is charged.
        Assert.True(l.notEnoughDiamonds.activeSelf && l.deathPanel.gameObject.activeSelf);
        Assert.Equal(0, CurrencyData.Diamonds);
    }

    [Fact]
    public void AWatchedAdRevivesForFreeAndAFailedOneDoesNot()
    {
        Start();
        Die();
        // Without a finished ad, Button47 only plays the click and leaves the panel and the revive
        // count as they were.
        l.buttons.Button47();
        Assert.True(l.deathPanel.gameObject.activeSelf);
        Assert.Equal(0, ButtonCallsFromLevel.reviveCount);
        Assert.True(l.buttonSounds.audioSource.isPlaying);

        // After FinishNextAd the same button revives for free: the panel closes, the count becomes
        // 1 and no diamonds are spent.
        Advertisement.FinishNextAd();
        l.buttons.Button47();
        Assert.False(l.deathPanel.gameObject.activeSelf);
        Assert.Equal(1, ButtonCallsFromLevel.reviveCount);
        Assert.Equal(0, CurrencyData.Diamonds);
        // Before ReviveLevel, a tap must not jump, gravity stays 0 and the ground stays stopped.
        Host.Frame(0.02f, tap: true);
        Host.Frame(0.02f);
        Assert.Equal(0, p.jumpCount);
        Assert.Equal(0, p.rb.gravityScale);
        Assert.Equal(0, GameSettings.groundVelocity);
        l.restart.ReviveLevel();
        Assert.Equal(6.5f, GameSettings.groundVelocity);
        // The free revive still counts, so the next price is the second step, 10.
        Die();
        Assert.Equal("10", l.deathPanel.priceToReviveText.text);
    }
}
