// Stand-in for NGUI's UIToggle: an on/off switch flipped by a click; a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour {

	// The toggle whose onChange is running.
	public static UIToggle current;

	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	// Before Start the value is only stored; Start then applies it and runs onChange once, as NGUI does.
	public bool value {
		get { return mStarted ? mIsActive : startsActive; }
		set {
			if (!mStarted) {
				startsActive = value;
			} else {
				Set(value);
			}
		}
	}

	void Start() {
		if (mStarted) {
			return;
		}
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick() {
		if (enabled) {
			value = !value;
		}
	}

	void Set(bool state) {
		if (mIsActive == state) {
			return;
		}
		mIsActive = state;
		if (current == null) {
			UIToggle before = current;
			current = this;
			try {
				EventDelegate.Execute(onChange);
			} finally {
				current = before;
			}
		}
	}
}
