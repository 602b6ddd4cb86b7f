/*
 * Puzzle card and cash ticket panel. On enable it counts owned cards in four groups of four slots
 * and shows the 5, 15 and 30 ticket counts. Once all 16 slots are owned, the "get" button replaces
 * "go". It also closes any open SDK dialog when the app is paused.
 */
using UnityEngine;

public class PuzzleUI : MonoBehaviour {

	public GameObject puzzles;
	
	public GameObject tweenBoard;
	
	public UILabel pages;
	
	
	/// <summary>
	/// Assigned in Start, so it stays null until the panel's first Start has run.
	/// </summary>
	public static PuzzleUI self;
	
	public UILabel []puzzleNumLabels;
	
	public UILabel num5Label;
	public UILabel num15Label;
	public UILabel num30Label;
	
	public GameObject goBtn;
	public GameObject getBtn;
	
	void Start () {
		
		self=this;
	}
	
	
	void OnApplicationPause()
	{
		//程序被挂起  或是离开
		Debug.Log("捕捉到应用被挂起.");
		
		PlatformSDKManager.instance.aldeniaSdk.closeCurrentDialog();
		
		// Keeps the app running while unfocused after the dialog is closed.
		Application.runInBackground=true;
	}
	
	#region //按钮事件
	private void onUseButton()
	{
		
		UIManager.self.ShowPanel(UIManager.self.activityDesUI.gameObject.gameObject,true);
	}
	
	private void onGoClick()
	{
		//前往增加使用次数
		UIManager.self.ShowPanel(UIManager.self.activityDesUI.gameObject.gameObject,true);
	}
	
	
	
	
	
	private string getTicketStr()
	{
		// Builds a string such as "5_2,15_0,30_1" for 2, 0 and 1 tickets of the three values.
		string ticketStr=string.Empty;
		
		int s5=ItemDropMgr.GetTicket(5);
		int s15=ItemDropMgr.GetTicket(15);
		
		int s30=ItemDropMgr.GetTicket(30);
		
		ticketStr="5_"+s5+",15_"+s15+",30_"+s30;
		return ticketStr;
		
	}
	
	private void Fresh()
	{
		
		UpdatePage();
		updateCashTicket();
		}
	
	private void onGetClick()
	{
		
	}
	
	
	#endregion
	
	
	void OnEnable()
	{
		
	
		UpdatePage();
		
		updateCashTicket();
		
		
		
	}
	private void updateCashTicket()
	{
		num5Label.text=ItemDropMgr.GetTicket(5).ToString();
		num15Label.text=ItemDropMgr.GetTicket(15).ToString();
		num30Label.text=ItemDropMgr.GetTicket(30).ToString();
		
	}
	
	void Update () {
		}
	void UpdatePage()
	{
		
		int  max=4;
		
		int hasNum=0;
		int hasTotalNum=0;
		
		// Counts slots with a positive count, not copies: a group whose slots hold [2,0,1,0] shows
		// "2张".
		for(int i=0;i<max;i++)
		{
			
			hasNum=0;
			
			for(int k = 0; k< 4; k++)
			{
				if(ItemDropMgr.GetCard(i, k) >0)
				{
					hasNum++;
					hasTotalNum++;
				}
				
				
			}
			puzzleNumLabels[i].text=hasNum+"张";
		}
	
		
		// 16 is 4 groups × 4 slots, so "get" appears only when every slot is owned, and exactly
		// one of the two buttons is active.
		goBtn.SetActive(!(hasTotalNum>=16));
		getBtn.SetActive(hasTotalNum>=16);
	}
	
	// 设置碎片数据
	void UpdatePuzzle(Transform puzzle,PuzzleType type)
	{
		PuzzleData pd = PuzzleManager.self.GetPuzzleData(type);
		for(int i = 0;i<pd.MaxType;i++)
		{
			// Children must be named "1" to MaxType; each is shown only when that piece's count is
			// above zero.
			GameObject go = puzzle.FindChild((i+1).ToString()).gameObject;
			int pieceCount = pd.GetPuzzleNum(i);
			if(pieceCount > 0)
			{
				go.SetActive(true);
			}
			else
			{
				go.SetActive(false);
			}
		}
	}
	
	void OnClose()
	{
		UIManager.self.ShowPanel(gameObject,false);	
	}
}
