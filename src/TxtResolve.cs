/*
 * Provides two on-screen buttons for a text asset. Encode turns the text into UTF-8 Base64,
 * inserts a random digit from 0 to 8 after every 3 characters and writes the result to
 * StreamingAssets/petConfig.txt. Decode drops every fourth character, decodes the Base64 and logs
 * the text.
 */
using UnityEngine;
using System;

public class TxtResolve : MonoBehaviour
{
	public TextAsset txt;
    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 70), "encodeTxt"))
        {
            encodeTxt();
        }

        if (GUI.Button(new Rect(0, 80, 100, 70), "decodeTxt"))
        {
            decodeTxt();
        }
    }

    void encodeTxt()
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(txt.text);
        string s = System.Convert.ToBase64String(bytes);

        string s2 = s;
        s2 = "";
        Debug.Log(s.Length + ", " + s);
        // For example, "QUJD" becomes "QUJ" plus one digit, and then the leftover "D" is appended
        // without a digit: "QUJ7D".
        for (int i = 0; i < s.Length; i += 3)
        {
            if (i + 3 > s.Length)
            {
                s2 += s.Substring(i, s.Length - i);
                break;
            }
            s2 = s2 + s.Substring(i, 3) + UnityEngine.Random.Range(0, 9);
        }
        Debug.Log(s2.Length + ", " + s2);

        System.IO.FileInfo file2 = new System.IO.FileInfo(Application.dataPath + "/StreamingAssets/petConfig.txt");
        System.IO.StreamWriter sw2 = file2.CreateText();
        sw2.WriteLine(s2);
        sw2.Close();
    }

    void decodeTxt()
    {
        string ss = txt.text;

        string s1 = "";

        for (int i = 0; i < ss.Length; i += 4)
        {
            // Reverses encodeTxt by keeping 3 of every 4 characters. For "QUJ7D", it keeps "QUJ"
            // at i 0 and the tail "D" at i 4, giving "QUJD".
            if (i + 3 > ss.Length)
            {
                s1 += ss.Substring(i, ss.Length - i);
                break;
            }
            s1 += ss.Substring(i, 3);
        }

        byte[] bytes2 = System.Convert.FromBase64String(s1);

        string s2 = System.Text.Encoding.UTF8.GetString(bytes2);

        Debug.Log(s2);

    }
}
