/// <summary>
/// Pairs an item id with a count, defaulting to -1 and 0.
/// </summary>
public class GameItem
{
    public int itemID;
    public int itemCount;

    public GameItem(int id = -1, int count = 0)
    {
        itemID = id;
        itemCount = count;
    }
}
