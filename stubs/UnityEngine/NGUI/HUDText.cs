// Stand-in for HUD Text's HUDText: floating texts (damage, heals) that each stay a while, then fade away.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour {

	class Entry {
		public string text;
		public Color color;
		public float time;
		public float stay;
	}

	// Seconds an entry floats and fades after its stay time.
	public float lifetime = 1.5f;

	List<Entry> mList = new List<Entry>();

	// Texts currently shown, oldest first.
	public List<string> visibleTexts {
		get {
			Expire();
			List<string> texts = new List<string>();
			foreach (Entry e in mList) {
				texts.Add(e.text);
			}
			return texts;
		}
	}

	// Numbers show with their sign ("+5", "-3"); anything else as its text.
	public void Add(object obj, Color c, float stayDuration) {
		if (!enabled) {
			return;
		}
		string text;
		if (obj is int || obj is float || obj is long || obj is double) {
			float val = System.Convert.ToSingle(obj);
			int rounded = Mathf.RoundToInt(val);
			text = val < 0f ? rounded.ToString() : "+" + rounded;
		} else {
			text = obj == null ? "" : obj.ToString();
		}
		Entry e = new Entry();
		e.text = text;
		e.color = c;
		e.time = Time.realtimeSinceStartup;
		e.stay = stayDuration;
		mList.Add(e);
	}

	void Update() {
		Expire();
	}

	void Expire() {
		float now = Time.realtimeSinceStartup;
		mList.RemoveAll(e => now > e.time + e.stay + lifetime);
	}
}
