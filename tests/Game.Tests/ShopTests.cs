// J16-J20: the coin and diamond shop with carrier billing, the prop shop, roles, skills and the lottery wheel, and the
// branches they rest on: too little money, a refused charge, a paid charge, a role bought with each currency.
using System.Linq;
using Xunit;

public class ShopTests
{
    const string A = "UI Root/Camera/Anchor/";

    [Fact]
    public void CoinShopOpensFromTheWalletAndBillingRefusesItsCharges()
    {
        var game = new GameRun();
        string screen = game.Run("wait 10", "press BuyCoinPanel BuyCoin", "screen");
        Assert.Contains(A + "CoinShopUI/coinLabel: 1000", screen);
        game.Run("press CoinShopUI onBuyClick 1", "wait 2", "press CoinShopUI OnClose");
        Assert.Contains("PaymentJoy charge 2 failed", game.Log.ToString());
        // A locked role and Play: the tip offers it, and its melons being short, billing is asked and refuses.
        screen = game.Run("press MainUI OnRole", "key D", "wait 1.5", "press MainUI OnPlay", "screen");
        Assert.Contains("[paymentTipUI]", screen);
        screen = game.Run("press paymentTipUI OnSure", "wait 2", "screen");
        Assert.Contains("PaymentJoy charge 13 failed", game.Log.ToString());
        Assert.Contains(A + "MainUI/BuyCoinPanel/diamond: 20", screen);
        Assert.Contains(A + "MainUI/BuyCoinPanel/coin: 1000", screen);
        Assert.DoesNotContain("boughtRole", game.Prefs);
        Assert.DoesNotContain("totalPay", game.Prefs);
    }

    [Fact]
    public void APaidChargeGrantsItsGoods()
    {
        var game = new GameRun(before: g => g.Set("AndroidStubs.PaymentJoy", "Paid", true));
        string screen = game.Run("wait 10", "press BuyCoinPanel BuyDiamond", "press CoinShopUI onBuyClick 1", "wait 2", "screen");
        Assert.Contains(A + "CoinShopUI/diamondLabel: 80", screen);
        Assert.Contains(A + "CoinShopUI/coinLabel: 6000", screen);
        Assert.Contains("i totalPay=5", game.Prefs);
    }

    [Fact]
    public void PropShopSpendsDiamondsAndOpensTheCoinShopWhenShort()
    {
        // The mission stage whose third mission is "Buy 1 helmet".
        var game = new GameRun(before: g => g.Save("i curMissionId=5"));
        string screen = game.Run("wait 10", "press MainUI OnProp", "press PropUI BuyHelmet", "press PropUI BuyMagnet", "screen");
        Assert.Contains(A + "PropUI/helmetNum: 已有:1", screen);
        Assert.Contains(A + "PropUI/magnetNum: 已有:1", screen);
        Assert.Contains(A + "MainUI/BuyCoinPanel/diamond: 5", screen);
        Assert.DoesNotContain("[CoinShopUI]", screen);
        screen = game.Run("press PropUI BuyPlaytimeDouble", "screen");
        Assert.Contains("[CoinShopUI]", screen);
        Assert.Contains(A + "PropUI/playtimeDoubleCoinNum: 已有:0", screen);
        Assert.Contains(A + "MainUI/BuyCoinPanel/diamond: 5", screen);
        Assert.Contains("mission3/detail2: Buy 1 helmet(1/1)", game.Run("press CoinShopUI OnClose", "press PropUI OnClose", "press UICamera ShowMissionUI", "screen"));
    }

    [Fact]
    public void RolesBrowseAndTheFirstRoleGainsALifeFree()
    {
        var game = new GameRun();
        string screen = game.Run("wait 10", "press MainUI OnRole", "key D", "wait 1.5", "screen");
        Assert.Contains(A + "RoleUI/name2: Role 2", screen);
        Assert.Contains(A + "RoleUI/cost2/price2: 50/0", screen);
        screen = game.Run("swipe right", "wait 1.5", "swipe right", "wait 1.5", "press RoleUI OnUpgrade", "screen");
        Assert.Contains(A + "RoleUI/name2: Role 8", screen);
        Assert.DoesNotContain("at RoleUI.", game.Log.ToString());
        Assert.Contains(A + "UpgradeUI/price: 0", screen);
        screen = game.Run("press UpgradeUI OnUpgrade", "screen");
        Assert.DoesNotContain("[UpgradeUI]", screen);
        Assert.Contains("i curLife0=2", game.Prefs);
        // The UI camera's clip into the house shop shows it as it ends.
        Assert.Contains("[ShopUI]", game.Run("press UIManager SwitchToShop", "wait 1.5", "screen"));
        screen = game.Run("press ShopUI OnBack", "wait 2", "screen");
        Assert.DoesNotContain("[ShopUI]", screen);
        Assert.Contains("[MainUI]", screen);
    }

