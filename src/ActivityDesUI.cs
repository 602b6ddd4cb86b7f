/*
 * Shows the player's ID from the SDK, hides the go button, then asks the SDK for event info.
 * refresh reads a JSON reply and replaces the ID when the reply has a uid that is not empty and
 * not zero. It shows the button only when isshow is "1". The button sends the player's ticket
 * counts to openOldRank.
 */
using UnityEngine;
using LitJson;
public class ActivityDesUI : MonoBehaviour {

    public GameObject[] imgs;
    private int curImg = -1;
    public UILabel desLabel;
    public UILabel gameIdLabel;
    public GameObject goBtn;


    public void OnEnable() {
        this.gameObject.SetActive (true);
		
		gameIdLabel.gameObject.SetActive (true);
		var uid = PlatformSDKManager.instance.aldeniaSdk.uid;
		
		// When the SDK has no uid yet, the label shows a failure text in place of the ID.
		if (uid == null){
			uid = "获取失败";
		}
		gameIdLabel.text = "游戏ID:" + uid;
		goBtn.SetActive (false);

		PlatformSDKManager.instance.aldeniaSdk.getRechangeInfo(string.Empty, 0, 0);  

    }

    public void refresh(string backStr)
    {
        try{
            JsonData info = JsonMapper.ToObject(backStr);
            info = info["data"];
            Debug.Log("ActivityInfo:"+info+"");

			// Joining with empty strings turns each JsonData node into its text. Any parse or
			// lookup failure goes to the catch and leaves the label and button as OnEnable set
			// them.
			string desStr = "" + info["des"] + "";

			string isshow = "" + info["isshow"] + "";

            Debug.Log("desStr:"+desStr);
         
            if (info.ContainsKey("uid") && info["uid"] != null && "" + info["uid"] + "" != "0" && "" + info["uid"] + "" != string.Empty)
            {
                gameIdLabel.text = "游戏ID:" + info["uid"] + "";
            }

			if (isshow == "1")
			{
				goBtn.SetActive (true);
			}
			else 
			{
				goBtn.SetActive (false);
			}

        }
        catch {
            Debug.Log("des rechangeInfo failt.");
        }
    }

    private int getCardCount()
    {
        int count = 0;
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (ItemDropMgr.GetCard(i, j) > 0)
                {
                    count++;
                }
            }
        }
        return count;
    }

    public void onGoClick()
    {
        PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr());
    }

    private string getTicketStr()
    {
        string str = string.Empty;
        int tickets5 = ItemDropMgr.GetTicket(5);
        int tickets15 = ItemDropMgr.GetTicket(15);
        int tickets30 = ItemDropMgr.GetTicket(30);
        // With 2, 0 and 7 tickets for 5, 15 and 30, the result is 5_2,15_0,30_7.
        str = "5_"+tickets5+",15_"+tickets15+",30_"+tickets30;
        return str;
    }

    private void OnClose()
    {
        UIManager.self.ShowPanel(this.gameObject, false);
    }

    public void OnCancel()
    {
        UIManager.self.ShowPanel(this.gameObject, false);
    }
}
