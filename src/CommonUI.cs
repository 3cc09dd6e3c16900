using UnityEngine;

/// <summary>
/// Creating UI from prefabs and loading art; assets are read from Resources under the bundle's
/// name, as the CSV tables are.
/// </summary>
public static class CommonUI {

	/// <summary>
	/// Instantiates Resources "UI/{prefabName}" (the type's name when null) under parent, or under
	/// the newest UIRoot; null when the prefab or the component is missing.
	/// </summary>
	public static T createUI<T>(string prefabName = null, GameObject parent = null) where T : Component {
		GameObject go = createUI(prefabName ?? typeof(T).Name, parent);
		if (go == null) {
			return null;
		}
		return go.GetComponent<T>();
	}

	public static GameObject createUI(string name, GameObject parent) {
		GameObject prefab = Resources.Load("UI/" + name) as GameObject;
		if (prefab == null) {
			Debug.Log("CommonUI=> no UI prefab " + name);
			return null;
		}
		if (parent == null && UIRoot.list.Count > 0) {
			parent = UIRoot.list[UIRoot.list.Count - 1].gameObject;
		}
		GameObject go = parent != null ? NGUITools.AddChild(parent, prefab) : Object.Instantiate(prefab);
		go.name = name;
		return go;
	}

	public static GameObject loadPrefabFromAssetBundle(string bundleName, string prefabName) {
		return Resources.Load(bundleName + "/" + prefabName) as GameObject;
	}

	public static GameObject loadCharacterModelFromAssetBundle(int modelId, int color) {
		return loadPrefabFromAssetBundle("Characters", string.Format("{0}_{1}", modelId, color));
	}

	/// <summary>
	/// Parents child at parent's origin with no local rotation; its scale and layer are kept.
	/// </summary>
	public static void addChild(GameObject parent, GameObject child) {
		Transform t = child.transform;
		t.SetParent(parent.transform, false);
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Keeps a UI object over a world object.
	/// </summary>
	public static void uiFollowObj(GameObject ui, GameObject target) {
		UIFollowTarget follow = NGUITools.AddMissingComponent<UIFollowTarget>(ui);
		follow.target = target.transform;
	}

	public static void changeLayer(GameObject go, int layer, bool recursive) {
		go.layer = layer;
		if (recursive) {
			foreach (Transform child in go.transform) {
				changeLayer(child.gameObject, layer, true);
			}
		}
	}

	/// <summary>
	/// True when the object's position is in front of the main camera and inside its viewport.
	/// </summary>
	public static bool isObjectInView(GameObject go) {
		Camera cam = Camera.main;
		if (cam == null) {
			return false;
		}
		Vector3 p = cam.WorldToViewportPoint(go.transform.position);
		return p.z > 0 && p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1;
	}
}
