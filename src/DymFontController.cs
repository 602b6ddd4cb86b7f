/*
 * Shows a text box and a "set" button on screen; pressing the button copies the typed text to
 * whichever of the two system-font labels is assigned.
 */
using UnityEngine;

public class DymFontController : MonoBehaviour {

    public UISysFontLabel label_ngui;
    public SysFontText label;
    private string inputText = string.Empty;

	// Use this for initialization
	void Start () {
        // Leaves a 20-pixel margin so the NGUI label wraps just inside the screen. Unlike OnGUI,
        // this line does not null-check label_ngui.
        label_ngui.MaxWidthPixels = Screen.width - 20;
        label_ngui.Alignment = SysFont.Alignment.Left;
	}

    void OnGUI()
    {
        inputText = GUI.TextArea(new Rect(0, 0, Screen.width, 50), inputText);

        if (GUI.Button(new Rect(0, 100, 50, 30),"set"))
        {
            if (label_ngui)
            {
                label_ngui.Text = inputText;
            }
            if (label)
            {
                label.Text = inputText;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
