/*
 * Pet food shop for two foods: type 1 apples and type 2 honey. show picks the sprites and opens
 * the panel. The charge clicks store the pack size and start a payment. onBuySuccess adds the
 * bought amount and logs it, and Update shows the owned count every frame.
 */
using UnityEngine;

public class PetFoodShopUI : MonoBehaviour {
	
	

	
	public UISprite [] foodlabelSp;
	public UISprite foodIcon;
	public UILabel ownCountLabel;
	/// <summary>
	/// Set before payment starts so onBuySuccess knows the pack: 1 adds 5, any other value adds 40.
	/// </summary>
	private int chargeId;
	private int type;//1表示苹果,2表示蜂糖
	
	public void onBuySuccess()
	{

		
		//玩家购买成功以后刷新
		if(type==1)
		{
			// For example, type 1 with chargeId 1 adds 5 apples and logs 701, while chargeId 2
			// adds 40 and logs 702. Any type other than 1 goes to the honey branch, which logs 703
			// or 704.
			if(chargeId==1)
			{
				ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple()+5);
				
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(701);
			}
			else
			{
				ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple()+40);
				
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(702);
			}
			
			
		}
		else
		{
			if(chargeId==1)
			{
				ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney()+5);
				
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(703);
			}
			else
			{
				ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney()+40);
				
				PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(704);
			}
			
		}
		
		
		
	}
	
	public void onBigChargeClick()
	{
		
		// The payment code depends only on pack size, so both foods pay with 701 or 702.
		chargeId=2;
		//3，打开充值确认框
		PaymentManagerDemo.instance.onPayEquips(702);
	
		
	}
	
	public void onSmallChargeClick()
	{
		
		chargeId=1;
		//3，打开充值确认框
		PaymentManagerDemo.instance.onPayEquips(701);
	}
	#region //按钮事件
	public void show(int _type)
	{
		type=_type;
		if(type==1)
		{
			foreach(UISprite s in foodlabelSp)
			{
				s.spriteName="{EAE21432-36FE-4A57-8BFE-5E28602810B6}";
			}
			foodIcon.spriteName="pingguo";
			
			
		}else if(type==2)
		{
			foreach(UISprite s in foodlabelSp)
			{
				s.spriteName="{3266173C-FDDA-4830-8A1A-F74AE2BB6E67}";
			}
			foodIcon.spriteName="fengmiguan";
			
			
		}
		UIManager.self.ShowPanel(UIManager.self.petFoodShopUI.gameObject,true);	
	}
	
	void OnClose()
	{
		UIManager.self.ShowPanel(UIManager.self.petFoodShopUI.gameObject,false);	
		
	}
	
	void Update()
	{
		// While type is neither 1 nor 2, the label is left as it is.
		if(type==1)
		{
			ownCountLabel.text="x"+ItemDropMgr.GetFoodApple()+"";
		}
		else if(type==2)
		{
			ownCountLabel.text="x"+ItemDropMgr.GetFoodHoney()+"";
		}
	}
	
	#endregion
}
