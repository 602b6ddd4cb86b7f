/*
 * Shows and buys life upgrades for the current role. Update redraws every frame from
 * RoleManager.self's CurLifes and MaxLifes at roleId: bars fill by lives over 5, sprites come from
 * spriteNames at lives minus one, and while below the maximum the next level and its price are
 * previewed; at the maximum the buttons give way to a max marker. OnUpgrade applies the same level
 * rules as the price text.
 */
using UnityEngine;

public class UpgradeUI : MonoBehaviour
{
    public UILabel price;
    public UISprite stars;
    public UISprite curLife;
    public UISprite maxLife;
    public UISprite addSprite;
    public UISprite add1Sprite;
    public UISprite nextstars;
    public UISprite nextcurLife;
    public UISprite nextmaxLife;
    public UISprite nextaddSprite;
    public UISprite nextadd1Sprite;
    public UISprite priceIcon;
    public GameObject upButtons;
    public GameObject maxSprite;

    /// <summary>
    /// Indexed by life level minus one, so indices stay valid only for levels 1 to 5.
    /// </summary>
    string[] spriteNames = {"4012","4012","4009","4010","4011"};
    /// <summary>
    /// Price shown for upgrading from the level used as index.
    /// </summary>
    int[] prices = {0,5,3,50,80 };

    void Start () {
    }

    void OnEnable ()
    {
    }

    void Update ()
    {
        // With 3 lives the fill is 3 / 5 = 0.6.
        stars.fillAmount = (RoleManager.self.CurLifes[RoleManager.self.roleId] / 5.0f);
        curLife.fillAmount = RoleManager.self.CurLifes[RoleManager.self.roleId] / 5.0f;
        maxLife.fillAmount = RoleManager.self.MaxLifes[RoleManager.self.roleId] / 5.0f;
        addSprite.spriteName = spriteNames[RoleManager.self.CurLifes[RoleManager.self.roleId]-1];
        addSprite.MakePixelPerfect();
        add1Sprite.spriteName = spriteNames[RoleManager.self.CurLifes[RoleManager.self.roleId] - 1];
        add1Sprite.MakePixelPerfect();
        if (RoleManager.self.CurLifes[RoleManager.self.roleId] < RoleManager.self.MaxLifes[RoleManager.self.roleId])
        {
            nextstars.fillAmount = (RoleManager.self.CurLifes[RoleManager.self.roleId]+1) / 5.0f;
            nextcurLife.fillAmount = (RoleManager.self.CurLifes[RoleManager.self.roleId]+1) / 5.0f;
            // The next level's sprite is spriteNames[cur], the entry one past the current one.
            nextaddSprite.spriteName = spriteNames[RoleManager.self.CurLifes[RoleManager.self.roleId]];
            nextaddSprite.MakePixelPerfect();
            nextadd1Sprite.spriteName = spriteNames[RoleManager.self.CurLifes[RoleManager.self.roleId]];
            nextadd1Sprite.MakePixelPerfect();
            upButtons.SetActive(true);
            maxSprite.SetActive(false);
            // Role 0 at level 1 shows a free upgrade; any role at level 2 shows a fixed text price
            // with no diamond icon; other levels read prices, so level 3 shows 50 with the icon.
            if (RoleManager.self.roleId == 0 && RoleManager.self.CurLifes[RoleManager.self.roleId] == 1)
            {
                price.text = "0";
            }
            else if (RoleManager.self.CurLifes[RoleManager.self.roleId] == 2)
            {
                price.text = "3元";
                priceIcon.gameObject.SetActive(false);
            }
            else
            {
                price.text = prices[RoleManager.self.CurLifes[RoleManager.self.roleId]].ToString();
                priceIcon.gameObject.SetActive(true);
            }
            
        }
        else
        {
            // At the maximum the preview repeats the maximum level instead of a next one.
            nextstars.fillAmount = (RoleManager.self.MaxLifes[RoleManager.self.roleId]) / 5.0f;
            nextcurLife.fillAmount = (RoleManager.self.MaxLifes[RoleManager.self.roleId]) / 5.0f;
            nextaddSprite.spriteName = spriteNames[RoleManager.self.MaxLifes[RoleManager.self.roleId] - 1];
            nextaddSprite.MakePixelPerfect();
            nextadd1Sprite.spriteName = spriteNames[RoleManager.self.MaxLifes[RoleManager.self.roleId] - 1];
            nextadd1Sprite.MakePixelPerfect();
            upButtons.SetActive(false);
            maxSprite.SetActive(true);
        }
        nextmaxLife.fillAmount = RoleManager.self.MaxLifes[RoleManager.self.roleId] / 5.0f;
        priceIcon.spriteName = "xr-zuanshi";
    }

    void OnClose ()
    {
        UIManager.self.ShowPanel (this.gameObject, false);
        // Re-enables the RoleUI component after hiding this panel.
        UIManager.self.RoleUI.GetComponent<RoleUI> ().enabled = true;
    }

    void OnUpgrade ()
    {
        // The free case upgrades and closes the panel at once.
        if (RoleManager.self.roleId == 0 && RoleManager.self.CurLifes[RoleManager.self.roleId] == 1)
        {
            RoleManager.self.UpCurLife(RoleManager.self.roleId);
            OnClose();
        }
        else if (RoleManager.self.CurLifes[RoleManager.self.roleId] < RoleManager.self.MaxLifes[RoleManager.self.roleId])
        {
            // Level 1 costs 5 diamonds, matching prices[1]; without enough, the charge page opens
            // instead.
            if (RoleManager.self.CurLifes[RoleManager.self.roleId] == 1)
            {
                if (PlayerData.Diamond >= 5)
                {
                    PlayerData.self.AddDiamond(-5);
                    RoleManager.self.UpCurLife(RoleManager.self.roleId);
                }
                else
                {
                    PlayerData.self.openChargePage();
                }
                
            }
            else if (RoleManager.self.CurLifes[RoleManager.self.roleId] > 1)
            {
                // Above level 1 the upgrade goes through a payment request numbered 7 plus the
                // current level, so 9 at level 2.
                PaymentManagerDemo.instance.onPayEquips(7+RoleManager.self.CurLifes[RoleManager.self.roleId]);
            }
        }
    }

    void OnUpgradeMax ()
    {
        PaymentManagerDemo.instance.onPayEquips(7);
    }
}
