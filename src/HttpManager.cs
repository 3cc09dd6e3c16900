/*
 * Sends GET and POST requests as coroutines and hands LitJson results to callbacks. sharedManager
 * finds this component on AppDelegate.current. Each coroutine yields on a WWW request, then either
 * logs and calls failure, or parses response.text with JsonMapper and calls success. The
 * coroutines are private, so they must be started with StartCoroutine from this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;


public class HttpManager : MonoBehaviour 
{
#region 单例
	public static HttpManager sharedManager()
	{
		return AppDelegate.current.GetComponent<HttpManager>();
	}
#endregion

#region 构建
	//构建URL
	private string absoulteUrl(string subUrl)
	{
		int port;
		// The first path segment picks the port. For example, "map/list" uses 10168, while
		// "user/login" or any other prefix uses 9090.
		string fun = subUrl.Split('/')[0];
		switch (fun) {
		case "map":
			port = 10168;
			break;
		default:
			port = 9090;
			break;
		}
		return string.Format ("{0}:{1}/{2}", "http://game-server.example", port, subUrl);
	}

	//构建header
	private Dictionary<string, string> header()
	{
		WWWForm form = new WWWForm();
		// The WWWForm's default headers are used as a base, and Content-Type is overridden because
		// the POST body is raw JSON bytes, not form fields.
		Dictionary<string ,string> headers = form.headers;
		headers["Content-Type"] = "application/json";
		return headers;
	}
#endregion

#region http
	IEnumerator getObject(string urlStr, System.Action<JsonData> success, System.Action<WWW> failure)
	{
		WWW response = new WWW(urlStr);
		yield return response;
		
		if (response.error != null)
		{
			Debug.Log("http get failed, error = " + response.error);
			if (failure != null)
			{
				failure(response);
			}
		}
		else
		{
			// JsonMapper throws on text that is not valid JSON. Neither callback then runs, and
			// the coroutine ends with the exception.
			JsonData json = JsonMapper.ToObject(response.text);
			if (success != null)
			{
				success(json);
			}
		}
	}
	
	IEnumerator getObject<T>(string urlStr, System.Action<T> success, System.Action<WWW> failure)
	{
		WWW response = new WWW(urlStr);
		yield return response;
		
		if (response.error != null)
		{
			Debug.Log("http get failed, error = " + response.error);
			if (failure != null)
			{
				failure(response);
			}
		}
		else
		{
			// T must be shaped like the JSON so that LitJson can map fields by name.
			T result = JsonMapper.ToObject<T>(response.text);
			if (success != null)
			{
				success(result);
			}
		}
	}
	
	IEnumerator postObject(string urlStr, object body, System.Action<JsonData> success, System.Action<WWW> failure) {
		string json = JsonMapper.ToJson(body);
		byte[] rawData = Encoding.UTF8.GetBytes (json);
		// Passing a body with headers makes WWW send a POST.
		WWW response = new WWW (urlStr, rawData, header()); 
		yield return response;
		
		if (response.error != null)
		{
			Debug.LogFormat("http post failed, error = {0}\n{1}", response.error, response.text);
			if (failure != null)
			{
				failure(response);
			}
		}
		else
		{
			JsonData result = JsonMapper.ToObject(response.text);
			if (success != null)
			{
				success(result);
			}
		}
	}

	IEnumerator postObject<T>(string urlStr, object body, System.Action<T> success, System.Action<WWW> failure) {
		
		string json = JsonMapper.ToJson(body);
		byte[] rawData = Encoding.UTF8.GetBytes (json);
		WWW response = new WWW (urlStr, rawData, header()); 
		yield return response;
		
		if (response.error != null)
		{
			Debug.LogFormat("http post failed, error = {0}\n{1}", response.error, response.text);
			if (failure != null)
			{
				failure(response);
			}
		}
		else
		{
			T result = JsonMapper.ToObject<T>(response.text);
			if (success != null)
			{
				success(result);
			}
		}
	}
#endregion


}
