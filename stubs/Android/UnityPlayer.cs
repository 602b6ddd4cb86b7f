// Stand-in for the Java class com.unity3d.player.UnityPlayer: its currentActivity, the context the SDKs are given.
using UnityEngine;

namespace AndroidStubs
{
    [JavaClass("com.unity3d.player.UnityPlayer")]
    public static class UnityPlayer
    {
        public static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();
    }
}
