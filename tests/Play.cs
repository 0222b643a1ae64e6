// Plays the game as the example's host does: its scenes, its commands, the stand-in's frames.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A fresh engine at "MainMenu" with that many pads, the menu ready for input.</summary>
    public static void Menu(int pads)
    {
        Engine.Reset();
        Engine.BuildScene = Scenes.Build;
        Engine.Load("MainMenu");
        Do("pads " + pads, "wait 1");
    }

    /// <summary>Start on the menu, then past the arena's countdown.</summary>
    public static void Round(int pads)
    {
        Menu(pads);
        Do("press 1 Action1", "wait 6");
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    /// <summary>Pad P opens the gun, loads one round with that button and closes it, ready to fire.</summary>
    public static void Load(int pad, string button) =>
        Do($"press {pad} Action3", "wait 0.6", $"press {pad} {button}", "wait 1", $"press {pad} RightBumper", "wait 1.1");

    public static GameObject Obj(string name) => Engine.Scene().FirstOrDefault(g => g.name == name);

    public static string Text(string name) =>
        Obj(name).GetComponent<Text>()?.text ?? Obj(name).GetComponent<TextMesh>().text;

    public static FPSControl Player(int number) => Host.Player(number);

    public static GameObject Newest(string name) => Engine.Scene().LastOrDefault(g => g.name == name);
}
