// Runs the game from its start (host/), in a load context of its own, so that each run begins with the fresh
// statics of a new process; commands go in as typed on the host's standard input.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

public sealed class GameRun
{
    static readonly string[] own = { "Host", "Game", "Stubs", "LitJson", "System.Data.Odbc" };
    readonly Context context = new Context();
    readonly object commands;
    readonly StringWriter output = new StringWriter();
    public readonly StringWriter Log = new StringWriter();
    public readonly string Data;

    /// <param name="before">runs before the start, for a test's own switches (such as billing set to paid)</param>
    /// <param name="options">the start's other options, such as "--text", FILE</param>
    public GameRun(string data = null, string scene = null, Action<GameRun> before = null, params string[] options)
    {
        Data = data ?? Directory.CreateTempSubdirectory("game").FullName;
        Type("UnityEngine.Debug").GetField("Sink").SetValue(null, (Action<string>)(line => { lock (Log) Log.WriteLine(line); }));
        before?.Invoke(this);
        string[] args = (scene == null ? new[] { "--data", Data } : new[] { "--data", Data, "--scene", scene }).Concat(options).ToArray();
        commands = Type("Program").GetMethod("Boot").Invoke(null, new object[] { args, output });
    }

    /// <summary>A type of the game's, its stand-ins' or the host's, as this run loaded it.</summary>
    public Type Type(string name)
    {
        return own.Take(3).Select(a => context.LoadFromAssemblyName(new AssemblyName(a)).GetType(name)).First(t => t != null);
    }

    public void Set(string type, string field, object value) { Type(type).GetField(field).SetValue(null, value); }

    /// <summary>A script's static "self".</summary>
    public dynamic Self(string type) { return Type(type).GetField("self").GetValue(null); }

    /// <summary>A static field's value as text, e.g. Static("Master", "gameState").</summary>
    public string Static(string type, string field) { return Type(type).GetField(field).GetValue(null).ToString(); }

    /// <summary>A scene object by its path, or null.</summary>
    /// <summary>Seeds the game's random numbers, so that what they decide next is known.</summary>
    public void Seed(int seed) { Type("UnityEngine.Random").GetMethod("InitState").Invoke(null, new object[] { seed }); }

    public dynamic Find(string path) { return Type("UnityEngine.GameObject").GetMethod("Find").Invoke(null, new object[] { path }); }

    /// <summary>A text encoded as the game encodes saved strings (MD5Code), and back.</summary>
    public string Encode(string text) { return (string)Type("MD5Code").GetMethod("Encode").Invoke(null, new object[] { text }); }

    public string Decode(string code) { return (string)Type("MD5Code").GetMethod("Decode").Invoke(null, new object[] { code }); }

    string PrefsFile { get { return Path.Combine(Data, "PlayerPrefs.txt"); } }

    /// <summary>The saved PlayerPrefs, as written.</summary>
    public string Prefs { get { return File.ReadAllText(PrefsFile); } }

    /// <summary>Saved PlayerPrefs for a run that has not started yet: "i key=n" and "s key=text" as written, and
    /// "key=value" strings encoded as the game encodes them.</summary>
    public void Save(params string[] entries)
    {
        foreach (string entry in entries)
        {
            int eq = entry.IndexOf('=');
            string line = entry.StartsWith("i ") || entry.StartsWith("s ") ? entry
                : "s " + Escape(entry.Substring(0, eq)) + "=" + Escape(Encode(entry.Substring(eq + 1)));
            File.AppendAllText(PrefsFile, line + "\n");
        }
    }

    /// <summary>The PlayerPrefs file's escaping: a '\' before '\' and '=', line breaks as \n and \r.</summary>
    static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\="); }

    /// <summary>The saved line of a key ("i key=n" or "s key=text"), or null.</summary>
    public string Saved(string key)
    {
        return File.ReadAllLines(PrefsFile).FirstOrDefault(l => l.Substring(2).StartsWith(key + "="));
    }

    /// <summary>Runs half seconds until the condition holds, for at most the given seconds.</summary>
    public bool Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.5f) Run("wait 0.5");
        return done();
    }

    /// <summary>Runs command lines and returns what they printed.</summary>
    public string Run(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        MethodInfo run = commands.GetType().GetMethod("Run");
        foreach (string line in lines) run.Invoke(commands, new object[] { line });
        return output.ToString();
    }

    sealed class Context : AssemblyLoadContext
    {
        // The platform's own build of a library (System.Data.Odbc's unix one), as the host's start finds it.
        static readonly AssemblyDependencyResolver resolver = new AssemblyDependencyResolver(typeof(GameRun).Assembly.Location);

        protected override Assembly Load(AssemblyName name)
        {
            return own.Contains(name.Name) ? LoadFromAssemblyPath(resolver.ResolveAssemblyToPath(name)) : null;
        }
    }
}
