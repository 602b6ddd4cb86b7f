// Stand-in for UnityEngine.Application on an Android phone: paths, level loading through the host's scene table.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The game's shipped data (the project's Assets folder).</summary>
        public static string dataPath;
        /// <summary>The device folder for saved data (the host's --data folder).</summary>
        public static string persistentDataPath = Path.GetFullPath("data");

        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool runInBackground;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(string name) { EngineHost.RequestLevel(EngineHost.SceneIndex(name), false); }
        public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.RequestLevel(index, true); }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void Quit() { Debug.Log("Application.Quit"); EngineHost.QuitRequested = true; }
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

    public sealed class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
