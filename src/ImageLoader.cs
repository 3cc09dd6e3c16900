using UnityEngine;
using System;
using System.Collections;
using System.IO;


public class ImageLoader : MonoBehaviour 
{
	#region 单例
	public static ImageLoader sharedLoader()
	{
		return AppDelegate.current.GetComponent<ImageLoader>();
	}
	#endregion

	/// <summary>
	/// 下载图片
	/// </summary>
	/// <param name="urlStr">Url string.</param>
	/// <param name="completion">Completion.</param>
	/// <param name="downfail">Downfail.</param>
	public void startLoading(string urlStr,Action<WWW> completion,Action downfail, bool isJpg)
	{
		// URLs with equal hash codes share one cache file.
		string imagePath = CommonInfo.imageCachePath()+urlStr.GetHashCode(); 
		if(!File.Exists(imagePath))
		{
			StartCoroutine(downLoadImage(urlStr,completion,downfail, isJpg));
		}
		else
		{
			StartCoroutine(loadLocalImage(urlStr,completion,downfail));
		}
	}
	

	/// <summary>
	/// 下载图片
	/// </summary>
	/// <returns>The load image.</returns>
	/// <param name="urlStr">Url string.</param>
	/// <param name="completion">Completion.</param>
	/// <param name="fail">Fail.</param>
	private IEnumerator downLoadImage(string urlStr,Action<WWW> completion,Action fail, bool isjpg)
	{
		WWW image = new WWW(urlStr);
		yield return image;
		string filePath = CommonInfo.imageCachePath()+urlStr.GetHashCode();
		// Only a completed request with no error is treated as success. Anything else calls fail,
		// if provided, and writes nothing to the cache.
		if(image.isDone && (string.IsNullOrEmpty(image.error)) )
		{	
			byte[] bytes;
			if(isjpg)
			{
				// The cache stores the decoded texture re-encoded as JPG or PNG, not the original
				// downloaded bytes.
				bytes =  image.texture.EncodeToJPG();
			}
			else
			{
				bytes = image.texture.EncodeToPNG();
			}
			File.WriteAllBytes(filePath, bytes);

			// completion is called without a null check, so callers must pass one.
			completion(image);
		}
		else
		{
			if(fail != null)
				fail();
		}
	}

	/// <summary>
	/// 加载本地文件
	/// </summary>
	/// <returns>The local image.</returns>
	/// <param name="urlStr">Url string.</param>
	/// <param name="completion">Completion.</param>
	/// <param name="fail">Fail.</param>
	public IEnumerator loadLocalImage(string urlStr,Action<WWW> completion,Action fail)
	{
		string filePath = "file:///"+CommonInfo.imageCachePath() + urlStr.GetHashCode();
		WWW image = new WWW(filePath);
		yield return image;
		if(image.isDone && (string.IsNullOrEmpty(image.error)) )
		{	
			completion(image);
		}
		else
		{
			if(fail != null)
				fail();
		}
	}


	/// <summary>
	/// 保存图片到本地缓存
	/// </summary>
	/// <param name="texture">Texture.</param>
	/// <param name="name">Name.</param>
	public void saveImageToLocal(Texture2D texture,string name)
	{
		string filePath = CommonInfo.imageCachePath()+name.GetHashCode();
		if(File.Exists(filePath ))
		{
			File.Delete(filePath);
		}

		// Always encoded as JPG, whatever the source format.
		byte[] bytes =  texture.EncodeToJPG();
		File.WriteAllBytes(filePath, bytes);
	}

}
