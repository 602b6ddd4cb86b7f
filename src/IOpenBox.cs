/*
 * The panel that opens a chest through ItemDropMgr.OpenBox (DropBoxUI, ScoreCountPanel).
 */
public interface IOpenBox
{
    /// <summary>
    /// Called instead of granting the last missing card; the server answer goes to
    /// ItemDropMgr.ServerCallback.
    /// </summary>
    void SendCardToServer();

    /// <summary>
    /// Shows the chest rewards. Each iconArr entry is {animation index (AnimType), amount, new
    /// total}, and tipArr holds the matching messages.
    /// </summary>
    void ShowAnim(int[][] iconArr, string[] tipArr);
}
