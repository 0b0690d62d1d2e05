using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game anew through the host and its scene layouts, as a player would
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        // Set before the host starts, so start-up output reaches the log too.
        Console.SetOut(log);
        // Static state outlives each test object and must be cleared, or storage from an earlier
        // test would be reused.
        DataStorage.instance = null;
        DataStorage.current_level = DataStorage.current_vehicle = 0;
        Host.Start();
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Line(line);
    }

    protected static GameObject Find(string name) => Host.Find(name);
    protected static bool Active(string name) => Find(name).activeSelf;
    /// <summary>
    /// A missing sprite gives null instead of throwing.
    /// </summary>
    protected static string Sprite(string name) => Find(name).GetComponent<Image>().sprite?.name;
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static bool Child(string name, int index) => Find(name).transform.GetChild(index).gameObject.activeSelf;
    protected static AudioSource Source(string name) => Find(name).GetComponent<AudioSource>();
    protected static string Buttons() => string.Join(" ", Enumerable.Range(0, 3).Select(i => Sprite("SteeringBtn" + i)));
    protected string Log => log.ToString();

    //From the main menu into the game scene at this level, as the highest unlocked one
    protected static void PlayLevel(int level)
    {
        DataStorage.Level(level);
        // 1.1 seconds covers the loading scene, so the game scene is open on return.
        Run("ControlsHandling Play", "LevelSelect " + level, "ControlsHandling Select", "wait 1.1");
        Assert.Equal(3, Application.loadedLevel);
    }
}
