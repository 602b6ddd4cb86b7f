/*
 * Panel for the owned fairy. OnEnable fills in the name, description and count from FairyManager.
 * Update shows the coin price tag for the first removal and the diamond tag after that.
 * StartDeleteFairy clears the fairy, saves the change and closes the panel with a shrink
 * animation.
 */
using UnityEngine;
using System;

public class FairyInfoUI : MonoBehaviour 
{
	public static FairyInfoUI self;
	public UILabel fairyName;
	public UILabel fairyInfo;
	public UILabel fairyNum;		
	public UILabel deletecharge; 			//删除一个喜神所要花去的金币或钻石数量
	public GameObject coinPrice;			//删除一个喜神所要花去的金币标签
	public GameObject diamondPrice;			//删除一个喜神所要花去的钻石标签
	private GameObject price;
	
	/// <summary>
	/// Indexed by the integer value of the FairyMode; slot 0 is empty.
	/// </summary>
	string[] fairyNames = new string[]{"","小衰神","小福神","小穷神","小财神"};		//喜神的名字
	string[] fairyInfos = new string[]{"","在游戏开始的时候就扣除一滴血。",		//喜神的介绍
								   "在游戏开始的时候给角色不限时间的安全帽效果。",
								   "在游戏结束的时候将该局获得的金币扣除一半。",
								   "在游戏结束结算后，将当局获得的金币翻倍"};
	
	
	void Awake()
	{
		self = this;
	}
	
	void Update()
	{
		if (FairyManager.self.DeleteTimes == 0) {
			price = coinPrice;
			price.SetActive(true);
		} else {
			price = diamondPrice;
			price.SetActive(true);
		}
	}
	
	void OnEnable()
	{
		fairyName.text = fairyNames[Convert.ToInt32(FairyManager.self.fairyMode)];
		fairyInfo.text = fairyInfos[Convert.ToInt32(FairyManager.self.fairyMode)];
		fairyNum.text = "已拥有" + FairyManager.self.fairyNum.ToString() + "个";
	}
	void OnDeleteFairy()
	{
		if (FairyManager.self.DeleteTimes == 0) {
			// Uses the same first-removal test as Update to choose between the two purchase codes.
			PaymentManagerDemo.instance.onPayEquips(809);
		} else {
			PaymentManagerDemo.instance.onPayEquips(810);
		}
	}
	//删除喜神的按钮调用的方法
	void StartDeleteFairy()
	{
		// Relies on Update having already set price; incrementing DeleteTimes moves the next
		// removal onto the diamond price.
		price.SetActive(false);
		FairyManager.self.DeleteTimes += 1;
		FairyManager.self.fairyMode = FairyMode.None;		//喜神的标识设置为None
		FairyManager.self.fairyNum = 0;						//喜神的数量设置为0
		FairyManager.self.SetFairyPrefs();					
		TweenScale t = UITweener.Begin<TweenScale>(UIManager.self.FairyInfoUI,0.2f);
		t.from = Vector3.one;
		t.to = Vector3.one*0.01f;
		// The 0.5 s delay lets the 0.2 s shrink finish before the panel hides.
		Invoke("ClosePanel",0.5f);				//延迟调用关闭喜神面板 方便动画的显示
	}
	
	void ClosePanel()
	{
		UIManager.self.ShowPanel(UIManager.self.FairyInfoUI,false);
	}
}