    [Fact]
    public void ARoleIsBoughtWithEachCurrency()
    {
        // A saved wallet, kept as the game keeps it: 50 melons, 80 peaches, 50000 coins, 140 diamonds.
        var game = new GameRun(before: g => g.Save("melonReg=50", "peachReg=80", "coinReg=50000", "diamondReg=140"));
        game.Run("wait 10", "press MainUI OnRole");
        for (int role = 1; role <= 4; role++) game.Run("press RoleUI NextRole", "wait 1.5", "press RoleUI OnBuy");
        string screen = game.Run("screen");
        Assert.Contains(A + "MainUI/BuyCoinPanel/coin: 0", screen);
        Assert.Contains(A + "MainUI/BuyCoinPanel/diamond: 90", screen);
        Assert.DoesNotContain("RoleUI/buyButton/price1", screen);
        string prefs = game.Prefs;
        Assert.All(new[] { 1, 2, 3, 4 }, role => Assert.Contains("i boughtRole" + role + "=1", prefs));
        Assert.DoesNotContain("PaymentJoy charge", game.Log.ToString());
    }

    [Fact]
    public void ARoleThatIsNotBoughtNeverRuns()
    {
        // Role 5 (locked) selected in the role panel, and a new start: Play offers it in place of running it.
        var game = new GameRun();
        game.Run("wait 10", "press MainUI OnRole");
        for (int role = 1; role <= 5; role++) game.Run("press RoleUI NextRole", "wait 1.5");
        game.Run("press RoleUI OnSelected", "press RoleUI OnClose", "wait 2");
        string screen = new GameRun(game.Data).Run("wait 10", "press MainUI OnPlay", "screen");
        Assert.Contains("[paymentTipUI]", screen);
        Assert.Contains("[MainUI]", screen);
        // The house shop, browsed to its last role (7, locked; the last step pressed twice) before the role panel ever
        // opened, selects that one.
        game = new GameRun();
        game.Run("wait 10");
        for (int role = 1; role <= 6; role++) game.Run("press selectRole OnNext", "wait 1.5");
        game.Run("press selectRole OnNext", "press selectRole OnNext", "wait 1.5");
        screen = game.Run("press selectRole OnSelect", "press UICamera ShowShopUI", "press ShopUI OnBack", "wait 2", "press MainUI OnPlay", "screen");
        Assert.True(game.Find("3DUIHouse/Roles/8").activeSelf);
        Assert.Contains("[paymentTipUI]", screen);
        Assert.DoesNotContain("Exception", game.Log.ToString());
    }

    [Fact]
    public void SkillsRiseToLevelFiveAndHoldAtTheNextStart()
    {
        var game = new GameRun();
        string screen = game.Run("wait 10", "press MainUI OnShop", "press MainUI OnSkill", "press SkillUI UpMagnet", "press SkillUI UpFlyer", "screen");
        Assert.Contains("SkillUI/skill1/buyBtn/price: 800", screen);
        Assert.Contains("SkillUI/skill2/buyBtn/price: 800", screen);
        Assert.Contains("SkillUI/skill3/buyBtn/price: 500", screen);
        screen = game.Run(Enumerable.Repeat("press SkillUI UpMagnet", 5).Append("screen").ToArray());
        Assert.DoesNotContain("skill1/buyBtn", screen);
        Assert.Contains("i magnetLevel=5", game.Prefs);
        screen = new GameRun(game.Data).Run("wait 10", "press MainUI OnShop", "press MainUI OnSkill", "screen");
        Assert.DoesNotContain("skill1/buyBtn", screen);
        Assert.Contains("SkillUI/skill2/buyBtn/price: 800", screen);
    }

    [Fact]
    public void LotterySpinsForCoinsThenFallsBackToBilling()
    {
        var game = new GameRun();
        game.Run("wait 10", "press MainUI OnLottery");
        // Random is seeded as the spin starts: it rolls the diamond's slot, and a stop angle near that slot's edge.
        game.Seed(29);
        string screen = game.Run("press LotteryUI OnStart", "wait 8", "screen");
        Assert.Contains(A + "LotteryUI/coinNum: 0", screen);
        Assert.Contains(A + "LotteryUI/awardInfo: 钻石+1", screen);
        game.Run("press LotteryUI OnStart", "wait 2");
        Assert.Contains("PaymentJoy charge 12 failed", game.Log.ToString());
    }

    [Fact]
    public void ALotterySpinCutShortByClosingThePanelPaysWhenItOpensAgain()
    {
        var game = new GameRun();
        game.Run("wait 10", "press MainUI OnLottery");
        game.Seed(29);
        // The panel closes while the needle creeps round to the diamond's slot, and opens again.
        string screen = game.Run("press LotteryUI OnStart", "wait 3.8", "press LotteryUI OnClose", "press MainUI OnLottery", "wait 5", "screen");
        Assert.Contains(A + "LotteryUI/awardInfo: 钻石+1", screen);
        game.Run("press LotteryUI OnStart", "wait 2");
        Assert.Contains("PaymentJoy charge 12 failed", game.Log.ToString());
    }
}
