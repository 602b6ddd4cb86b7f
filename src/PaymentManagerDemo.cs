/*
 * Routes purchase requests: onPayEquips first tries to pay from in-game currency (diamonds, coins,
 * melons, peaches) through the cost helpers. If that falls short, it either opens the charge page
 * or starts a real-money charge through the PaymentSDK on the same GameObject. Real-money results
 * come back asynchronously to onPaymentResult, which grants rewards keyed by the SDK's
 * curChargeindex and logs the charge. Awake must run before other callers, since it sets the
 * static instance the panels use and initialises the SDK. A per-day revive counter is persisted in
 * PlayerPrefs and makes revives free once it reaches 15.
 */
using UnityEngine;
using System;
public class PaymentManagerDemo : MonoBehaviour
{
	public PaymentSDK paymentSdk;
	public static PaymentManagerDemo instance;

	#region datas
	/// <summary>
	/// Diamonds granted for pay points 1 to 5, indexed by curChargeindex - 1; for example, point 4
	/// gives diamonds[3] = 140.
	/// </summary>
	private int[] diamonds = new int[] {20, 60, 70, 140, 600};
	#endregion
	public PublicData publicData ;
	void Awake()
	{
		instance = this;
		Debug.Log("initPaymentSDK START");
		publicData = new PublicData();
		// Both pet versions start from the saved local version, which defaults to 1 when nothing
		// is stored.
		publicData.serverPetVersion = publicData.localPetVersion = PlayerPrefs.GetInt("localPetVersion",1);
		// PaymentSDK must sit on this same GameObject, and initPaymentSDK comes first because the
		// getters after it use the Java class handle it creates.
		paymentSdk = GetComponent<PaymentSDK> ();
		paymentSdk.initPaymentSDK();
		paymentSdk.getIsCMUser ();
		paymentSdk.getIsHaveInternet ();
		paymentSdk.getLimitPrice ();
		Debug.Log("initPaymentSDK SUCC");
	}

