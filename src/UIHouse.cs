/*
 * Drives the house scene: role models under Roles are children named 1 to N, and the one matching
 * RoleManager.self.roleId plus one is shown seated on enable or Reset. StartGameAnim waits 0.4 s,
 * plays the current role's LookLeft clip, waits 1.2 s, then switches music, sets the game state to
 * Start, hides the House panel and starts the intro video. Mirror and prop panels track an open
 * flag so each open or close clip plays only on a state change.
 */
using UnityEngine;
using System.Collections;

public class UIHouse : MonoBehaviour
{
    public GameObject xiongDa;
    public GameObject xiongEr;
    public GameObject Roles;
    public SelectRoleUI selectRole;
    public GameObject mirror;
    public GameObject PropPanel;

    bool isMirrorOpen = false;
    bool isPropOpen = false;

    public GameObject startBtn;

    public void PlayBearScare () {
        xiongDa = Roles.transform.FindChild (RoleManager.self.roleId + 1 + "").gameObject;
        xiongDa.animation.CrossFade ("LookLeft");
    }

    public void StartGameAnim () {
        StartCoroutine ("PlayAnim");
    }

    void Update () {
        // The xiongEr object is hidden while RoleUI's current role id is 1 and shown otherwise,
        // including when RoleUI.self is null.
        if (RoleUI.self != null && RoleUI.self.curRoleId == 1) {
            if (xiongEr.activeSelf) {
                xiongEr.SetActive (false);
            }
        } else {
            if (!xiongEr.activeSelf) {
                xiongEr.SetActive (true);
            }
        }
    }

    IEnumerator PlayAnim () {
        yield return new WaitForSeconds (0.4f);
        PlayBearScare ();
        yield return new WaitForSeconds (1.2f);

        MusicManager.self.PauseBackMusic ();
        MusicManager.self.PlayShulinBGM ();
        Master.gameState = GameState.Start;
        UIManager.self.ShowPanel (UIManager.self.House, false);
        GameObject.Find ("startScene").GetComponent<StartScene> ().StartVideo ();
    }

    void OnEnable () {
        ShowXiongDa ();
    }

    public void Reset () {
        ShowXiongDa ();
    }

    public void StartBtnAnim () {
        startBtn.SetActive (true);
        // A TextureMove component is added on every call.
        startBtn.AddComponent<TextureMove> ();
    }

    public void OpenMirror () {
        if (!isMirrorOpen) {
            isMirrorOpen = true;
            mirror.animation.Play ("OpenMirror");
        }
    }

    public void CloseMirror () {
        if (isMirrorOpen) {
            isMirrorOpen = false;
            mirror.animation.Play ("CloseMirror");
        }
    }

    public void OpenProp () {
        if (!isPropOpen) {
            isPropOpen = true;
            PropPanel.animation.Play ("OpenProp");
        }
    }

    public void CloseProp () {
        if (isPropOpen) {
            isPropOpen = false;
            PropPanel.animation.Play ("CloseProp");
        }
    }

    public void HideXiongDa () {
        selectRole.ShowRole ();
    }

    public void ShowXiongDa () {
        for (int i = 0; i < Roles.transform.childCount; i++) {
            // Child names are 1-based, so roleId 0 shows child "1" and plays Sit1.
            Roles.transform.FindChild (i + 1 + "").gameObject.SetActive (i == RoleManager.self.roleId);
        }
        xiongDa = Roles.transform.FindChild (RoleManager.self.roleId + 1 + "").gameObject;
        xiongDa.animation.Play ("Sit" + (RoleManager.self.roleId + 1) + "");
    }
}
