// Stand-in for NGUI's NGUITools: helpers to add children and components, parse colors, and the global sound volume.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools {

	static float mGlobalVolume = 1f;

	public static float soundVolume {
		get { return mGlobalVolume; }
		set { mGlobalVolume = value; }
	}

	// A copy of prefab under parent, with a reset local pose and the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		if (prefab == null) {
			return null;
		}
		if (parent == null) {
			return Object.Instantiate(prefab) as GameObject;
		}
		GameObject go = Object.Instantiate(prefab, parent.transform) as GameObject;
		if (go != null) {
			Transform t = go.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	// Detaches every child and destroys it (at the end of the frame).
	public static void DestroyChildren(Transform t) {
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < t.childCount; ++i) {
			children.Add(t.GetChild(i));
		}
		foreach (Transform child in children) {
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}

	public static T AddMissingComponent<T>(GameObject go) where T : Component {
		T comp = go.GetComponent<T>();
		if (comp == null) {
			comp = go.AddComponent<T>();
		}
		return comp;
	}

	// "RRGGBB" or "RRGGBBAA" hex digits starting at offset.
	public static Color ParseColor(string text, int offset) {
		float r = HexByte(text, offset) / 255f;
		float g = HexByte(text, offset + 2) / 255f;
		float b = HexByte(text, offset + 4) / 255f;
		float a = (text.Length >= offset + 8) ? HexByte(text, offset + 6) / 255f : 1f;
		return new Color(r, g, b, a);
	}

	static int HexByte(string text, int offset) {
		return (HexDigit(text[offset]) << 4) | HexDigit(text[offset + 1]);
	}

	static int HexDigit(char ch) {
		if (ch >= '0' && ch <= '9') {
			return ch - '0';
		}
		if (ch >= 'a' && ch <= 'f') {
			return ch - 'a' + 10;
		}
		if (ch >= 'A' && ch <= 'F') {
			return ch - 'A' + 10;
		}
		return 0xF;
	}
}
