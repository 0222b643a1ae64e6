// Starts the game as the engine would: builds "MainMenu", then reads the host's commands from
// standard input until it ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Engine.BuildScene = level =>
        {
            Console.WriteLine("Loaded level: " + level);
            Scenes.Build(level);
        };
        Engine.Load("MainMenu");
        string line;
        while (!Application.QuitCalled && (line = Console.ReadLine()) != null) Host.Do(line);
        if (Application.QuitCalled) Console.WriteLine("Quit");
    }
}
