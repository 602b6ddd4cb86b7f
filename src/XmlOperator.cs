/*
 * Test screen that saves and loads a UserData record as XML in a text file under
 * Application.persistentDataPath, the folder a phone lets the game write. Start writes one default
 * record only when the file does not exist yet. The save button rewrites the file with the same
 * record on ten lines. The load button reads up to ten lines, deserializes each as a UserData, and
 * shows the first. Each record must fit on one line, because Load treats every line as a whole XML
 * document.
 */
using System.Text;
using System.IO;
using System.Xml;
using UnityEngine;
using System.Xml.Serialization;

public class XmlOperator : MonoBehaviour
{
    private string _FileName = "CeshiData.xml";
    private string _FileLocation;
    private string _data;
    private int i;

    private UserData[] myData = new UserData[10];
    private UserData tempData = new UserData();
    private string c1, c2;
    private float c3;
    private int c4;
    private GUISkin GUISkin1;
    private int ShowData;

    void Awake()
    {
        // Set in Awake so the path is ready before Start runs FirstSave.
        _FileLocation = Application.persistentDataPath;
    }

    void Start()
    {
        //第一次保存创建xml文件
        FirstSave();
    }

    //初次创建xml文件
    void FirstSave()
    {
        tempData._iUser.Ceshi1 = ("中文测试");
        tempData._iUser.Ceshi2 = ("?");
        tempData._iUser.Ceshi3 = (0f);
        tempData._iUser.Ceshi4 = (0);

        FileInfo myFile = new FileInfo(_FileLocation + "/" + _FileName);
        StreamWriter sw;
        // An existing file is left untouched, so earlier saves survive restarts.
        if (!myFile.Exists)
        {
            sw = myFile.CreateText();
            _data = SerializeObject(tempData);
            sw.WriteLine(_data);
            sw.Close();
        }

    }
    //保存数据到xml
    void Save(string sc1, string sc2, float sc3, int sc4)
    {
        tempData._iUser.Ceshi1 = (sc1);
        tempData._iUser.Ceshi2 = (sc2);
        tempData._iUser.Ceshi3 = (sc3);
        tempData._iUser.Ceshi4 = (sc4);

        FileInfo myFile = new FileInfo(_FileLocation + "/" + _FileName);
        StreamWriter sw;
        // Delete followed by CreateText replaces the whole file rather than appending to it.
        myFile.Delete();
        sw = myFile.CreateText();
        _data = SerializeObject(tempData);
        for (i = 0; i < 10; i++)
        {
            sw.WriteLine(_data);
        }
        sw.Close();

    }
    //读档
    void Load()
    {
        StreamReader sr = File.OpenText(_FileLocation + "/" + _FileName);
        string ss;
        i = 0;
        // Stops at end of file or after myData.Length entries (10). Slots beyond the lines read
        // keep their earlier contents.
        while ((ss = sr.ReadLine()) != null && i < myData.Length)
        {
            _data = ss;
            myData[i] = (UserData)DeserializeObject(_data);
            i++;
        }
        sr.Close();
    }

    //测试用GUI
    void OnGUI()
    {
        GUI.skin = GUISkin1;
        if (GUI.Button(new Rect(0, 0, 100, 40), "save"))
        {
            Save("ceshi1", "测试2", 1.23f, 50);
        }
        if (GUI.Button(new Rect(200, 0, 100, 40), "load"))
        {
            Load();
            // After the first load the labels stay visible and read myData[0] every frame.
            ShowData = (1);
        }

        if (ShowData == 1)
        {
            GUI.Label(new Rect(170, 170, 100, 50), myData[0]._iUser.Ceshi1);
            GUI.Label(new Rect(270, 170, 100, 50), myData[0]._iUser.Ceshi2);
            GUI.Label(new Rect(370, 170, 100, 50), myData[0]._iUser.Ceshi3 + string.Empty);
            GUI.Label(new Rect(470, 170, 100, 50), myData[0]._iUser.Ceshi4 + string.Empty);
        }
    }
    //byte转字符串
    private string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return constructedString;
    }
    //字符串转换成字节
    private byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }
    //序列化对象
    private string SerializeObject(object pObject)
    {
        string XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        // XmlTextWriter writes UTF-8 without indentation, so the document comes out on one line,
        // which Load depends on.
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        // BaseStream is the memory stream written above; ToArray returns its bytes, which are
        // decoded back into a string.
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }
    //反序列化对象
    private object DeserializeObject(string pXmlizedString)
    {
        // Must use the same type as SerializeObject; parsing reads the string's UTF-8 bytes.
        XmlSerializer xs = new XmlSerializer(typeof(UserData));
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        // The reader refuses a DTD and resolves no external resources.
        readerSettings.ProhibitDtd = true;
        readerSettings.XmlResolver = null;
        XmlReader xmlReader = XmlReader.Create(memoryStream, readerSettings);
        return xs.Deserialize(xmlReader);
    }
}
