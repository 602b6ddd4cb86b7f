/*
 * Shows one mission-complete banner at a time: ShowTip clears old banners, then places a fresh
 * copy under this object for four seconds. ShowTip is reached through self, which is set in Start.
 */
using UnityEngine;

public class MissionCompleteTipUI : MonoBehaviour
{

    public GameObject MissionCompleteTip;
    private GameObject mct;
    public static MissionCompleteTipUI self;
    void Start()
    {
        self = this;
    }
    public void ShowTip(MissionInfo missionInfo)
    {
        int index = 0;
        // The counter ends the loop after ten passes, since the delayed Destroy leaves childCount
        // unchanged while it runs.
        while (this.transform.childCount > 0)
        {
            index++;
            if (index > 10)
            {
                break;
            }
            Destroy(this.transform.GetChild(0).gameObject, 0.4f);
        }
        mct = Instantiate(MissionCompleteTip) as GameObject;
        mct.transform.FindChild("detail").GetComponent<UILabel>().text = "任务:" + missionInfo.detail + " 完成";
        mct.transform.parent = this.transform;
        mct.transform.localScale = Vector3.one;
        mct.transform.localPosition = Vector3.zero;
        Destroy(mct, 4);
    }
    void DestroyTip()
    {
    }

}
