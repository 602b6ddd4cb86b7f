/*
 * Exit confirmation panel: closing hides it, while confirming quits the application.
 */
using UnityEngine;

public class ExitGameUI : MonoBehaviour
{
    void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }

    void OnSure()
    {
        Application.Quit();
    }
}
