/*
 * Keeps the pet configuration text current. On Start it uses connectivity and the server and local
 * version numbers to choose between downloading the config and reading the cached file. Downloaded
 * text is written to the local file and decoded into petConfigData, and then PetEggManager and
 * FairyManager are initialised. If the local file can't be opened, the copy in streaming assets is
 * loaded through the same coroutine. It also keeps NetLoader objects by model id so it can report
 * their load progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class PetUpdateController : MonoBehaviour
{
	public static PetUpdateController self;

	public string localPath = string.Empty;

	private string configServerUrl = "http://center.example/u3d/petConfig.txt";

	private FileInfo file;

	public Dictionary<string, PetEggInfo> petDics = new Dictionary<string, PetEggInfo>();

	public string petConfigData = string.Empty;

	public Dictionary<string, GameObject> loaderDics = new Dictionary<string, GameObject>();

	/// <summary>
	/// Duplicate ids are ignored, so the first loader registered for an id is kept.
	/// </summary>
	public void addLoader(GameObject obj, string modelId)
	{
		if (!this.loaderDics.ContainsKey(modelId))
		{
			this.loaderDics.Add(modelId, obj);
		}
	}

	public void deleteLoader(string modelId)
	{
		if (this.loaderDics.ContainsKey(modelId))
		{
			this.loaderDics.Remove(modelId);
		}
	}

	/// <summary>
	/// Returns 0 when no loaders exist or the id is unknown, since TryGetValue leaves loader null
	/// on a miss.
	/// </summary>
	public float getModelLoadPercent(string modelId)
	{
		if (this.loaderDics.Count > 0)
		{
			GameObject loader;
			this.loaderDics.TryGetValue(modelId, out loader);
			if (loader != null)
			{
				float loadPercent = loader.GetComponent<NetLoader>().getLoadPecent();
				return loadPercent;
			}
		}
		return 0f;
	}

	private void Awake()
	{
		// Only iPhone, Android and the Windows editor set a path; other platforms keep localPath
		// empty.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			this.localPath = Application.persistentDataPath + "/petConfig.txt";
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			this.localPath = Application.persistentDataPath + "/petConfig.txt";
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			this.localPath = Application.dataPath + "/StreamingAssets/petConfig.txt";
		}
		PetUpdateController.self = this;
		Debug.Log(this.localPath);
		this.file = new FileInfo(this.localPath);
	}

	private void OnGUI()
	{
	}

	private void onGotModel(string id, GameObject obj)
	{
		obj.name = "hello," + id;
		obj.transform.position = new Vector3(global::UnityEngine.Random.Range(-5f, 5f), 0f, 0f);
	}

	private void Start()
	{
		this.checkUpdate();
	}

	/// <summary>
	/// With no internet the cached file is read; a newer server version triggers a download;
	/// otherwise the cached file is used.
	/// </summary>
	public void checkUpdate()
	{
		Debug.Log("checkUpdate");
		if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
		{
			Debug.Log("have no internet, use localData");
			this.readLocalData();
		}
		else if (PaymentManagerDemo.instance.publicData.serverPetVersion > PaymentManagerDemo.instance.publicData.localPetVersion)
		{
			Debug.Log("loadServerConfig.");
			this.configServerUrl = "http://center.example/u3d/petConfig.txt";
			base.StartCoroutine("loadServerConfig");
		}
		else
		{
			Debug.Log("open pet ui.");
			this.readLocalData();
		}
	}

	private IEnumerator loadServerConfig()
	{
		WWW www = new WWW(this.configServerUrl);
		yield return www;
		Debug.Log(www.text);
		// On error nothing is saved or decoded and localPetVersion is not raised, so the next
		// check tries again.
		if (www.error != null)
		{
			www.Dispose();
			yield break;
		}
		string data = www.text;
		www.Dispose();
		this.saveDataToLocal(data);
		this.decodeData(data);
		// The stored version is raised only after the file is saved, even when this coroutine was
		// started for the streaming-assets copy.
		PlayerPrefs.SetInt("localPetVersion", PaymentManagerDemo.instance.publicData.serverPetVersion);
	}

	private string decodeToJson(string data)
	{
		string source = data;
		string text = string.Empty;
		// Keeps three of every four characters and drops the fourth before Base64-decoding. A
		// 12-character input keeps indexes 0 to 2, 4 to 6 and 8 to 10, and a final group shorter
		// than three is kept whole.
		for (int i = 0; i < source.Length; i += 4)
		{
			if (i + 3 > source.Length)
			{
				text += source.Substring(i, source.Length - i);
				break;
			}
			text += source.Substring(i, 3);
		}
		byte[] bytes = Convert.FromBase64String(text);
		return Encoding.UTF8.GetString(bytes);
	}

	private void decodeData(string data)
	{
		this.petConfigData = this.decodeToJson(data);
		// Both managers initialise after petConfigData is set, so they read the new text.
		PetEggManager.GetInstance().init();
		FairyManager.self.init();
	}

	private void readLocalData()
	{
		StreamReader streamReader;
		try
		{
			streamReader = this.file.OpenText();
		}
		catch (Exception)
		{
			Debug.Log("no file at: " + this.localPath);
			this.configServerUrl = Application.streamingAssetsPath + "/petConfig.txt";
			base.StartCoroutine("loadServerConfig");
			return;
		}
		string data = streamReader.ReadToEnd();
		this.decodeData(data);
		streamReader.Close();
		streamReader.Dispose();
	}

	private void saveDataToLocal(string data)
	{
		// An existing file is deleted before CreateText writes the new data plus a line break.
		if (this.file.Exists)
		{
			this.deleteLocalData();
		}
		Debug.Log("createFile:" + this.localPath);
		StreamWriter streamWriter = this.file.CreateText();
		streamWriter.WriteLine(data);
		streamWriter.Close();
		streamWriter.Dispose();
	}

	private void deleteLocalData()
	{
		this.file.Delete();
		this.file.Refresh();
		Debug.Log("deleteFile:" + this.localPath);
	}

	private bool isHaveLocalData()
	{
		this.file.Refresh();
		return this.file.Exists;
	}

	/// <summary>
	/// Replaces each backslash-u escape of four hex digits, in either case, with its character.
	/// </summary>
	public string uncode(string str)
	{
		Regex regex = new Regex("(?i)\\\\u([0-9a-f]{4})");
		return regex.Replace(str, (Match m1) => ((char)Convert.ToInt32(m1.Groups[1].Value, 16)).ToString());
	}
}
