// Stand-in for UnityEngine.SceneManagement: Scene, SceneManager and LoadSceneMode; scene contents come from builders registered with Engine.RegisterScene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	internal sealed class SceneData
	{
		static int nextHandle;
		public readonly string name;
		public readonly int handle = ++nextHandle;
		public bool loaded = true;

		public SceneData(string name) { this.name = name; }
	}

	public struct Scene
	{
		internal readonly SceneData data;

		internal Scene(SceneData data) { this.data = data; }

		public string name { get { return data == null ? null : data.name; } }
		/// <summary>
		/// Always built from the scene name under Assets/Scenes here, while Unity returns the scene
		/// asset's real path, which may be in any folder.
		/// </summary>
		public string path { get { return data == null ? "" : "Assets/Scenes/" + data.name + ".unity"; } }
		public bool isLoaded { get { return data != null && data.loaded; } }
		public int handle { get { return data == null ? 0 : data.handle; } }
		public GameObject[] GetRootGameObjects() { return Engine.Roots(data).ToArray(); }
		public void GetRootGameObjects(List<GameObject> rootGameObjects)
		{
			rootGameObjects.Clear();
			rootGameObjects.AddRange(Engine.Roots(data));
		}

		public static bool operator ==(Scene a, Scene b) { return a.data == b.data; }
		public static bool operator !=(Scene a, Scene b) { return a.data != b.data; }
		public override bool Equals(object o) { return o is Scene && ((Scene)o).data == data; }
		public override int GetHashCode() { return handle; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.QueueLoad(sceneName, LoadSceneMode.Single, false); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.QueueLoad(sceneName, mode, false); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.QueueLoad(sceneName, LoadSceneMode.Single, true); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.QueueLoad(sceneName, mode, true); }
		public static AsyncOperation UnloadSceneAsync(string sceneName) { return Engine.QueueUnload(GetSceneByName(sceneName).data); }
		public static AsyncOperation UnloadSceneAsync(Scene scene) { return Engine.QueueUnload(scene.data); }

		public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded || scene.data == Engine.dontDestroyScene) return false;
			Engine.activeScene = scene.data;
			return true;
		}
		public static Scene GetSceneByName(string name)
		{
			foreach (SceneData s in Engine.scenes) if (s.name == name) return new Scene(s);
			return new Scene(null);
		}
	}
}
