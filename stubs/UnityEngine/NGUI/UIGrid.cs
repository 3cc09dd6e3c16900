// Stand-in for NGUI's UIGrid: lays its children out in rows or columns of fixed-size cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour {

	public enum Arrangement {
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Cells per row (Horizontal) or column (Vertical); 0 means one unbroken line.
	public int maxPerLine = 0;
	public bool hideInactive = true;
	// Set to lay the grid out again on its next Update.
	public bool repositionNow = false;

	void Start() {
		Reposition();
	}

	void Update() {
		if (repositionNow) {
			Reposition();
		}
	}

	// Children in sibling order, without inactive ones when hideInactive is set.
	public List<Transform> GetChildList() {
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i) {
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) {
				list.Add(child);
			}
		}
		return list;
	}

	// Cell (x, y) of the i-th child sits at (x * cellWidth, -y * cellHeight), filling rows first for Horizontal and columns first for Vertical.
	public void Reposition() {
		repositionNow = false;
		List<Transform> list = GetChildList();
		int x = 0;
		int y = 0;
		foreach (Transform t in list) {
			float depth = t.localPosition.z;
			if (arrangement == Arrangement.Horizontal) {
				t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, depth);
			} else {
				t.localPosition = new Vector3(cellWidth * y, -cellHeight * x, depth);
			}
			if (++x >= maxPerLine && maxPerLine > 0) {
				x = 0;
				++y;
			}
		}

		UICenterOnChild center = GetComponent<UICenterOnChild>();
		if (center != null && center.enabled) {
			center.Recenter();
		}
	}
}
