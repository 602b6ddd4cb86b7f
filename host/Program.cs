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
        Commands commands = Boot(args, Console.Out);
        if (commands == null) return 2;
        string line;
        while ((line = Console.ReadLine()) != null && commands.Run(line)) { }
        return 0;
    }

    /// <summary>Takes the start's options (--data DIR, --scene NAME, --text FILE), loads the first scene and returns the
    /// commands that drive the game from there.</summary>
    public static Commands Boot(string[] args, TextWriter output)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string data = "data", scene = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--scene") scene = args[++i];
            else if (args[i] == "--text") Scenes.ToolsText = Path.GetFullPath(args[++i]);
        }
        Directory.CreateDirectory(data);
        Application.persistentDataPath = Path.GetFullPath(data);
        Application.dataPath ??= Scenes.AssetsFolder();
        WWW.LocalServerFolder ??= Environment.GetEnvironmentVariable("GAME_WEB_FOLDER") ?? Scenes.ProjectFolder("stubs/ContentServer");
        Scenes.Install();
        int index = scene == null ? 0 : Array.IndexOf(EngineHost.Scenes, scene);
        if (index < 0)
        {
            output.WriteLine("no scene " + scene + "; scenes: " + string.Join(", ", EngineHost.Scenes));
            return null;
        }
        EngineHost.LoadLevel(index);
        return new Commands(output);
    }
}
