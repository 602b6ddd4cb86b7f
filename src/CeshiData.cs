/*
 * Plain fields that XmlOperator serializes as the test record: two strings, a float and an int.
 */
using UnityEngine;

public class CeshiData
{
    public string Ceshi1;
    public string Ceshi2;
    public float Ceshi3;
    public int Ceshi4;
}
