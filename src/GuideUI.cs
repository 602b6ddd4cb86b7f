/*
 * Tutorial hint overlay that shows one gesture panel at a time. Show hides all five panels first,
 * then activates the one matching the Gesture and keeps it in cur. The individual Show methods do
 * not hide the other panels. Other code reaches it through the static self set in Start, and
 * SetData stores a type and a path.
 */
using UnityEngine;

public class GuideUI : MonoBehaviour {
    
    public GameObject upPanel;
    public GameObject downPanel;
    public GameObject leftPanel;
    public GameObject rightPanel;
    public GameObject cur;
    public GameObject helmetPanel;
    public static GuideUI self;
    float timer;
    int type;
    int path;
    void Start()
    {
        self = this;
    }

    public void SetData(int _type, int _path)
    {
        type = _type;
        path = _path;
    }

    public void Show(Gesture id) {
        Hide();
        switch (id)
        {
            case Gesture.left:
                ShowLeft();
                break;
            case Gesture.right:
                ShowRight();
                break;
            case Gesture.up:
                ShowUp();
                break;
            case Gesture.down:
                ShowDown();
                break;
            case Gesture.Helmet:
                ShowHelmet();
                break;
        }
	}

    public void ShowUp()
    {
        cur = upPanel;
        cur.SetActive(true);
    }
    public void ShowDown()
    {
        cur = downPanel;
        cur.SetActive(true);
    }
    public void ShowLeft()
    {
        cur = leftPanel;
        cur.SetActive(true);
    }
    public void ShowRight()
    {
        cur = rightPanel;
        cur.SetActive(true);
    }
    public void ShowHelmet()
    {

        cur = helmetPanel;
        cur.SetActive(true);
    }

    /// <summary>
    /// Deactivates all five panels but leaves cur pointing at the panel shown last.
    /// </summary>
    public void Hide()
    {
        upPanel.SetActive(false);
        downPanel.SetActive(false);
        leftPanel.SetActive(false);
        rightPanel.SetActive(false);
        helmetPanel.SetActive(false);
    }
}
