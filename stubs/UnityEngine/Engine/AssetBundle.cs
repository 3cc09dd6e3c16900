// Stand-in for UnityEngine.AssetBundle: there is no bundle format here, a "bundle" is a file whose sibling files are its (text) assets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public class AssetBundle : Object {
		private string directory;
		private string bundlePath;

		public static AssetBundle LoadFromFile(string path) {
			if (!File.Exists(path)) {
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			AssetBundle bundle = new AssetBundle();
			bundle.bundlePath = Path.GetFullPath(path);
			bundle.directory = Path.GetDirectoryName(bundle.bundlePath);
			bundle.name = Path.GetFileName(path);
			return bundle;
		}

		public T LoadAsset<T>(string name) where T : Object {
			// Only TextAsset can come back here; any other requested type gives null, while Unity
			// loads whatever asset type the bundle holds.
			if (!typeof(T).IsAssignableFrom(typeof(TextAsset))) {
				return null;
			}
			string path = Path.Combine(directory, name);
			return File.Exists(path) && Path.GetFullPath(path) != bundlePath ? (T)(Object)Read(path) : null;
		}

		public Object[] LoadAllAssets() {
			List<Object> assets = new List<Object>();
			foreach (string path in Directory.GetFiles(directory)) {
				if (Path.GetFullPath(path) != bundlePath) {
					assets.Add(Read(path));
				}
			}
			return assets.ToArray();
		}

		private static TextAsset Read(string path) {
			TextAsset asset = new TextAsset(File.ReadAllText(path));
			asset.name = Path.GetFileNameWithoutExtension(path);
			return asset;
		}
	}
}
