/*
 * Poses the character models on the selection screen. The children are named 1, 2, and so on, so
 * role id n maps to child n+1.
 */
using UnityEngine;

public class ChangeRolesUI : MonoBehaviour {

    public GameObject[] guangzis;
    public GameObject guangzi;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void StandAnim(int roleId = 0)
    {
        foreach (GameObject item in guangzis)
        {
            if (item != null)
            {
                item.SetActive(false);
            }
        }

        GameObject role;
        // Only the child named roleId + 1 stays active. For example, roleId 2 keeps child 3.
        for (int i = 1; i <= transform.childCount; i++)
        {
            role = transform.FindChild(i.ToString()).gameObject;
            role.SetActive(i == roleId + 1);
        }

        role = transform.FindChild((roleId + 1).ToString()).gameObject;
        // The clip is chosen by RoleManager's current role, not by the roleId argument. Above zero
        // it plays Idle plus the child number; otherwise it plays plain Idle. Plain Idle is then
        // queued after it.
        if (RoleManager.self.roleId > 0)
        {
            role.animation.CrossFade("Idle" + (roleId + 1));
        }
        else
        {
            role.animation.CrossFade("Idle");
        }
        role.animation.PlayQueued("Idle");
    }

    /// <summary>
    /// Turns on the glow for the current role and crossfades its child to the matching Sit clip.
    /// For example, role 1 plays Sit2 on child 2.
    /// </summary>
    public void PlayIdle()
    {
        int current = RoleManager.self.roleId;
        if (guangzis[current] != null)
        {
            guangzis[current].SetActive(true);
        }
        transform.FindChild((current + 1).ToString()).animation.CrossFade("Sit" + (current + 1));
    }
}
