// Stand-in for the Java class com.elronia.share.WechatShareBridge (WeChat share): reports installed and writes a shared image to persistentDataPath.
using System;
using System.IO;
using UnityEngine;

namespace com.elronia.share {

	internal class WechatShareBridge {
		private static readonly WechatShareBridge instance = new WechatShareBridge();

		public static WechatShareBridge getInstance() {
			return instance;
		}

		public void init(object activity, string appId) {
			Debug.Log("WechatShareBridge.init " + appId);
		}

		public bool isWechatInstalled() {
			return true;
		}

		public void shareToSession(byte[] data, int length) {
			Save("session", data, length);
		}

		public void shareToTimeline(byte[] data, int length) {
			Save("timeline", data, length);
		}

		private static void Save(string scene, byte[] data, int length) {
			string dir = Application.persistentDataPath;
			Directory.CreateDirectory(dir);
			string path;
			int n = 1;
			while (File.Exists(path = Path.Combine(dir, "wechat_" + scene + "_" + n + ".png"))) {
				n++;
			}
			using (FileStream file = File.Create(path)) {
				file.Write(data, 0, Math.Min(length, data.Length));
			}
			string line = "WeChat share to " + scene + ": image written to " + path;
			Debug.Log(line);
			Console.WriteLine(line);
		}
	}
}
