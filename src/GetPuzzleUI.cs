/*
 * Puzzle reward popup. On enable it shows the current puzzle sprite at native size and replays the
 * board's scale tween. OnGoto closes the score and puzzle panels, returns to the menu and opens
 * the lottery.
 */
using UnityEngine;

public class GetPuzzleUI : MonoBehaviour
{

    public UISprite puzzle;
    public GameObject board;

    void OnEnable()
    {
        puzzle.spriteName = PuzzleManager.self.GetPuzzleName();
        puzzle.MakePixelPerfect();
        board.GetComponent<TweenScale>().Reset();
        board.GetComponent<TweenScale>().enabled = true;
    }

    void Update()
    {
        
    }

    void OnGoto()
    {
        UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, false);
        UIManager.self.ShowPanel(UIManager.self.GetPuzzleUI, false);
        GameManager.self.OnMenu();
        UIManager.self.MainUI.SendMessage("ShowLotteryUI");
    }

    void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.GetPuzzleUI, false);
    }
}
