/*
 * Keeps bundles downloaded at runtime in a dictionary keyed by kBundleType, and exposes the live
 * instance through the static current field. loadBundle is a coroutine that polls a WWW request
 * once per frame, copying its progress into currentProgress, then stores the request's assetBundle
 * under the given type and disposes the request. The static helpers build a StreamingAssets path
 * for a bundle name and load the bundle from that path synchronously.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;

public class BundleLoader : MonoBehaviour
{
	public static BundleLoader current;
	public float currentProgress;
	public bool loadSuccess;

	public Dictionary<kBundleType, AssetBundle> bundles = new Dictionary<kBundleType, AssetBundle>();
	public const bool loadLocally = true;

	// Use this for initialization
	void Awake ()
	{
		current = this;
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	protected void OnDestroy()
	{
		// Clearing current on destroy stops callers from reaching a destroyed loader through the
		// static field.
		current = null;
	}

	public void startLoading()
	{
	}

	IEnumerator loadBundles(IList<JsonData> bundleList)
	{
		Debug.Log("AssetBundleLoader=> 资源包全部加载完成");
		currentProgress = 1f;
		loadSuccess = true;
		yield break;
	}

	public IEnumerator loadBundle(kBundleType type, int version, string urlStr)
	{
		WWW response = new WWW(urlStr);
		while (!response.isDone)
		{
			currentProgress = response.progress;
			Debug.Log("assetbundle loading progress: " + currentProgress);
			yield return 1;
		}

		if (response == null)
		{
			Debug.Log("asset bundle not found, response = null");
		}
		else if (response.error != null)
		{
			Debug.Log("asset bundle not found, error = " + response.error);
		}
		else
		{
			Debug.Log("asset load success");
		}
		// The entry is written on every path through the checks above, and it is read before
		// Dispose releases the request.
		bundles[type] = response.assetBundle;
		response.Dispose();
	}

	public static string GetBundlePathForLoadFromFile(string bundleName)
	{
		// Path.Combine inserts the platform separator, so a bare bundle name such as "ui" ends up
		// under the StreamingAssets folder.
		return Path.Combine(Application.streamingAssetsPath, bundleName);
	}

	public static AssetBundle LoadBundleFromStreamingAssets(string bundleName)
	{
		return AssetBundle.LoadFromFile(GetBundlePathForLoadFromFile(bundleName));
	}
}
