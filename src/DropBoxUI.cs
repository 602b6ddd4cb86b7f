/*
 * End-of-run reward chest. Enabling it resets the chest to closed and floating, hides the items
 * and clears the text. OpenBox passes itself to ItemDropMgr as the IOpenBox callback. HideDropBox
 * waits three seconds, closes the chest and resurrection panels, reports the final score to the
 * platform and the rankings, and opens the score count panel.
 */
using UnityEngine;
using System.Collections;


public class DropBoxUI : MonoBehaviour, IOpenBox
{
    public GameObject[] itemList;

    public GameObject baoxiang;
    public Animation baoxiangAni;

    bool isOpen;
    public UILabel awardInfo;
    public GameObject light;
    public TextMesh textMesh;


    void OnEnable()
    {
        isOpen = false;
        light.SetActive(true);
        baoxiang.SetActive(true);
        baoxiang.transform.localPosition = new Vector3(0, -34.99848f, 0);
        baoxiangAni.Play("piaofu");
        for (int i = 0; i < itemList.Length; i++)
        {
            itemList[i].SetActiveRecursively(false);
        }
        textMesh.text = string.Empty;
    }



	void Update() 
    {
    }



    void OpenBox()
    {
        isOpen = true;
        ItemDropMgr.OpenBox(this);
    }

    public void SendCardToServer()
    {
        ItemDropMgr.ServerCallback(false);
    }

    public void ShowAnim(int[][] iconArr, string[] tipArr)
    {
    }
    IEnumerator HideDropBox()
    {
        yield return new WaitForSeconds(3);
        UIManager.self.ShowPanel(UIManager.self.DropBoxUI, false);
        // The score sent to the platform rises by one percent per level. For example, score 1000
        // at level 20 gives floor(1000 * 1.2) = 1200, while the rank entry uses the plain floored
        // score.
        PlatformSDKManager.instance.onGameOver(Mathf.FloorToInt(PlayerControl.self.Score * (1 + ExpManager.self.curLevel / 100f)), Mathf.FloorToInt(PlayerControl.self.Distance), PlayerData.self.susuivalCount);
        RankManager.self.AddRankData(RoleManager.self.roleId.ToString(), PetManager.self.PetId.ToString(), Mathf.FloorToInt(PlayerControl.self.Score));
        UIManager.self.ShowPanel(UIManager.self.RescurrectionUI, false);

        UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, true);
        ScoreCountPanel.self.UpdatePlayerData();
    }
}
