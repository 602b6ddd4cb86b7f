using UnityEngine;
using System;
using System.Text.RegularExpressions;


public class ProjectUtil : MonoBehaviour
{
    public static ProjectUtil self;

    private static MatchEvaluator ex;

    void Awake()
    {
        self = this;
    }

    void Update()
    {

    }

    public string uncode(string str)
    {
        string outStr = string.Empty;
        Regex reg = new Regex(@"(?i)\\u([0-9a-f]{4})");

        outStr = reg.Replace(str, delegate(Match m1)
        {
            return ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString();
        });

        return outStr;
    }
}
