/// <summary>
/// Data holders: a status code plus an array of items, each with a type, a goodId and a num.
/// </summary>
public class AldeniaCDKey  {
    public AldeniaCDKeyItem[] items;
    public int status = -1;
    public AldeniaCDKey() {
    }
}

public class AldeniaCDKeyItem {
    public int type = -1;
    public int goodId = -1;
    public int num = -1;
    public AldeniaCDKeyItem() {
    }
}
