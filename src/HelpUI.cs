/*
 * Help panel toggled through UIManager: Show opens it, and both OnCancel and OnClose hide it.
 */
using UnityEngine;

public class HelpUI : MonoBehaviour
{

    public void Show()
    {
        UIManager.self.ShowPanel(gameObject, true);
    }

    public void OnCancel()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }

    public void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }

    void Start()
    {

    }
}
