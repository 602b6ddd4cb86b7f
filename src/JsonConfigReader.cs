using UnityEngine;
using System.IO;

/// <summary>
/// 读取json配置文件，把其中的\u转义字符还原成文字后显示出来
/// </summary>
public class JsonConfigReader : MonoBehaviour {
	string str = string.Empty;
	// Use this for initialization
	void Start () {
		readJson(Application.dataPath+"//missionConfig");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		GUILayout.Label(str);
	}
	
	void readJson(string filePath)
    {
        FileInfo fileinfo = new FileInfo(filePath);

        if (!fileinfo.Exists)
        {
            return;
        }
        StreamReader strStream = fileinfo.OpenText();
		
        string line;
		
        while ((line = strStream.ReadLine()) != null)
        {
        	str+=uncode(line)+"\n";
			Debug.Log(line);
			Debug.Log(uncode(line));
        }
        strStream.Close();
    }
	
	string UnicodeToString(string unicodeStr)
    {
        string result = string.Empty;
        if (!string.IsNullOrEmpty(unicodeStr))
        {
            // Removes "//" and splits on 'u'. Index 0, the text before the first 'u', is skipped.
            // Every later piece must be pure hex, or the whole result becomes the FormatException
            // message.
            string[] strlist = unicodeStr.Replace("//", "").Split('u');
            try
            {
                for (int i = 1; i < strlist.Length; i++)
                {
                	Debug.Log(strlist[i]);
                    //利用Parse()方法把这个字符串转换成对应的字符
                    result +=(char)(int.Parse(strlist[i], System.Globalization.NumberStyles.HexNumber));
                }
            }
            catch (System.FormatException ex)
            {
                result = ex.Message;
            }
        }
        else
        {
        	Debug.Log("IsNullOrEmpty");
            result = "";
        }
        return result;
    }
	
	public string uncode(string str)
    {
        string reVal = string.Empty;
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(?i)\\u([0-9a-f]{4})");
        reVal = reg.Replace(str,
                        delegate(System.Text.RegularExpressions.Match m1) { return ((char)System.Convert.ToInt32(m1.Groups[1].Value, 16)).ToString(); });
        return reVal;
    }
}
