/*
 * Shows one ranking row with name and score labels and an optional rank label. One refesh overload
 * fills the row from a given user record. The other shows the player's own entry, or submits a
 * score first when no own record exists yet.
 */
using UnityEngine;

public class ListViewItem : MonoBehaviour {
    public bool userRank;

    UILabel nameLabel;
    UILabel scoreLabel;
    UILabel rankLabel;

    public void refesh() {

        if (PlatformSDKManager.instance.aldeniaSdk.mUserInfo == null) {

            // Submits the score scaled by level: Score 1000 at curLevel 20 gives 1000 * 1.2 =
            // 1200. The labels stay unchanged until a record exists.
            PlatformSDKManager.instance.aldeniaSdk.addRankData(
                string.Concat(Mathf.FloorToInt(PlayerControl.self.Score * (1 + ExpManager.self.curLevel / 100.0f))));
        } else {
            AldeniaUserInfo info = PlatformSDKManager.instance.aldeniaSdk.mUserInfo;
            nameLabel.text = "我";
            scoreLabel.text = info.score + "";
            rankLabel.text = info.rank + "";
        }
    }

    public void refesh(AldeniaUserInfo info) {
        // Appending an empty string shows a null value as blank.
        nameLabel.text = info.nickName + "";
        scoreLabel.text = info.score + "";
    }

    void Awake() {
        nameLabel = transform.FindChild("nameLabel").GetComponent<UILabel>();
        scoreLabel = transform.FindChild("scoreLabel").GetComponent<UILabel>();
        nameLabel.transform.localScale = new Vector3(30, 30, 1);
        scoreLabel.transform.localScale = new Vector3(30, 30, 1);
        nameLabel.text = "--";
        scoreLabel.text = "--";
        // rankLabel is only looked up when userRank is set, so only such rows can show a rank.
        if (userRank) {
            rankLabel = transform.FindChild("rankLabel").GetComponent<UILabel>();
            rankLabel.text = "--";
        }


    }

    void Update() {
    }
}
