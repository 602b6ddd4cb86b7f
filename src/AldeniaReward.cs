/*
 * Turns a JSON reward string into typed reward objects. AldeniaReward parses the string once, in
 * its constructor; for type 1 it first checks a status flag and unwraps a "data" envelope. It then
 * builds a GameReward from a "game" object and a RealReward from a "card" object, when each is
 * present. Callers read isSuccess and the two reward fields, and either field may stay null.
 */
using System;
using UnityEngine;
using LitJson;


public class AldeniaReward
{
    public GameReward gameReward;
    public RealReward realReward;
    private int rewardType;       //用于解析奖励数据的时候区分当前 解析的类型  1 购买游戏专用数据(有status=1进行判断) 2 游戏内购买或完成任务发放的数据
    public bool isSuccess = true;
    private string data = string.Empty;

    public AldeniaReward(string _data, int type)
    {
        data = _data;
        rewardType = type;
        parseData();
    }

    private void parseData()
    {
        JsonData jd = JsonMapper.ToObject(data);
        if (rewardType == 1)
        {
            if (int.Parse(jd["status"].ToString()) == 0)
            {
                isSuccess = false;
            }
            if (!isSuccess)
            {
                return;
            }
            // Type 1 payloads nest the rewards under "data", while other types keep "game" and
            // "card" at the top level.
            jd = jd["data"];
        }
        try
        {
            if (jd["game"] != null && jd["game"].IsObject)
            {
                JsonData jdGame = jd["game"];
                int gold = int.Parse(jdGame["gold"] + string.Empty);
                string items = jdGame["goods"] + string.Empty;
                gameReward = new GameReward(gold, items);
            }
        }
        catch
        {
            Debug.Log("dont have 'game' Key.");
        }

        // Each section has its own try, so a broken "game" block still lets "card" be parsed.
        try
        {
            if (jd["card"] != null && jd["card"].IsObject)
            {
                JsonData jdCard = jd["card"];
                realReward = new RealReward(int.Parse(jdCard["rank"] + string.Empty), jdCard["msg"] + string.Empty);
            }
        }
        catch
        {
            Debug.Log("dont have 'card' Key.");
        }
    }


}


public class GameReward
{
    public int gold;
    public GameItem[] items;

	public GameReward(int _gold, string _items)
    {
        gold = _gold;
		// The string "0" means no goods, which leaves items null rather than an empty array.
		if(_items =="0"){
			return;
		}
        // For example, "3_2,7_1" yields two GameItems, built from (3,2) and (7,1).
        string[] itemArr = _items.Split(","[0]);
        items = new GameItem[itemArr.Length];
        for (int i = 0; i < itemArr.Length; i++)
        {
            string[] itemDetail = itemArr[i].Split("_"[0]);
            GameItem gameItem = new GameItem(int.Parse(itemDetail[0]), int.Parse(itemDetail[1]));
            items[i] = gameItem;
        }
    }
}


public class RealReward
{
    public int rank;
    public string msg = string.Empty;

    public RealReward(int _rank, string _msg)
    {
        rank = _rank;
        msg = _msg;

    }
}
