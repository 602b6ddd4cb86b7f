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
        // The counter walks the children, since the delayed Destroy leaves each of them in place
        // while it runs; it stops after ten.
        while (index < this.transform.childCount)
        {
            index++;
            if (index > 10)
            {
                break;
            }
            Destroy(this.transform.GetChild(index - 1).gameObject, 0.4f);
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