	/// <summary>
	/// Each cost helper deducts only when the balance suffices, so a false result means nothing was
	/// spent and the fallback runs instead.
	/// </summary>
	public void onPayEquips(int type) {
		switch(type) {
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			// Pay points 1 to 5 are passed straight through as SDK charge indices.
			paymentSdk.startPayment(type, onPaymentResult);
			break;
		case 6://relife
			// Revive costs 10 diamonds first; without them, a free revive is granted once today's
			// paid revive count reaches 15, otherwise pay point 6 is charged.
			if(!costDiamond(10)){
				if(checkIsSusuivalFree()){
					PlayerData.self.onSusuivalSuccuss();
					return;
				}
				// checkIsSusuivalFree has just loaded susuivalCount, which addSusuivalCount
				// increments when this charge succeeds.
				paymentSdk.
					startPayment(6, onPaymentResult);
			}else{
				PlayerData.self.onSusuivalSuccuss();
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(200);
			}
			break;
		case 7://to full level
			paymentSdk.startPayment(7, onPaymentResult);
			break;
		case 8://to get ItemPackge
			if(!costDiamond(50)){
				paymentSdk.startPayment(8, onPaymentResult);
			}else{
				PlayerData.self.onBuyItemPackge();
			}
			break;
		case 9:// to level 3
			paymentSdk.startPayment(9, onPaymentResult);
			break;
		case 10:// to level 4
			if(!costDiamond(50)){
				paymentSdk.
						startPayment(10, onPaymentResult);
			}else{
				PlayerData.self.levelUp(4);
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(300);
			}
			break;
		case 11://to level 5
			if(!costDiamond(80)){
				paymentSdk.
						startPayment(11, onPaymentResult);
			}else{
				PlayerData.self.levelUp(5);
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(301);
			}
			break;
		case 12://to get 5000 coin
			paymentSdk.startPayment(12, onPaymentResult);
			break;
		// Role purchases arrive as 900 + roleId from PaymentTipUI. On a real-money fallback, the
		// reward comes from onPaymentResult's case for the pay point used, not from this type.
		case (901):
			if(!costMelon(50)){
				buyXiongErPayment();
			}else{
				PlayerData.self.onBuyRoleSuccess(1);
				PlatformSDKManager.instance.aldeniaSdk.sendChargeLog(6);
			}
			break;
		case (902):
			if(!costDiamond(50)){
				paymentSdk.startPayment(2, onPaymentResult);//打破10元，不共享支付点2
			}else{
				PlayerData.self.onBuyRoleSuccess(2);
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(5);
			}
			break;
		case (903):
			// Role 3 is paid with 80 peaches first, then 50 diamonds, and only after both fail by
			// pay point 2.
			if(!costPeach(80)){
				if(!costDiamond(50)){
					paymentSdk.startPayment(2, onPaymentResult);//打破10元，不共享支付点2
				}else{
					PlayerData.self.onBuyRoleSuccess(3);
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(3);
				}
			}else{
				PlayerData.self.onBuyRoleSuccess(3);
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(31);
			}
			break;
		case (904):
			// Example: with 60000 coins, 50000 are deducted and role 4 is unlocked; with fewer,
			// pay point 14 is charged.
			if(!costCoin(50000)){
				buyKongfuPayment();
			}else{
				PlayerData.self.onBuyRoleSuccess(4);
			}
			break;
		case (905):
			if(!costDiamond(80)){
				paymentSdk.startPayment(4, onPaymentResult);
			}else{
				PlayerData.self.onBuyRoleSuccess(5);
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(2);
			}
			break;
		case (906):
			if(!costDiamond(140)){
				paymentSdk.startPayment(4, onPaymentResult);
			}else{
				PlayerData.self.onBuyRoleSuccess(6);
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(4);
			}
			break;
		case (907):
			if(!costDiamond(140)){
				paymentSdk.startPayment(4, onPaymentResult);
			}else{
				PlayerData.self.onBuyRoleSuccess(7);
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(4);
			}
			break;
		// The 8xx and 7xx items fall back to the charge page, except 805 and 808, which start pay
		// points 12 and 2 instead.
		case (801)://buy
			if(!costDiamond(5)){
				PlayerData.self.openChargePage();
			}else{
				PlayerData.self.onBuyHelmetSuccess();
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(100);
			}
			break;
		case (802)://buy
			if(!costDiamond(10)){
				PlayerData.self.openChargePage();
			}else{
				PlayerData.self.onBuyMagnetSuccess();
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(103);
			}
			break;
		case (803)://buy
			if(!costCoin(2000)){
				PlayerData.self.openChargePage();
			}else{
				PlayerData.self.onBuyFlySuccess();
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(101);
			}
			break;
		case (804)://double coin buy
			if(!costDiamond(30)){
				PlayerData.self.openChargePage();
			}else{
				PlayerData.self.onBuyDoubleCoinSuccess();
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(102);
			}
			
			break;
		case (805)://lottery
			if(!costCoin(1000)){
				paymentSdk.startPayment(12, onPaymentResult);
			}else{
				PlayerData.self.onBuyLotterySuccess();
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(400);
			}
			break;
		case (806)://gold box buy
			if(!costCoin(500)){
				PlayerData.self.openChargePage();
			}else{
				PlayerData.self.onBuyGoldBoxSuccess();
			}
			break;
		//pets
		case (807)://coin open egg
			// The condition is written the other way round here but acts the same: success on the
			// coin spend, charge page otherwise.
			if(costCoin(40000)){
				PlayerData.self.onBuyFairySuccess(4);
				PlatformSDKManager.instance.aldeniaSdk.sendPetLog1(7);
			}else{
				PlayerData.self.openChargePage();
			}
			break;
		case (808)://diamon buy and open egg
			if(!costDiamond(60)){
				paymentSdk.startPayment(2, onPaymentResult);
			}else{
				PlayerData.self.onBuyFairySuccess(5);
				PlatformSDKManager.instance.aldeniaSdk.sendPetLog2(8);
			}
			break;
		case (809)://recover
			if(!costCoin(1000)){
				PlayerData.self.openChargePage();
			}else{
				PlayerData.self.onBuyDelteFairySuccess();
			}
			break;
		case (810)://recover with diamond
			if(!costDiamond(10)){
				PlayerData.self.openChargePage();
			}else{
				PlayerData.self.onBuyDelteFairySuccess();
			}
			break;
		case (701)://buy foods
			if(!costDiamond(20)){
				PlayerData.self.openChargePage();
			}else{
				UIManager.self.petFoodShopUI.onBuySuccess();
			}
			break;
		case (702)://buy foods
			if(!costDiamond(80)){
				PlayerData.self.openChargePage();
			}else{
				UIManager.self.petFoodShopUI.onBuySuccess();
			}
			break;
		}
	}

	/// <summary>
	/// Opens the confirmation panel, whose confirm handler calls back into onPayEquips with 900 +
	/// roleId, e.g. role 3 becomes 903.
	/// </summary>
	public void ShowBuyTip(int roleId)
	{
		UIManager.self.paymentTipUI.Show (roleId);
	}

	private void buyKongfuPayment(){
		paymentSdk.startPayment(14, onPaymentResult);
	}

	private void buyXiongErPayment(){
		paymentSdk.startPayment(13, onPaymentResult);
	}

	/// <summary>
	/// Negative costs are refused, and a cost of zero always passes.
	/// </summary>
	private bool costDiamond(int costDiamond){
		if(costDiamond < 0) {
			return false;
		}else if(PlayerData.Diamond >= costDiamond){
			PlayerData.self.AddDiamond(-costDiamond);
		} else {
			return false;
		}
		return true;
	}

