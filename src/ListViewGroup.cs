/*
 * Scrolls a vertical list of ListViewItem rows and fills them from the SDK's ranking. Drags move
 * targetPos, and Update eases the transform toward it each frame while holding it within 0 to
 * maxHeight - 325.
 */
using UnityEngine;

public class ListViewGroup : MonoBehaviour {
    Transform _trans;
    public float maxHeight = 2000.0f;
    public int maxItems = 20;
    ListViewItem[] items;
    Vector3 targetPos = Vector3.zero;
    bool isFixed;

    public void refresh() {
        AldeniaUserInfo[] infos = PlatformSDKManager.instance.aldeniaSdk.rankUsersInfo;
        // Only the first maxItems rows are filled, e.g. 20 out of 25 children.
        int count = Mathf.Min(items.Length, maxItems);
        for (int i = 0; i < count; i++) {
            // Rows past this reply's list are emptied, so that no earlier reply's row stays under it.
            items[i].refesh(i < infos.Length && infos[i] != null ? infos[i] : new AldeniaUserInfo { score = "--" });
        }
    }

    void Awake() {
        _trans = transform;
        int count = _trans.childCount;
        items = new ListViewItem[count];
        for (int i = 0; i < count; i++) {
            // Children must be named item_1 through item_N, where N is the child count.
            items[i] = _trans.FindChild("item_" + (i + 1)).GetComponent<ListViewItem>();
        }
    }

    void OnPress(bool isPressed) {
        if (!isPressed) {
            // The bound is tested on the current position, not the target, so a drag past an edge
            // overshoots and then springs back; with maxHeight 2000 the top limit is 1675.
            if (_trans.localPosition.y < 0) {
                targetPos.y = 0;
            } else if (_trans.localPosition.y > maxHeight - 325) {
                targetPos.y = maxHeight - 325;
            }
        }
    }

    void Update() {
        // Each frame closes a tenth of the remaining gap; x and z also ease toward the target's
        // zero.
        _trans.localPosition += (targetPos - _trans.localPosition) * 0.1f;
        OnPress(false);
    }

    void OnDrag(Vector2 delta) {
        Vector3 pos = targetPos;
        pos.y += delta.y;
        targetPos = pos;
    }
}
