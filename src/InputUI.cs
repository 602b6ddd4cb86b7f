/*
 * Text input panel that passes the entered text to a callback supplied by the caller. show stores
 * the callback and clears the field. onGetClick ignores empty text, calls the callback, closes the
 * panel and shows the loading overlay.
 */
using UnityEngine;

public class InputUI : MonoBehaviour {

    public delegate void InputCallback(string data);

    public UIInput input;
    public InputCallback callback;

    public void show(InputCallback _callback)
    {
        callback = _callback;
        input.text = string.Empty;
        UIManager.self.ShowPanel(gameObject, true);
    }

    void OnSubmit()
    {
        Debug.Log("OnSubmit:" + input.text);
    }

    void onGetClick()
    {
        if (input.text.Length == 0)
            return;
        Debug.Log(input.text);
        callback(input.text);
        OnClose();
        UIManager.self.shotLoadingUI.show();
    }

    void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }
}
