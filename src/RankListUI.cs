/*
 * Shows the top three rank entries saved in PlayerPrefs under "rank1" to "rank3", re-reading them
 * every frame. On enable it replays the slide-in tween. Its buttons switch to the main menu or the
 * mission screen.
 */
using UnityEngine;

public class RankListUI : MonoBehaviour {
	
	public GameObject rank1;
	public GameObject rank2;
	public GameObject rank3;
	

	private static int MaxRank=10;
	/// <summary>
	/// Used when a rank key is missing: role 1, pet 1, score 0.
	/// </summary>
	private static string defalutRankData="1_1_0";
	
	private int[] scores;
	
	public GameObject tweenBoard	;
	
	void Start () {
	
		
	
		
	}
	
	void OnEnable()
	{
		
		TweenPosition tp=tweenBoard.GetComponent<TweenPosition>();
		tp.Reset();
		tp.enabled=true;
		
		
	
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
		SetRankData(rank1,1);
		SetRankData(rank2, 2);
		SetRankData(rank3, 3);
	}
	
	void SetRankData(GameObject rankObject,int rank)
	{
		//datas存放 role,pet,score,day
		
		string[] datas=PlayerPrefs.GetString("rank"+rank,defalutRankData).Split('_');
		string role=datas[0];
		string pet=datas[1];
		string score=datas[2];
		rankObject.transform.FindChild("RoleIcon").GetComponent<UISprite>().spriteName="role"+role;
		
		rankObject.transform.FindChild("score").GetComponent<UILabel>().text=score;
		// The label reads "第N名", e.g. rank 2 gives "第2名".
		rankObject.transform.FindChild("rank").GetComponent<UILabel>().text="第"+rank.ToString()+"名";
	}
	
	#region  //button事件
	
	private void OnBack()
	{
		UIManager.self.ShowPanel(UIManager.self.RankListUI,false);
		UIManager.self.ShowPanel(UIManager.self.MainUI,true);
	}
	
	
	private void OnMission()
	{
		UIManager.self.ShowPanel(UIManager.self.RankListUI,false);
		UIManager.self.ShowPanel(UIManager.self.MissionUI,true);
	}
	
	#endregion
}
