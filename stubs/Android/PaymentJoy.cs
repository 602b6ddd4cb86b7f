// Stand-in for the carrier billing SDK's Java class com.aldenia.PaymentSdkV2.PaymentJoy: it answers unpaid, so
// every charge ends failed; only a test may set it to paid.
using System.Collections.Generic;
using UnityEngine;

namespace AndroidStubs
{
    [JavaClass("com.aldenia.PaymentSdkV2.PaymentJoy")]
    public static class PaymentJoy
    {
        /// <summary>Set by tests alone: charges then succeed. Nothing in the stand-ins or the host sets it.</summary>
        public static bool Paid;
        /// <summary>Whether the phone is online (its servers are the stand-ins on this machine); a test may set false.</summary>
        public static bool HaveInternet = true;
        /// <summary>The carrier's spending limit in yuan, past which the game stops charging.</summary>
        const int LimitPrice = 30;
        static readonly Dictionary<int, int> results = new Dictionary<int, int>();

        public static void onCreate(AndroidJavaObject activity) { }

        public static void pause(AndroidJavaObject activity) { }

        public static bool isCMuser() { return false; }

        public static bool IsHaveInternet(AndroidJavaObject activity) { return HaveInternet; }

        public static string getprice() { return LimitPrice.ToString(); }

        /// <summary>Charges pay point index: it fails (result 2) unless a test has set Paid (result 1).</summary>
        public static void doCharge(int index)
        {
            results[index] = Paid ? 1 : 2;
            Debug.Log("PaymentJoy charge " + index + (Paid ? " paid" : " failed"));
        }

        /// <summary>The result of the latest charge of that pay point: 1 paid, 2 failed, -1 none yet.</summary>
        public static int getResult(int index) { return results.TryGetValue(index, out int result) ? result : -1; }

        public static void exitGame(AndroidJavaObject activity)
        {
            Debug.Log("PaymentJoy exitGame");
            EngineHost.QuitRequested = true;
        }

        public static bool haveMoreGame() { return true; }

        public static void startMoreGame(AndroidJavaObject activity) { Debug.Log("PaymentJoy more-games page"); }

        /// <summary>The carrier's sound setting: on.</summary>
        public static bool isMusicon() { return true; }
    }
}
