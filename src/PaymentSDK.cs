/*
 * Bridges Unity to an Android Java payment class through JNI calls, passing the current Unity
 * activity where the Java side takes it. initPaymentSDK must run before the calls that reuse
 * mJavaClass without creating it. startPayment records the callback and pay point, then checks a
 * spend cap persisted in PlayerPrefs. If the cap is not in the way, it starts the charge and polls
 * getResult every half second. checkResault forwards each poll to the callback, adds the point's
 * price to the saved running total on success, and stops polling on any result other than -1.
 */
using System;
using UnityEngine;

/// <summary>
/// Result codes returned by the Java getResult; the 999 cancel code is sent separately by onCancel.
/// </summary>
public class PaymentResultCode
{
    public const int PAYMENT_SUCCESS = 1;
    public const int PAYMENT_FAILED = 2;
    public const int PAYMENT_NORESULT = -1;
}
public class PaymentSDK : MonoBehaviour
{
	public delegate void CallBackFunc(int result);
    private AndroidJavaClass mJavaClass;
    public bool isCM;
	public bool _isHaveInternet;
	public bool isFreeVersion;
	public CallBackFunc callbackFunc;
	/// <summary>
	/// Spend cap compared against TotalPrice; getLimitPrice replaces it with the Java getprice
	/// value, or with 0 in the free version.
	/// </summary>
	public int limitPrice = 30;
	//是否付款超多额度
	public void getLimitPrice(){
		using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// Needs mJavaClass from initPaymentSDK, and int.Parse throws if the Java side
				// returns a non-numeric string.
				string str = mJavaClass.CallStatic<string>("getprice");
				limitPrice = int.Parse(str);
				Debug.Log("limitPrice:" + limitPrice);
				// A cap of 0 means the first startPayment reaches the limit at once, since
				// TotalPrice starts at 0.
				if(isFreeVersion){
					limitPrice = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Calling this after getLimitPrice keeps the cap at 0; calling it before makes getLimitPrice
	/// apply the free-version override itself.
	/// </summary>
	public void getFreeVersion(){
		limitPrice = 0;
		isFreeVersion = true;
	}
	//是否计费超额
	private bool checkLimit(){
		// Fires once: the first call where the total reaches the cap sets the persistent flag and
		// returns true. Example: with a cap of 30, points 5 and 1 bring the total to 32, and the
		// flag is set.
		if(TotalPrice >= limitPrice && isLimit == 0){
			isLimit = 1;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Persisted in PlayerPrefs so the cap state survives restarts; 1 means the cap has been
	/// reached.
	/// </summary>
	public int isLimit{
		get{
			return PlayerPrefs.GetInt("isLimit",0);
		}
		set{
			PlayerPrefs.SetInt("isLimit",value);
		}
	}
	
	/// <summary>
	/// Running total of successful charge prices, also persisted in PlayerPrefs.
	/// </summary>
	public int TotalPrice{
		get{
			return PlayerPrefs.GetInt("totalPay",0);
		}
		set{
			PlayerPrefs.SetInt("totalPay",value);
		}
	}
	//初始化支付SDK
    public void initPaymentSDK()
    {
		// Keeps the SDK object alive across scene loads so the callback and polling keep working.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
        mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("onCreate",currentActivity);
            }
        }
    }
	public void getIsCMUser(){
		isCM = mJavaClass.CallStatic<bool>("isCMuser");
	}
	//是否有网络
	public bool isHaveInternet{
		get{
			// Only the Windows editor returns true without asking the Java side.
			if(Application.platform == RuntimePlatform.WindowsEditor){
				//编辑器中默认有网络
				return true;
			}
			using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
				
					bool flag = mJavaClass.CallStatic<bool>("IsHaveInternet",currentActivity);
					return flag;
				}
			}
		}
	}
	public void getIsHaveInternet(){
		
		using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				
				// Caches the answer once, unlike isHaveInternet, which queries on each read and
				// has the editor shortcut.
				_isHaveInternet = mJavaClass.CallStatic<bool>("IsHaveInternet",currentActivity);
			}
		}
	}
	//暂停
	public void onPause(){
		// Recreates the Java class handle, so this call does not depend on initPaymentSDK having
		// set it.
		mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
		using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("pause",currentActivity);
			}
		}
	}
    public int curChargeindex = -1;
	/// <summary>
	/// Price per pay point, indexed by curChargeindex - 1; for example, point 5 adds 30 to
	/// TotalPrice on success.
	/// </summary>
	private int[] chargePrice = new int[]{2,5,6,10,30,2,12,5,3,5,8,2,3,5};
	//开始支付
    public void startPayment(int _chargeIndex, CallBackFunc _calbackFunc)
    {
        callbackFunc = _calbackFunc;
        curChargeindex = _chargeIndex;
        // Reaching the cap shows the limit panel once, and later calls show the free panel. In
        // both cases no charge or polling starts, and the stored callback is left for the panel to
        // invoke.
        if(checkLimit()){
			UIManager.self.paymentLimitTipUI.Show();			
			return;
		}
		if(isLimit == 1){
			UIManager.self.ShowPanel(UIManager.self.paymentFreeTipUI.gameObject,true);
			return;
		}
        doCharge();
        // Polls the result after 0.2 s and then every 0.5 s until checkResault cancels it.
        InvokeRepeating("checkResault", 0.2f, 0.5f);
    }
    //支付提示信息
	private string PayTip(int chargeIndex){
        switch (chargeIndex) {
			case 1: return "是否花费2元购买20个钻石?";
			case 2: return "花费5元即可购买大礼包，内含60个钻石，5000金币，是否购买？";
			case 3: return "是否花费6元购买70个钻石？";
			case 4: return "是否花费10元购买140个钻石？";
			case 5: return "是否花费30元购买600个钻石？";
			case 6: return "只需2元即可原地复活并赠送10钻石，是否购买？";
			case 7: return "花费12元可将当前角色升至满级，金币加成100%，道具时间延长100%，是否购买？";
			case 8: return "花费5元即可获得道具大礼包，内含安全帽5个，吸铁石2个，钻石30个，是否购买?";
			case 9: return "花费3元即可将当前角色升至3级，金币加成10%，道具时间延长10%，是否购买?";
			case 10: return "花费5元即可将当前角色升至4级，金币加成30%，道具时间延长30%，是否购买?";
			case 11: return "花费8元即可将当前角色升至5级，金币加成100%，道具时间延长100%，是否购买?";
			case 12: return "花费2元即可获得5000金币，是否购买?";
			case 13: return "是否花费3元解锁新角色 熊二？";
			case 14: return "是否花费5元解锁新角色 功夫熊大？";
			default:return string.Empty;
		}
	}
    /// <summary>
    /// Starts the charge for the already stored pay point and callback, without the limit checks.
    /// </summary>
    public void StartPaymentAfterConfirm()
    {
        doCharge();
        InvokeRepeating("checkResault", 0.2f, 0.5f);
    }
    private bool ShowConfirm()
    {
        return false;
    }
    //查询支付结果
    private void checkResault()
    {
		// The callback receives every poll result, including pending -1, before the result is
		// handled here.
		int resultFlag = getResult(curChargeindex);
        callbackFunc(resultFlag);
		if(resultFlag == 1){
			// Example: point 3 succeeds, so chargePrice[2] = 6 is added to the saved total.
			TotalPrice += chargePrice[curChargeindex - 1];
			Debug.Log("ChargePoint"+curChargeindex + " ChargeResult=SUCCESS");
			// CancelInvoke with no arguments stops all Invoke calls on this behaviour, which ends
			// the poll.
			CancelInvoke();
		}else if (resultFlag == 2) {
			Debug.Log("ChargePoint"+curChargeindex + " ChargeResult=FAILED");
			CancelInvoke();
		}else if(resultFlag == -1){
			Debug.Log("ChargePoint"+curChargeindex + " ChargeResult=NORESULT");
		}else{
			Debug.Log("ChargePoint"+curChargeindex + " ChargeResult=ORTHER_CODE");
			CancelInvoke();
		}
    }
	//取消
    public void onCancel(){
        // Reports 999, which onPaymentResult treats as cancel.
        callbackFunc(999);
	}
    //真正开始支付
    public void doCharge()
    {
        mJavaClass.CallStatic("doCharge", curChargeindex);
    }
    //检测支付结果
    public int getResult(int chargeIndex)
    {
        return mJavaClass.CallStatic<int>("getResult",chargeIndex);
    }

	public void exitGame(){
		mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
		using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("exitGame",currentActivity);
			}
		}
	}

	public bool haveMoreGame(){
		// Uses the handle from initPaymentSDK without recreating it, as isMusic does.
		return mJavaClass.CallStatic<bool>("haveMoreGame");
	}

	public void startMoreGame(){
		mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
		using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject currentActivity = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("startMoreGame",currentActivity);
			}
		}
	}

	public bool isMusic(){
		return mJavaClass.CallStatic<bool>("isMusicon");
	}
}
