// The start: does the Unity player's part on the phone, headless. It builds the game's scenes (Scenes.cs), runs
// frames, and reads the typed commands (Commands.cs) that stand in for the phone's screen and keys.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string data = "data", scene = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--scene") scene = args[++i];
        }
        Directory.CreateDirectory(data);
        Application.persistentDataPath = Path.GetFullPath(data);
        Application.dataPath = Scenes.AssetsFolder();
        Scenes.Install();
        int index = scene == null ? 0 : Array.IndexOf(EngineHost.Scenes, scene);
        if (index < 0)
        {
            Console.Error.WriteLine("no scene " + scene + "; scenes: " + string.Join(", ", EngineHost.Scenes));
            return 2;
        }
        EngineHost.LoadLevel(index);
        var commands = new Commands(Console.Out);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            if (!commands.Run(line)) break;
        return 0;
    }
}
