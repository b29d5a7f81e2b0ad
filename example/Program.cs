/*
 * Runs the game without a player, through Host. It registers the scenes built in code, loads the
 * loading scene and steps frames until the gameplay scene appears. It then prints the menu's
 * quests and shop, starts a dive, feeds a mouse drag, waits for the crash, reads the crash screen
 * and saved prefs, and restarts. The argument "Trade" runs only the trade scene instead. Each wait
 * goes through RunUntil, capped at MaxFrames; a failed wait prints its reason and exits with 1,
 * and success exits with 0.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: loads the scenes, runs the frame loop and gives a player's input.
/// </summary>
public static class Program
{
    /// <summary>
    /// 50 * 600 = 30000 frames is the most any single RunUntil wait may step before giving up.
    /// </summary>
    const int MaxFrames = 50 * 600;

    public static int Main(string[] args)
    {
        // Must run before any LoadScene, because it maps the scene names to the methods that build
        // them.
        Scenes.Register();
        if (args.Length > 0 && args[0] == "Trade")
        {
            return RunTrade();
        }
        Host.LoadScene("Loading");
        Host.Frame();
        Console.WriteLine("Loading screen: " + UnityEngine.Object.FindObjectOfType<LoadScreenHandler>().loadScreenAnim.state
            + ", " + GameObject.Find("Version").GetComponent<TMP_Text>().text);
        // Only SampleScene contains a PlayerLook, so finding one means the loading scene has
        // handed over.
        if (!RunUntil(() => UnityEngine.Object.FindObjectOfType<PlayerLook>() != null))
        {
            return Fail("SampleScene was not loaded");
        }
        Host.Frame();
        PlayerLook player = UnityEngine.Object.FindObjectOfType<PlayerLook>();
        Console.WriteLine("SampleScene loaded");
        foreach (Quest quest in UnityEngine.Object.FindObjectsOfType<Quest>())
        {
            Console.WriteLine("Quest: " + quest.descriptionText.text + " " + quest.progressText.text + "/" + quest.progressMaxText.text + ", reward " + quest.rewardText.text);
        }
        foreach (ShopItem item in UnityEngine.Object.FindObjectsOfType<ShopItem>())
        {
            // An empty price label is reported as an offer paid for by watching an ad.
            Console.WriteLine("Shop: " + item.Name.text + " " + item.amount.text + " for " + (item.price.text == "" ? "an ad" : item.price.text));
        }
        Console.WriteLine("Event currency: " + player.eventPointName);

        // The start button's onClick.
        player.gs.setState(State.Running);
        Console.WriteLine("Start tapped");
        // Holding the button while x goes 100, 104, 108, 108, 104, 100 with y fixed at 100 is a
        // drag to the right and back, one frame per position.
        float[] drag = { 100, 104, 108, 108, 104, 100 };
        foreach (float x in drag)
        {
            Input.SetMouseButton(0, true);
            Input.mousePosition = new Vector3(x, 100, 0);
            Host.Frame();
        }
        // Releasing the button and stepping a frame ends the drag before the wait for the dive to
        // finish.
        Input.SetMouseButton(0, false);
        Host.Frame();
        Console.WriteLine("Dragged to steer, then diving");
        if (!RunUntil(() => player.gs.State == State.Dead))
        {
            return Fail("The dive did not end");
        }
        Console.WriteLine("Crashed at depth " + player.depth.text + " with " + player.resourcesInThisDive + " crystals");
        // The button counts as shown once its x scale reaches 1.
        if (!RunUntil(() => player.CrashScreenButton.obj.localScale.x >= 1))
        {
            return Fail("The crash screen button did not show");
        }
        DeathScreen death = player.deathScreen;
        Console.WriteLine("Crash screen depth: " + death.CrashScreenDepth.text);
        // The extra depth line is printed only when it has text.
        if (death.CrashScreenDepthText.text != "")
        {
            Console.WriteLine(death.CrashScreenDepthText.text);
        }
        Console.WriteLine("Crystals shown: " + death.CrashScreenResources.text);
        Console.WriteLine("Stored crystal: " + PlayerPrefs.GetInt("crystal") + ", Highscore: " + PlayerPrefs.GetFloat("Highscore"));
        Console.WriteLine("Event points: " + (death.CrashScreenEventPoints.text == "" ? "none" : death.CrashScreenEventPoints.text + " " + player.eventPointName));

        player.Restart();
        // The reload builds a new PlayerLook, so a found instance other than the old reference
        // means SampleScene came back.
        if (!RunUntil(() => UnityEngine.Object.FindObjectOfType<PlayerLook>() != player))
        {
            return Fail("SampleScene was not reloaded");
        }
        Console.WriteLine("Restarted: SampleScene reloaded, crystal still " + PlayerPrefs.GetInt("crystal"));
        return 0;
    }

    /// <summary>
    /// The trade scene: the network HUD's "Host" button, then T for the local player.
    /// </summary>
    static int RunTrade()
    {
        Host.LoadScene("Trade");
        TradeNetworkManager manager = UnityEngine.Object.FindObjectOfType<TradeNetworkManager>();
        manager.StartHost();
        Host.Frame();
        Input.PressKey("t");
        Host.Frame();
        Console.WriteLine("Price: " + manager.priceTXT.text + ", reward: " + manager.rewardTXT.text);
        manager.StopHost();
        // The run fails if pressing T left the price label empty.
        return manager.priceTXT.text == "" ? Fail("T set no trade") : 0;
    }

    static bool RunUntil(Func<bool> done)
    {
        // The condition is checked before each frame. It is checked once more on return, so a
        // condition met on the last allowed frame still counts as success.
        for (int i = 0; i < MaxFrames && !done(); i++)
        {
            Host.Frame();
        }
        return done();
    }

    static int Fail(string why)
    {
        Console.WriteLine("Failed: " + why);
        return 1;
    }
}
