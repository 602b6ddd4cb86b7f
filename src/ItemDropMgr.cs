/*
 * Keeps the player's reward counts in PlayerPrefs and rolls the rewards for each treasure chest
 * opened during a level. OpenBox is the entry point. It always adds coins, then uses the
 * owned-card count and the level odds to grant cards, coupons, food, power-ups or event items.
 * Each grant is saved at once and queued by AddAnim into two shared static lists. LevelInit must
 * run at level start to clear those lists and reset the chest counter; AddBox raises the counter
 * and InitActivity switches to event odds. The queued results reach the caller's IOpenBox.ShowAnim
 * through CallGame, either directly or, when the last card needs the server, after ServerCallback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 开宝箱
/// </summary>
public class ItemDropMgr
{
    #region 钱 果子 桃子 优惠券
    /// <summary>
    /// Coin, melon and peach counts are stored as strings passed through MD5Code.Encode and read
    /// back through MD5Code.Decode and int.Parse. A missing melon or peach key reads as the encoded
    /// "0", so its getter returns 0; coins are read through PlayerData.Coin (a new wallet holds 1000).
    /// </summary>
    private const string money_key = "coinReg";
    private const string melon_key = "melonReg";
    private const string peach_key = "peachReg";
    /// <summary>
    /// Ticket and event keys get "_" and a type number appended, e.g. ticket_key_15 for the 15
    /// coupon, so each type is a separate PlayerPrefs entry.
    /// </summary>
    private const string ticket_key = "ticket_key";
    private const string activity_key = "activity_key";
    public static void SetMoney(int value)
    {
        PlayerPrefs.SetString(money_key, MD5Code.Encode(value.ToString()));
    }
    public static int GetMoney()
    {
        return PlayerData.Coin;
    }
    public static void SetMelon(int value)
    {
        PlayerPrefs.SetString(melon_key, MD5Code.Encode(value.ToString()));
    }
    public static int GetMelon()
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(melon_key, MD5Code.Encode("0"))));
    }
    public static void SetPeach(int value)
    {
        PlayerPrefs.SetString(peach_key, MD5Code.Encode(value.ToString()));
    }
    public static int GetPeach()
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(peach_key, MD5Code.Encode("0"))));
    }
    /// <summary>
    /// type is the coupon face value from couponTable (5, 15 or 30), not an index.
    /// </summary>
    public static void SetTicket(int type, int value)
    {
        PlayerPrefs.SetString(ticket_key + "_" + type, MD5Code.Encode(value.ToString()));
    }
    public static int GetTicket(int type)
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(ticket_key + "_" + type, MD5Code.Encode("0"))));
    }
    /// <summary>
    /// type is the event id set by InitActivity.
    /// </summary>
    public static void SetActivity(int type, int value)
    {
        PlayerPrefs.SetString(activity_key + "_" + type, MD5Code.Encode(value.ToString()));
    }
    public static int GetActivity(int type)
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(activity_key + "_" + type, MD5Code.Encode("0"))));
    }
    #endregion

    #region 卡片
    /// <summary>
    /// Cards form a 4 by 4 grid, 16 in all. Each cell stores 1 once owned and 0 otherwise, under
    /// the key card_key_type_index.
    /// </summary>
    private const int card_type_max = 4;
    private const int card_index_max = 4;
    private const string card_key = "card_key";
    public static void SetCard(int type, int index, int value)
    {
        PlayerPrefs.SetString(card_key + "_" + type + "_" + index, MD5Code.Encode(value.ToString()));
    }

    public static int GetCard(int type, int index)
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(card_key + "_" + type + "_" + index, MD5Code.Encode("0"))));
    }
    #endregion

    #region 道具
    /// <summary>
    /// Unlike the other counts, helmet and magnet counts are plain PlayerPrefs ints; a missing key
    /// reads as 0.
    /// </summary>
    private const string helmet_key = "helmetNum";
    private const string magnet_key = "magnetNum";
    public static void SetHelmet(int value)
    {
        PlayerPrefs.SetInt(helmet_key, value);
    }
    public static int GetHelmet()
    {
        return PlayerPrefs.GetInt(helmet_key);
    }
    public static void SetMagnet(int value)
    {
        PlayerPrefs.SetInt(magnet_key, value);
    }
    public static int GetMagnet()
    {
        return PlayerPrefs.GetInt(magnet_key);
    }
    #endregion

    #region 食物
    private const string food_honey_key = "foodHoneyReg";
    private const string food_apple_key = "foodAppleReg";
    /// <summary>
    /// Counts every apple ever granted by DropFood and is only raised there. It selects the
    /// foodDropTable row, so apple odds shrink as this total grows.
    /// </summary>
    private const string food_apple_total_key = "foodAppleTotalReg";

    public static void SetFoodHoney(int value)
    {
        PlayerPrefs.SetString(food_honey_key, MD5Code.Encode(value.ToString()));
    }
    /// <summary>
    /// A player with no stored honey count starts with 5, not 0.
    /// </summary>
    public static int GetFoodHoney()
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(food_honey_key, MD5Code.Encode("5"))));
    }
    public static void SetFoodApple(int value)
    {
        PlayerPrefs.SetString(food_apple_key, MD5Code.Encode(value.ToString()));
    }
    public static int GetFoodApple()
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(food_apple_key, MD5Code.Encode("0"))));
    }
    public static void SetFoodAppleTotal(int value)
    {
        PlayerPrefs.SetString(food_apple_total_key, MD5Code.Encode(value.ToString()));
    }
    public static int GetFoodAppleTotal()
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(food_apple_total_key, MD5Code.Encode("0"))));
    }
    #endregion

    #region 外部管理
    /// <summary>
    /// 1-based number of the chest now being opened. It is compared against the first column of
    /// every drop table to pick the row.
    /// </summary>
    private static int ownBox = 1;//第1个宝箱

    /// <summary>
    /// Call at level start. It clears the queued reward animations and restarts chest numbering at
    /// 1, so the next chest uses the first table rows.
    /// </summary>
    public static void LevelInit()
    {
        animIconList.Clear();
        animTipList.Clear();
        ownBox = 1;//第1个宝箱
    }
    #endregion

    #region 被引用函数
    /// <summary>
    /// Parallel lists filled by AddAnim. Each animIconList entry is {animation index, amount, new
    /// total}, and the matching animTipList entry is its message. CallGame does not clear them, so
    /// ShowAnim receives every reward queued since the last LevelInit.
    /// </summary>
    private static List<string> animTipList = new List<string>();
    private static List<int[]> animIconList = new List<int[]>();
    //活动商品
    private static int activityId = 0;
    /// <summary>
    /// Cap on the stored count of one event item; DropActivity adds nothing once this is reached.
    /// </summary>
    private static int activityCountMax = 30;
    //开宝箱率
    private static int boxDropTable = 50;
    //开商品率
    private static int[][] goodsDropTable = 
    {
        new int[] { 4, 10, 50 },
        new int[] { 8, 30, 60 },
        new int[] { 12, 60, 70 },
        new int[] { 16, 80, 70 },
        new int[] { 20, 90, 70 },
        new int[] { 9999, 100, 70 },
    };
    private static int[][] normalGoodsDropTable = goodsDropTable;
    /// <summary>
    /// Same layout as goodsDropTable: {highest chest number for the row, percent chance of a goods
    /// roll, percent chance that the roll is a card attempt rather than the other reward}. Rows are
    /// scanned in order and the first row with ownBox at most column 0 is used; the 9999 row
    /// catches every later chest.
    /// </summary>
    private static int[][] activityGoodsDropTable = 
    {
        new int[] { 4, 20, 10 },
        new int[] { 8, 60, 20 },
        new int[] { 12, 80, 30 },
        new int[] { 16, 90, 40 },
        new int[] { 20, 90, 50 },
        new int[] { 9999, 100, 70 },
    };
    //道具物品
    private static int[][] itemDropTable = 
    {
        new int[] { 4, 0, 25, 25, 25, 25 },
        new int[] { 8, 70, 35, 35, 20, 10 },
        new int[] { 12, 80, 40, 40, 10, 10 },
        new int[] { 16, 90, 30, 20, 20, 30 },
        new int[] { 20, 100, 10, 10, 40, 40 },
        new int[] { 9999, 100, 10, 10, 40, 40 },
    };
    //券物品
    private static int[] couponTable = { 5, 15, 30 };
    //卡物品表
    private static int[] cardDropTable = { 100, 90, 80, 80, 80, 70, 70, 70, 60, 60, 60, 50, 50, 50, 30, 30 };
    //钱物品表
    private static int[][] moneyDropTable = 
    {
        new int[] { 4, 50, 100 },
        new int[] { 8, 100, 300 },
        new int[] { 12, 300, 500 },
        new int[] { 15, 500, 1000 },
        new int[] { 9999, 1000, 2000 },
    };
    //动画名称表
    private static string[] animNameList = { "熊大卡", "熊二卡", "光头强卡", "枪卡", "西瓜", "桃子", "磁铁", "安全帽", "金币", "5元购物券", "15元购物券", "30元购物券", "活动道具", "苹果", "蜂蜜", };
    //食物表
    private static int[][] foodTotalDropTable = 
    {
        new int[] { 5, 10 },
        new int[] { 10, 30 },
        new int[] { 15, 40 },
        new int[] { 20, 50 },
        new int[] { 9999, 60 },
    };
    /// <summary>
    /// Rows are {highest lifetime apple total, apple percent, honey percent}, and the remainder
    /// gives nothing. Example: a total of 7 uses {10, 90, 10}, so a roll of 0-89 gives an apple and
    /// 90-99 gives honey. foodTotalDropTable rows are {highest chest number, percent chance to try
    /// food at all}.
    /// </summary>
    private static int[][] foodDropTable = 
    {
        new int[] { 5, 100, 0 },
        new int[] { 10, 90, 10 },
        new int[] { 30, 80, 20 },
        new int[] { 100, 70, 30 },
        new int[] { 200, 60, 30 },
        new int[] { 400, 50, 30 },
        new int[] { 9999, 40, 30 },
    };

    //初始化活动
    public static void InitActivity(int idVal)
    {
        // A positive id also replaces goodsDropTable with the event table. A later call with 0 or
        // less puts the normal table back.
        activityId = idVal;
        if (activityId > 0)
        {
            goodsDropTable = activityGoodsDropTable;
        }
        else
        {
            goodsDropTable = normalGoodsDropTable;
        }
    }

    public static bool IsDropBox()
    {
        // Random.Range with ints excludes the upper bound, so the roll is 0-99 and the chance is
        // boxDropTable percent, here 50.
        return (Random.Range(0, 100) < boxDropTable);
    }

    public static void AddBox()
    {
        // Raises the chest number so the next OpenBox reads later table rows.
        ownBox++;
    }

    //获得宝箱的数量
    public static int GetBoxCount()
    {
        return ownBox;
    }

    //服务器返回值
    public static void ServerCallback(bool value)
    {
        // Resumes an OpenBox that stopped at the last card. true grants it via DropCard, and in
        // either case CallGame shows the queued rewards and drops the callback.
        if (value)
        {
            DropCard();
        }
        CallGame();
    }

    //开宝箱
    private static IOpenBox openBoxCallback;
    /// <summary>
    /// Coins are always rolled. With no cards yet, the chest gives one card and one coupon.
    /// Otherwise up to two slots are filled in this order: event goods (event mode only), food,
    /// item, then normal goods (outside event mode only).
    /// </summary>
    public static void OpenBox(IOpenBox value)
    {
        bool isNormal = true;
        openBoxCallback = value;
        DropMoney();
        // Counted once before any drop, so a card granted earlier in this call changes neither the
        // odds nor the last-card check.
        int cardCount = GetCardCount();
        if (cardCount == 0)
        {
            DropCard();
            DropCoupon();
        }
        else
        {
            // Reward slots left after coins; each successful event goods, food or item roll uses
            // one.
            int goodsNum = 2;
            if (activityId > 0)
            {
                // Only the first row whose column 0 is at least ownBox is used; the break after it
                // runs even when the rolls fail.
                foreach (int[] o in activityGoodsDropTable)
                {
                    if (ownBox <= o[0])
                    {
                        if (Random.Range(0, 100) < o[1])
                        {
                            // The slot is used as soon as this roll passes, even if the card
                            // attempt that follows grants nothing.
                            goodsNum--;
                            if (Random.Range(0, 100) < o[2])
                            {
                                if (cardCount < (card_type_max * card_index_max))
                                {
                                    // With 15 of 16 cards owned, the final card goes through
                                    // SendCardToServer instead of DropCard, and CallGame is left
                                    // to ServerCallback.
                                    if (cardCount == ((card_type_max * card_index_max) - 1))
                                    {
                                        isNormal = false;
                                        openBoxCallback.SendCardToServer();
                                    }
                                    else
                                    {
                                        // cardDropTable gives the chance by number of owned cards,
                                        // from 100 percent with none down to 30. For example, with
                                        // 5 cards owned the roll must be under 70.
                                        if (Random.Range(0, 100) < cardDropTable[cardCount])
                                        {
                                            DropCard();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                DropActivity();
                            }
                        }
                        break;
                    }
                }
            }
            // Food is tried before items; a failed food roll leaves the slot for an item.
            if (goodsNum > 0)
            {
                if (DropFood())
                {
                    goodsNum--;
                }
            }
            if (goodsNum > 0)
            {
                if (DropItem())
                {
                    goodsNum--;
                }
            }
            // Normal goods run only outside event mode and do not reduce goodsNum. A passing roll
            // gives a card attempt or a coupon.
            if ((goodsNum > 0) && (activityId <= 0))
            {
                foreach (int[] o in goodsDropTable)
                {
                    if (ownBox <= o[0])
                    {
                        if (Random.Range(0, 100) < o[1])//1 = 商品
                        {
                            if (Random.Range(0, 100) < o[2])//2 = 卡
                            {
                                if (cardCount < (card_type_max * card_index_max))
                                {
                                    if (cardCount == ((card_type_max * card_index_max) - 1))
                                    {
                                        isNormal = false;
                                        openBoxCallback.SendCardToServer();
                                    }
                                    else
                                    {
                                        if (Random.Range(0, 100) < cardDropTable[cardCount])
                                        {
                                            DropCard();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                DropCoupon();
                            }
                        }
                        break;
                    }
                }
            }
        }
        // When the server path was taken, the rewards stay queued until ServerCallback calls
        // CallGame.
        if (isNormal)
        {
            CallGame();
        }
    }

    //随机钱
    private static void DropMoney()
    {
        // moneyDropTable rows are {highest chest number, minimum coins, upper bound excluded}. For
        // example, chest 3 uses {4, 50, 100} and gains 50 to 99 coins. money stays 0 if no row
        // matches.
        int money = 0;
        foreach (int[] m in moneyDropTable)
        {
            if (ownBox <= m[0])
            {
                money = Random.Range(m[1], m[2]);
                break;
            }
        }
        if (money > 0)
        {
            ItemDropMgr.SetMoney(ItemDropMgr.GetMoney() + money);
            AddAnim(8, money, ItemDropMgr.GetMoney());
        }
    }

    //随机物品
    private static bool DropItem()
    {
        // itemDropTable rows are {highest chest number, percent chance of any item, then weights
        // for melon, peach, magnet and helmet}. An index of 0 means nothing dropped; the first
        // row's 0 percent means chests 1 to 4 never give items.
        int index = 0;
        foreach (int[] m in itemDropTable)
        {
            if (ownBox <= m[0])
            {
                if (Random.Range(0, 100) < m[1])
                {
                    int total = 0;
                    int value = Random.Range(0, 100);
                    // Walks the cumulative weights, which add up to 100 in every row. With row {8,
                    // 70, 35, 35, 20, 10} and a roll of 75, the running total passes 35 and 70 and
                    // stops at 90, so index is 3, a magnet.
                    for (int i = 2; i < 6; i++)
                    {
                        total += m[i];
                        if (value < total)
                        {
                            index = i - 1;
                            break;
                        }
                    }
                }
                break;
            }
        }
        if (index == 0)
        {
            return false;
        }
        switch (index)
        {
            case 1:
                ItemDropMgr.SetMelon(ItemDropMgr.GetMelon() + 1);
                AddAnim(4, 1, ItemDropMgr.GetMelon());
                break;
            case 2:
                ItemDropMgr.SetPeach(ItemDropMgr.GetPeach() + 1);
                AddAnim(5, 1, ItemDropMgr.GetPeach());
                break;
            case 3:
                ItemDropMgr.SetMagnet(ItemDropMgr.GetMagnet() + 1);
                AddAnim(6, 1, ItemDropMgr.GetMagnet());
                break;
            case 4:
                ItemDropMgr.SetHelmet(ItemDropMgr.GetHelmet() + 1);
                AddAnim(7, 1, ItemDropMgr.GetHelmet());
                break;
        }
        return true;
    }

    //随机活动
    private static void DropActivity()
    {
        // At activityCountMax nothing is added and no animation is queued.
        int count = ItemDropMgr.GetActivity(activityId);
        if (count < activityCountMax)
        {
            ItemDropMgr.SetActivity(activityId, count + 1);
            AddAnim(12, 1, ItemDropMgr.GetActivity(activityId));
        }
    }

    //随机优惠券（特价包）
    private static void DropCoupon()
    {
        // Picks 5, 15 or 30 with equal odds; with this table the type > 0 test always passes.
        int type = couponTable[Random.Range(0, couponTable.Length)];
        if (type > 0)
        {
            ItemDropMgr.SetTicket(type, ItemDropMgr.GetTicket(type) + 1);
            // Maps the face value to animation index 9, 10 or 11. The total shown counts coupons
            // of every value combined.
            if (type == 5)
            {
                AddAnim(9, 1, GetCouponCount());
            }
            else if (type == 15)
            {
                AddAnim(10, 1, GetCouponCount());
            }
            else if (type == 30)
            {
                AddAnim(11, 1, GetCouponCount());
            }
        }
    }

    //随机卡
    private static void DropCard()
    {
        // Collects every unowned card, packing the type above bit 8 and the index in the low bits
        // (type 2, index 3 becomes 515). One is then picked uniformly and marked owned.
        List<int> cardIndexList = new List<int>();
        //卡
        for (int i = 0; i < card_type_max; i++)
        {
            for (int j = 0; j < card_index_max; j++)
            {
                if (ItemDropMgr.GetCard(i, j) == 0)
                {
                    cardIndexList.Add((i << 8) | j);
                }
            }
        }
        int index = cardIndexList[Random.Range(0, cardIndexList.Count)];
        int type = index >> 8;
        // Masking with 0xF keeps the low four bits, enough for indexes 0 to 3.
        int subIndex = index & 0xF;
        ItemDropMgr.SetCard(type, subIndex, 1);
        // Card types 0 to 3 map to animation indexes 0 to 3; the total shown is all cards owned.
        switch (type)
        {
            case 0:
                AddAnim(0, 1, GetCardCount());
                break;
            case 1:
                AddAnim(1, 1, GetCardCount());
                break;
            case 2:
                AddAnim(2, 1, GetCardCount());
                break;
            case 3:
                AddAnim(3, 1, GetCardCount());
                break;
        }
    }

    //掉食物
    private static bool DropFood()
    {
        // Works in two stages. The chest number picks the chance to try food, then the lifetime
        // apple total picks the apple-versus-honey row. Returns true only when something was
        // granted, and honey does not raise the apple total.
        foreach (int[] o in foodTotalDropTable)
        {
            if (ownBox <= o[0])
            {
                if (Random.Range(0, 100) < o[1])
                {
                    int total = ItemDropMgr.GetFoodAppleTotal();
                    foreach (int[] f in foodDropTable)
                    {
                        if (total <= f[0])
                        {
                            int appleRad = Random.Range(0, 100);
                            if (appleRad < f[1])
                            {
                                ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() + 1);
                                ItemDropMgr.SetFoodAppleTotal(total + 1);
                                AddAnim(13, 1, ItemDropMgr.GetFoodApple());
                                return true;
                            }
                            else if (appleRad < (f[1] + f[2]))
                            {
                                ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + 1);
                                AddAnim(14, 1, ItemDropMgr.GetFoodHoney());
                                return true;
                            }
                            else
                            {
                                // A roll above both the apple and honey percents gives nothing,
                                // and the break ends the row scan.
                                break;
                            }
                        }
                    }
                }
                break;
            }
        }
        return false;
    }
    
    //回调
    private static void CallGame()
    {
        // The callback is null after the first call, so a second CallGame for the same chest does
        // nothing.
        if (openBoxCallback != null)
        {
            openBoxCallback.ShowAnim(animIconList.ToArray(), animTipList.ToArray());
            openBoxCallback = null;
        }
    }

    //添加动画
    private static void AddAnim(int index, int num, int totalNum)
    {
        // index selects both the animNameList entry and the matching AnimType value; the message
        // shows the name, the amount and the new total.
        animIconList.Add(new int[] { index, num, totalNum });
        animTipList.Add("恭喜您获得" + animNameList[index] + " x" + num + "，当前总量为 x" + totalNum);
    }

    //获得卡片数量
    private static int GetCardCount()
    {
        // Counts owned cards by reading all 16 PlayerPrefs entries.
        int count = 0;
        for (int i = 0; i < card_type_max; i++)
        {
            for (int j = 0; j < card_index_max; j++)
            {
                if (GetCard(i, j) > 0)
                {
                    count++;
                }
            }
        }
        return count;
    }

    //获得券
    private static int GetCouponCount()
    {
        // Sums the stored counts for each coupon value in couponTable.
        int count = 0;
        foreach (int o in couponTable)
        {
            count += GetTicket(o);
        }
        return count;
    }

    /// <summary>
    /// Joins the values with commas, e.g. {8, 50, 120} gives "8,50,120".
    /// </summary>
    private static string GetStr(int[] arr)
    {
        string r = string.Empty;
        for (int i = 0; i < arr.Length; i++)
        {
            if (i == 0)
            {
                r += arr[i];
            }
            else
            {
                r += "," + arr[i];
            }
        }
        return r;
    }
    #endregion
}
