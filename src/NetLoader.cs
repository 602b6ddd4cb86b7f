/*
 * Loads a pet or egg model for whoever asked and hands a copy of it to their callback, then removes
 * the GameObject it sits on (callers make one for each load). A model id is "<name>_<type>": type 0
 * is an asset bundle on the server, downloaded once per version into the cache, whose progress
 * PetUpdateController.getModelLoadPercent reports by name while it runs; other types ship with the
 * game under Resources/PetEggs. It also sends the device log of one start-up step.
 */
using System;
using System.Collections;
using UnityEngine;

public class NetLoader : MonoBehaviour
{
	private const string ServerUrl = "http://center.aldenia.example/";

	// The bundle this loader is downloading, as PetUpdateController knows it, and its download.
	private string bundleName;
	private WWW www;

	/// <summary>
	/// Loads modelId (see above) and calls back with modelId and the new copy of the model; a
	/// bundle that fails to download is logged and calls nothing.
	/// </summary>
	public void getModel(string modelId, int version, Action<string, GameObject> callback)
	{
		string name = modelId.Split('_')[0];
		if (modelId.EndsWith("_0"))
		{
			StartCoroutine(LoadBundle(modelId, name, version, callback));
			return;
		}
		GameObject model = Instantiate(Resources.Load("PetEggs/" + name, typeof(GameObject))) as GameObject;
		Destroy(gameObject);
		callback(modelId, model);
	}

	/// <summary>Downloads a server model into the cache, for a later getModel to find there.</summary>
	public void loadNotHaveModel(string modelId, int version)
	{
		StartCoroutine(LoadBundle(modelId, modelId.Split('_')[0], version, null));
	}

	/// <summary>How far the download has got, from 0 to 1 (0 before it starts).</summary>
	public float getLoadPecent()
	{
		return www != null ? www.progress : 0f;
	}

	/// <summary>Sends which start-up step this device reached, with the device's id, model and memory.</summary>
	public void startSendLog(int step)
	{
		StartCoroutine(SendLog(ServerUrl + "deviceLog?step=" + step
			+ "&device=" + Uri.EscapeDataString(SystemInfo.deviceUniqueIdentifier)
			+ "&model=" + Uri.EscapeDataString(SystemInfo.deviceModel)
			+ "&memory=" + SystemInfo.systemMemorySize));
	}

	private IEnumerator LoadBundle(string modelId, string name, int version, Action<string, GameObject> callback)
	{
		bundleName = name;
		if (PetUpdateController.self != null)
		{
			PetUpdateController.self.addLoader(gameObject, name);
		}
		www = WWW.LoadFromCacheOrDownload(ServerUrl + "u3d/" + name + ".unity3d", version);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("NetLoader: model " + modelId + " not loaded: " + www.error);
		}
		else
		{
			AssetBundle bundle = www.assetBundle;
			if (callback != null)
			{
				callback(modelId, Instantiate(bundle.mainAsset) as GameObject);
			}
			bundle.Unload(false);
		}
		Destroy(gameObject);
	}

	private IEnumerator SendLog(string url)
	{
		WWW request = new WWW(url);
		yield return request;
		Debug.Log("NetLoader: device log " + (request.error ?? "sent"));
		Destroy(gameObject);
	}

	private void OnDestroy()
	{
		GameObject loader;
		if (bundleName != null && PetUpdateController.self != null
			&& PetUpdateController.self.loaderDics.TryGetValue(bundleName, out loader) && ReferenceEquals(loader, gameObject))
		{
			PetUpdateController.self.deleteLoader(bundleName);
		}
	}
}
