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
    public GameRun(string data = null, string scene = null, Action<GameRun> before = null)
    {
        Data = data ?? Directory.CreateTempSubdirectory("game").FullName;
        Type("UnityEngine.Debug").GetField("Sink").SetValue(null, (Action<string>)(line => { lock (Log) Log.WriteLine(line); }));
        before?.Invoke(this);
        string[] args = scene == null ? new[] { "--data", Data } : new[] { "--data", Data, "--scene", scene };
        commands = Type("Program").GetMethod("Boot").Invoke(null, new object[] { args, output });
    }

    /// <summary>A type of the game's, its stand-ins' or the host's, as this run loaded it.</summary>
    public Type Type(string name)
    {
        return own.Take(3).Select(a => context.LoadFromAssemblyName(new AssemblyName(a)).GetType(name)).First(t => t != null);
    }

    public void Set(string type, string field, object value) { Type(type).GetField(field).SetValue(null, value); }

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
