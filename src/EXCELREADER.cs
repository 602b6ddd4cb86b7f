using UnityEngine;
using System.Data;
using System.Data.Odbc;
using LitJson;
using System.IO;
using System.Text.RegularExpressions;

public class EXCELREADER : MonoBehaviour {
	

	private DataTable dtYourData       = new DataTable("YourData");
	public string fileName = "missionInfo";
	public string[] attributes;
	string str = string.Empty;
	void Start () {
		readXLS(Application.dataPath + "/Excel/"+ fileName + ".xls");
	}
	
	void OnGUI()
	{
		GUILayout.Label(str);
	}

	void readXLS(string filetoread)
	{      
		string connectionString = "Driver={Microsoft Excel Driver (*.xls)}; DriverId=790; Dbq=" + filetoread + ";";
		Debug.Log(connectionString);
	    string commandText      = "SELECT * FROM [Sheet1$]";

	    using OdbcConnection olecon    = new OdbcConnection(@connectionString);
	    OdbcCommand    olecomm   = new OdbcCommand(commandText, olecon);	    
	    olecon.Open();
	    using OdbcDataReader oleReader = olecomm.ExecuteReader();

	    dtYourData.Load(oleReader);
	    oleReader.Close();
	    olecon.Close();
		
		if (dtYourData.Rows.Count > 0)
		{
			// jd is shared by all rows. Each row overwrites the same keys before it is serialized,
			// so every line holds exactly the attributes keys.
			JsonData jd = new JsonData();

			FileInfo file = new FileInfo(Application.dataPath + "/Resources/Config/" + fileName + ".txt");
			if(file.Exists)
			{
				file.Delete();
			}
			StreamWriter sw = file.CreateText();
			for(int i=0;i<dtYourData.Rows.Count;i++)
			{
				for(int j = 0 ;j < attributes.Length;j++)
				{
				    // Every value is written as a string through ToString. attributes must not
				    // have more entries than the sheet has columns.
				    jd[attributes[j]] = dtYourData.Rows[i][dtYourData.Columns[j].ColumnName].ToString();
				}
				string jsonStr = jd.ToJson();
				Debug.Log(dtYourData.Columns[0].ColumnName +" : "+ dtYourData.Rows[i][dtYourData.Columns[0].ColumnName].ToString());

				sw.WriteLine(jsonStr);
				for(int j = 0 ;j < attributes.Length;j++)
				{
					str += jd[attributes[j]]+"  ";
				}
				str += "\n";
			}
			sw.Close();
			sw.Dispose();
			str += "转换成功！\n";
		}
	}

	void readJson(string filePath)
	{
		FileInfo file = new FileInfo(filePath);
		if(!file.Exists) return;
		StreamReader sr = file.OpenText();
        string content;
		while((content = sr.ReadLine()) != null)
		{
            
            str += uncode(content) + "\n";
            Debug.Log(content);
            Debug.Log(uncode(content));
            

		}
		sr.Close();
	}

	string UnicodeToString(string unicodeStr) {

        string result = string.Empty;

        if (!string.IsNullOrEmpty(unicodeStr))
        {

            string[] codes = unicodeStr.Replace("//", string.Empty).Split('u');

            try
            {
                // Starts at 1 because Split('u') puts the text before the first u at index 0. For
                // example, "u0041u0042" splits into "", "0041" and "0042", which gives "AB".
                for (int i = 1; i < codes.Length; i++)
                {
                    Debug.Log(codes[i]);
                    result += (char)int.Parse(codes[i], System.Globalization.NumberStyles.HexNumber);
                }
            }
            catch (System.FormatException e)
            {
                result = e.Message;
            }
        }
        else
        {
            Debug.Log("IsNullOrEmpty");
        }

        return result;
    }

    public string uncode(string str)
    {
        string outstr = string.Empty;
        Regex reg = new Regex("(?i)\\\\u([0-9a-f]{4})");
        outstr = reg.Replace(str, delegate(Match m1)
        {
            return ((char)System.Convert.ToInt32(m1.Groups[1].Value, 16)).ToString();
        });
        return outstr;
    }
}
