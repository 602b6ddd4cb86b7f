/*
 * Tip panel that shows a fixed text for an item kind, or a live download percentage while a pet
 * model is fetched. show maps the enum to an index into tipsStr and writes the label at once.
 * showLoadTips instead sets the kind to GETINGPETTIPS and stores the model id and version. Update
 * then checks the Unity cache and PetUpdateController every frame, and closes the panel once the
 * model is cached or fully loaded.
 */
using UnityEngine;

public class ItemTipUI : MonoBehaviour
{
    public enum ItemNameType
    {
        ItemName_TICKET,
        ItemName_PEACH,
        ItemName_MELON,
        ItemName_PUZZLE,
        ItemName_ACTIVITY,
        ItemName_EGG,
        ItemName_APPLE,
        ItemName_SWEAT,
        ItemName_COMPETITION,
        ItemName_GETINGPETTIPS
    };

    public UILabel itemTipLabel;

    ItemNameType curType;

    /// <summary>
    /// Order matters because show reads entries by index; entry 4 holds several activity texts
    /// separated by underscores.
    /// </summary>
    string[] tipsStr = { "可以官方淘宝合作店使用，可抵扣相应价格。", "天宫散落的仙桃。收集齐80个可兑换角色美熊王。", "熊二爱吃的西瓜。收集齐50个可兑换角色熊二。", "实物玩具卡片。收集总数16张卡片就可获得实物玩偶。", "神秘的物品_播下绿色的种子！长出希望的明天！\n收集小树苗兑换超值奖励。_愚人节快乐，收集小鱼兑换愚人节超值奖品。真的不骗你。", "神秘的宠物蛋，精心照顾可以孵化出来可爱的萌宠。", "宠物蛋孵化的必需品，帮助宠物蛋孵化。", "宠物爱吃的水果，可以帮助宠物升级提升能力。", "至少拥有两个角色才能参加争霸赛！","正在向萌宠星球获取宠物基因，请保持网络通畅并耐心等候！"};

    string modelId = string.Empty;
    int version = 1;

    public void show(ItemNameType type)
    {
        curType = type;
        UIManager.self.ShowPanel(UIManager.self.itemTipUI.gameObject, true);
        int index = 0;
        string tipStr = string.Empty;
        switch (type)
        {
            case ItemNameType.ItemName_TICKET:
                index = 0;
                break;
            case ItemNameType.ItemName_PEACH:
                index = 1;
                break;
            case ItemNameType.ItemName_MELON:
                index = 2;
                break;
            case ItemNameType.ItemName_PUZZLE:
                index = 3;
                break;
            case ItemNameType.ItemName_ACTIVITY:
                // The activity text is picked by the SDK's dropActId, so a value of 1 selects the
                // second underscore-separated part.
                itemTipLabel.text = tipsStr[4].Split('_')[PlatformSDKManager.instance.aldeniaSdk.dropActId] + string.Empty;
                return;
            case ItemNameType.ItemName_EGG:
                index = 5;
                break;
            case ItemNameType.ItemName_SWEAT:
                index = 6;
                break;
            case ItemNameType.ItemName_APPLE:
                index = 7;
                break;
            case ItemNameType.ItemName_COMPETITION:
                index = 8;
                break;
            case ItemNameType.ItemName_GETINGPETTIPS:
                index = 9;
                break;
            default:
                itemTipLabel.text = tipsStr[4].Split('_')[0] + string.Empty;
                return;
        }
        itemTipLabel.text = tipsStr[index] + tipStr;
    }

    public void showLoadTips(string _modelId, int _version)
    {
        version = _version;
        UIManager.self.ShowPanel(UIManager.self.itemTipUI.gameObject, true);
        curType = ItemNameType.ItemName_GETINGPETTIPS;
        // Only the part before the first underscore is kept as the model id.
        string[] parts = _modelId.Split('_');
        modelId = parts[0];
    }

    void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.itemTipUI.gameObject, false);
    }

    void OnCancel()
    {
        OnClose();
    }

    void Update()
    {
        if (gameObject.activeSelf && curType == ItemNameType.ItemName_GETINGPETTIPS)
        {
            if (modelId.Length == 0)
                return;
            if (Caching.IsVersionCached("http://assets.example/u3d/" + modelId + ".unity3d", version))
            {
                OnClose();
                return;
            }
            float percent = PetUpdateController.self.getModelLoadPercent(modelId);
            // The percent is rounded to two decimals before it is scaled by 100, so 0.456 first
            // becomes 0.46.
            itemTipLabel.text = tipsStr[9] + "\n已获取" + float.Parse((percent).ToString("0.00")) * 100 + "%";
            if (percent == 1)
                OnClose();
        }
    }
}
