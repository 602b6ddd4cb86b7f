/*
 * A pop-up panel opened with show(). A click on the blank area or on the image destroys it, while
 * OnCancel only hides it through UIManager. Every close path then clears UIManager's
 * isShowingPopWin flag and calls showPopWindows, so the next pop-up can be shown.
 */
using UnityEngine;

public class ActivityPanel : MonoBehaviour {

    public GameObject img;
    public GameObject empty;

    public ActivityPanel() {
    }

    public void show() {
        gameObject.SetActive(true);
    }

    void onEmptyClick() {
        gameObject.SetActive(false);
        Destroy(gameObject);
        UIManager.self.isShowingPopWin = false;
        UIManager.self.showPopWindows();
    }

    void onImageClick() {
        PlatformSDKManager.instance.aldeniaSdk.onActivityClick();
        Destroy(gameObject);
        UIManager.self.isShowingPopWin = false;
        UIManager.self.showPopWindows();
    }

    void OnCancel() {
        UIManager.self.ShowPanel(gameObject, false);
        UIManager.self.isShowingPopWin = false;
        UIManager.self.showPopWindows();
    }

    // Use this for initialization
    void Start() {
	
    }
	
    // Update is called once per frame
    void Update() {
	
    }
}
