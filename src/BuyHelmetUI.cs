/*
 * In-run helmet shop. Each buy option spends diamonds only if the balance covers the price, then
 * adds helmets, closes the panel and sets the game back to Running. Cancelling also resumes the
 * run.
 */
using UnityEngine;

public class BuyHelmetUI : MonoBehaviour {

    public UILabel diamondNum;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        diamondNum.text = PlayerData.Diamond.ToString();
	}

    void OnBuy1()
    {
        // When the balance is too low, nothing happens and the panel stays open.
        if (PlayerData.Diamond >= 20)
        {
            PlayerData.self.AddDiamond(-20);
            PlayerData.self.AddItem(ItemType.Helmet, 1);
            UIManager.self.ShowPanel(this.gameObject, false);
            Master.gameState = GameState.Running;
        }
    }

    void OnBuy5()
    {
        if (PlayerData.Diamond >= 80)
        {
            PlayerData.self.AddDiamond(-80);
            // Paying 80 gives 6 helmets, compared with 1 helmet for 20 in OnBuy1.
            PlayerData.self.AddItem(ItemType.Helmet, 6);
            UIManager.self.ShowPanel(this.gameObject, false);
            Master.gameState = GameState.Running;
        }        
    }

    void OnBuy25()
    {
        if (PlayerData.Diamond >= 300)
        {
            PlayerData.self.AddDiamond(-300);
            // The 300-diamond pack gives 35 helmets and is the only option that also calls
            // PropManager.BuyHelmet.
            PlayerData.self.AddItem(ItemType.Helmet, 35);
            PropManager.self.BuyHelmet();
            UIManager.self.ShowPanel(this.gameObject, false);
            Master.gameState = GameState.Running;
        }
    }
    void OnCancel()
    {
        UIManager.self.ShowPanel(this.gameObject, false);
		Master.gameState = GameState.Running;
    }

    void OnAddDiamond()
    {

    }

	
}
