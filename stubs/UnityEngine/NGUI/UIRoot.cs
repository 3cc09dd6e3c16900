// Stand-in for NGUI's UIRoot: the top of a UI hierarchy, scaled so activeHeight UI units fill the screen height.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour {

	static List<UIRoot> mList = new List<UIRoot>();

	// Active roots in the order they were enabled (destroyed ones are dropped on access).
	public static List<UIRoot> list {
		get {
			mList.RemoveAll(r => r == null);
			return mList;
		}
	}

	public int manualHeight = 720;

	public int activeHeight {
		get { return manualHeight; }
	}

	protected virtual void Awake() {
		UpdateScale();
	}

	protected virtual void OnEnable() {
		if (!mList.Contains(this)) {
			mList.Add(this);
		}
	}

	protected virtual void OnDisable() {
		mList.Remove(this);
	}

	protected virtual void Update() {
		UpdateScale();
	}

	void UpdateScale() {
		if (activeHeight > 0) {
			float size = 2f / activeHeight;
			transform.localScale = new Vector3(size, size, size);
		}
	}
}
