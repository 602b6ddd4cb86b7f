/*
 * Lazily created singleton wrapping a Java helper class on Android. The init method must run
 * before the URL method, because it loads the helper and hands it the current Unity activity;
 * until then the class field is null.
 */
using UnityEngine;  
      
public class TaobaoUtilCSharp {  
    private static TaobaoUtilCSharp mInstrance = null;  
      
    public static TaobaoUtilCSharp Instance
    {  
        get
        {  
            if( mInstrance == null)
                mInstrance = new TaobaoUtilCSharp();  
            return mInstrance;  
        }  
    }  
  
    private AndroidJavaClass mTaobaoUtils = null;  
    public void InitTaobaoUtil() {  
        mTaobaoUtils = new AndroidJavaClass("com.aldenia.tabao.TaobaoUtil");  
        // The using blocks release the Java references to the player class and activity after
        // InitContext returns.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {  
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
                mTaobaoUtils.CallStatic("InitContext", jo);   
           }  
        }
    }  


    public void OpenTaobaoUrl(string url) {
        mTaobaoUtils.CallStatic("OpenTaobaoTmallLink", url);
    }
}
