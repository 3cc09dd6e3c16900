/*
 * Extension methods that let any ISaveIntoFile implementor save its serializableData to
 * getFilePath() with BinaryFormatter, load it back, and delete the file. deserialize does nothing
 * when there is no path or no file, and it deletes a file that fails to deserialize, so the next
 * load starts fresh.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;


/// <summary>
/// 将数据对象保存到本地文件接口的相关扩展方法
/// </summary>
/// <remarks>通过扩展方法免去类多继承的烦恼</remarks>
public static class ISaveIntoFileExtension {
	/// <summary>
	/// 序列化数据到文件
	/// </summary>
	public static void serialize(this ISaveIntoFile instance) {
		string path = instance.getFilePath();
		if (path == null) {
			return;
		}

		Debug.LogFormat("ISaveIntoFileExtension=> 正在序列化数据到本地文件:{0}", path);
		// FileMode.Create truncates an existing file. A failed serialize can therefore leave a
		// partial or empty file behind.
		FileStream fs = new FileStream(path, FileMode.Create);
		BinaryFormatter formatter = new BinaryFormatter();
		try {
			formatter.Serialize(fs, instance.serializableData);
		} catch (SystemException e) {
			Debug.LogError("ISaveIntoFileExtension=> Fail to serialize, reason:" + e.Message);
		} finally {
			fs.Close();
		}
	}

	/// <summary>
	/// 从文件反序列化数据
	/// </summary>
	public static void deserialize(this ISaveIntoFile instance) {
		string path = instance.getFilePath();
		if (string.IsNullOrEmpty(path) || !File.Exists(path)) {
			return;
		}

		FileStream fs = new FileStream(path, FileMode.Open);
		try {
			BinaryFormatter formatter = new BinaryFormatter();
			// On success, serializableData is replaced wholesale with the deserialized object
			// graph.
			instance.serializableData = formatter.Deserialize(fs);
		} catch (SystemException e) {
			Debug.LogError("ISaveIntoFileExtension=> Fail to deserialize, reason:" + e.Message);
			// The stream is closed before deleteFile, so the file is not still held open when it
			// is deleted. The second Close in finally has no further effect.
			fs.Close();
			deleteFile(instance);
		} finally {
			fs.Close();
		}
	}

	/// <summary>
	/// 删除存档文件
	/// </summary>
	public static void deleteFile(this ISaveIntoFile instance) {
		string path = instance.getFilePath();
		if (File.Exists(path)) {
			File.Delete(path);
		}
	}
}