	// 支付的回调：1 成功；-1 无结果；999 取消；其他为失败
	void onPaymentResult(int result)
	{
		// Called on each SDK poll, and also directly with 1 by the limit and free tip panels; 999
		// (cancel) and -1 (still pending) do nothing.
		if (result == 999) {
		} else if (result == PaymentResultCode.PAYMENT_SUCCESS){
			// Rewards are keyed by the SDK's curChargeindex, which is the pay point passed to the
			// last startPayment.
			switch (paymentSdk.curChargeindex) {
				case 1:
				case 4:
				case 5: {
					PlayerData.self.AddDiamond(diamonds[paymentSdk.curChargeindex - 1]);
					break;
				}
				case 3: {
					// Example: point 3 adds diamonds[2] = 70, and another 70 when isSellPayment is
					// true, for 140 in total.
					PlayerData.self.AddDiamond(diamonds[paymentSdk.curChargeindex - 1]);
					if(PlayerData.self.isSellPayment() ){
						PlayerData.self.AddDiamond(diamonds[paymentSdk.curChargeindex - 1]);
					}
					break;
				}
				case 2: {
					// Point 2 gives diamonds[1] = 60 plus 5000 coins.
					PlayerData.self.AddDiamond(diamonds[paymentSdk.curChargeindex - 1]);
					PlayerData.self.AddCoin(5000);
					break;
				}
				case 6: {
					PlayerData.self.AddDiamond(10);
					PlayerData.self.onSusuivalSuccuss();
					addSusuivalCount();
					break;
				}
				case 7: {
					PlayerData.self.fullSkill();
					break;
				}
				case 8: {
					PlayerData.self.onBuyItemPackge();
					break;
				}
				case 9: {
					PlayerData.self.levelUp(3);
					break;
				}
				case 10: {
					PlayerData.self.levelUp(4);
					break;
				}
				case 11: {
					PlayerData.self.levelUp(5);
					break;
				}
				case 12: {
					PlayerData.self.AddCoin(5000);
					break;
				}
				case 13: {
					PlayerData.self.onBuyRoleSuccess(1);
					break;
				}
				case 14: {
					PlayerData.self.onBuyRoleSuccess(4);
					PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(1);
					break;
				}
			}
			// Once the persistent limit flag is set, successful results, including those reported
			// by the tip panels, grant rewards but are not sent as charge logs.
			if(instance.paymentSdk.isLimit == 1){
				return;
			}
			PlatformSDKManager.instance.sendChargeLog(paymentSdk.curChargeindex);
		} else if(result ==  PaymentResultCode.PAYMENT_NORESULT) {
		}else{
			//fault or others
			if(paymentSdk.curChargeindex == 6){
				PlayerData.self.onSusuivalFault();
			}
		}
	}

	private void addSusuivalCount(){

		susuivalCount ++;
		// Stores "day_count" encoded with MD5Code; for example, the third paid revive on day 12
		// stores the encoding of "12_3".
		PlayerPrefs.SetString("susuivalCount",MD5Code.Encode(System.DateTime.Now.Day+"_" + susuivalCount + string.Empty));
	}

	private int susuivalCount;

	private bool checkIsSusuivalFree(){
		// When the key is missing, the default passed in is the encoding of "-1_0".
		string susuivalCountStr = MD5Code.Decode(PlayerPrefs.GetString("susuivalCount",MD5Code.Encode("-1_0")));
		string[] infos = susuivalCountStr.Split("_"[0]);
		// Only the day of the month is compared: a stored day that differs from today resets the
		// count to 0, and a non-numeric part makes int.Parse throw.
		if(int.Parse(infos[0] + string.Empty) != System.DateTime.Now.Day){
			susuivalCount = 0;
		}else{
			susuivalCount = int.Parse(infos[1] + string.Empty);
		}
		Debug.Log(infos[0] + "," + susuivalCount);
		// Revives become free once the saved count for today reaches 15.
		if(susuivalCount >= 15){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Deducts only when the balance covers the cost; costMelon and costPeach follow the same
	/// pattern.
	/// </summary>
	public bool costCoin(int needCoinNum){
		if(PlayerData.Coin >= needCoinNum){
			PlayerData.self.AddCoin(-needCoinNum);
		}else{
			return false;
		}
		return true;
	}

	public bool costMelon(int needMelonNum){
		if(PlayerData.Melon >= needMelonNum){
			PlayerData.self.AddMelon(-needMelonNum);
		}else{
			return false;
		}
		return true;
	}

	public bool costPeach(int needPeachNum){
		if(PlayerData.Peach >= needPeachNum){
			PlayerData.self.AddPeach(-needPeachNum);
		}else{
			return false;
		}
		return true;
	}
}
