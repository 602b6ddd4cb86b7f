/*
 * Coin and diamond shop. On opening, it shows the big-charge option only when the payment SDK
 * reports isCM. If the pet model is shown, it hides it and saves its positions in FairyManager.
 * Buttons turn their object name into a pay id for onPayEquips, and Update refreshes the balances.
 * On closing, the pet is shown again if the fairy info panel is still up.
 */
using UnityEngine;

public class CoinShopUI : MonoBehaviour {

    public UILabel coinLabel;
    public UILabel diamondLabel;
    public GameObject bigCharge;
    public static CoinShopUI self;

	void Start () {
	
	}

    void Awake()
    {
        // self points to the most recently awakened instance, so other code can reach it.
        self = this;
    }

    void OnEnable()
    {
        Debug.Log("CoinShopUI:OnEnable");
        bigCharge.SetActive(PaymentManagerDemo.instance.paymentSdk.isCM);
        Debug.Log("CoinShopUI:OnEnable1");

        if (FairyManager.self.petParentTrans.gameObject.activeSelf)
        {
            Debug.Log("fadf");
            FairyManager.self.pos0 = FairyManager.self.petParentTrans.localPosition;
            FairyManager.self.pos1 = PetModels.self.targetPos;
            FairyManager.self.petParentTrans.gameObject.SetActive(false);
        }
        Debug.Log("CoinShopUI:OnEnable2");
    }

    void onBuyClick(GameObject obj)
    {
        int payId = 0;
        switch (obj.name)
        {
            // Names 1 and 2 swap to pay ids 2 and 1, and name 6 maps to 12. Any other name leaves
            // payId at 0, so nothing is bought.
            case "1": payId = 2; break;
            case "2": payId = 1; break;
            case "3": payId = 3; break;
            case "4": payId = 4; break;
            case "5": payId = 5; break;
            case "6": payId = 12; break;
        }

        if (payId == 0)
        {
            return;
        }
        PaymentManagerDemo.instance.onPayEquips(payId);
    }

	void Update () {
        coinLabel.text = PlayerData.Coin.ToString();
        diamondLabel.text = PlayerData.Diamond.ToString();
	}

    void OnClose()
    {
        UIManager.self.ShowPanel(this.gameObject, false);
        if (!FairyManager.self.petParentTrans.gameObject.activeSelf && UIManager.self.FairyInfoUI.activeSelf)
        {
            FairyManager.self.isClose = true;
            FairyManager.self.petParentTrans.gameObject.SetActive(true);
        }
    }
}
