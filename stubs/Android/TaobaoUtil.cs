// Stand-in for the Taobao utility Java classes (com.aldenia.tabao.TaobaoUtil and its Cordova twin
// org.apache.cordova.taobao.TaobaoUtil): opening a Taobao/Tmall link is logged.
using UnityEngine;

namespace AndroidStubs
{
    [JavaClass("com.aldenia.tabao.TaobaoUtil")]
    public static class TaobaoUtil
    {
        public static void InitContext(AndroidJavaObject context) { }

        public static void OpenTaobaoTmallLink(string url) { Debug.Log("Taobao link " + url); }
    }

    [JavaClass("org.apache.cordova.taobao.TaobaoUtil")]
    public static class CordovaTaobaoUtil
    {
        public static void InitContext(AndroidJavaObject context) { }

        public static void SetHandleName(string objectName) { }

        public static void OpenTaobaoTmallLink(string url) { Debug.Log("Taobao link " + url); }

        public static void OpenTaobaoTmallLinkSelfActivity(string url) { Debug.Log("Taobao link in own page " + url); }
    }
}
