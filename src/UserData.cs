/*
 * Root type that XmlSerializer writes and reads in XmlOperator; it wraps one CeshiData record.
 */
using UnityEngine;

public class UserData
{
    public CeshiData _iUser = new CeshiData();
    private void _UserData() { }
}
