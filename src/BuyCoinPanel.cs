/*
 * Copies the coin and diamond balances from PlayerData into the labels every frame. Both buy
 * actions open the same CoinShopUI panel.
 */
using UnityEngine;

public class BuyCoinPanel : MonoBehaviour {

    public UILabel coin;
    public UILabel diamond;

	// Update is called once per frame
	void Update () {
        coin.text = PlayerData.Coin.ToString();
        diamond.text = PlayerData.Diamond.ToString();
	}

    void BuyCoin()
    {
        Debug.Log("BuyCoinPanel:BuyCoin");
        UIManager.self.ShowPanel(UIManager.self.CoinShopUI, true);
    }

    void BuyDiamond()
    {
        UIManager.self.ShowPanel(UIManager.self.CoinShopUI, true);
    }
}
