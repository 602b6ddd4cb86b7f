// Stand-in for UnityEngine.Screen and SystemInfo: the fixed screen and the plain figures of the stand-in phone
// (a landscape 800x480 Android handset), which no real device reports.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }

        /// <summary>Seconds of no touch before the screen dims; -2 (Unity's SleepTimeout.SystemSetting) leaves it to the phone.</summary>
        public static int sleepTimeout { get; set; } = -2;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in Android phone"; } }
        public static string deviceUniqueIdentifier { get { return "standin-device-0000"; } }
        /// <summary>Megabytes.</summary>
        public static int systemMemorySize { get { return 1024; } }
    }
}
