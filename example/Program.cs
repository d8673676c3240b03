using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the engine's part. It loads the start-up scene and runs its first frame, then
/// loads the level, runs it with a tap now and then, and lets the player fall below the camera.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string path = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save");

        Host.Reset(path);
        Scenes.StartUp();
        Host.Frame(0.02f);
        Console.WriteLine("Save folder: " + path);
        Console.WriteLine("Start-up loaded scene " + SceneManager.GetActiveScene().buildIndex);

        Host.Reset(path);
        SceneManager.LoadScene(2);
        Level level = Scenes.Level();
        for (int frame = 0; frame < 500; frame++)
        {
            Host.Frame(0.02f, frame % 100 == 50);
        }
        Transform player = level.player.transform;
        player.position = new Vector3(player.position.x, Camera.main.transform.position.y - 30, 0);
        for (int frame = 0; frame < 5; frame++)
        {
            Host.Frame(0.02f);
        }

        DeathPanel panel = level.deathPanel;
        Console.WriteLine("Meters: " + level.metersText.text + ", coins: " + level.player.playerCoins);
        Console.WriteLine("Death panel shown: " + panel.gameObject.activeInHierarchy);
        Console.WriteLine("  distance " + panel.meters.text + ", power-ups " + panel.pUps.text + ", time " + panel.sessionTime.text);
        Console.WriteLine("  coins " + panel.coins.text + " " + panel.multiplier.text + " = " + panel.total.text + ", revive for " + panel.priceToReviveText.text + " diamonds");
    }
}
