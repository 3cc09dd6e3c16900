using UnityEngine;

/// <summary>
/// Added to a label's object by UILabelExtension; moves the label's number from one value to
/// another in real time, so it also runs while the game is paused.
/// </summary>
public class LabelCounter : MonoBehaviour {

	public UILabel label;

	long from;
	long to;
	float duration;
	float delay;
	float elapsed;
	bool asTime;

	/// <summary>
	/// A label that is not active is set to the final value at once.
	/// </summary>
	public static void begin(UILabel label, long from, long to, float duration, float delay, bool asTime) {
		LabelCounter counter = null;
		foreach (LabelCounter c in label.GetComponents<LabelCounter>()) {
			if (c.label == label) {
				counter = c;
			}
		}
		if (counter == null) {
			counter = label.gameObject.AddComponent<LabelCounter>();
			counter.label = label;
		}
		counter.from = from;
		counter.to = to;
		counter.duration = duration;
		counter.delay = delay;
		counter.elapsed = 0f;
		counter.asTime = asTime;
		counter.enabled = true;
		if (!label.gameObject.activeInHierarchy || (duration <= 0f && delay <= 0f)) {
			counter.show(to);
			counter.enabled = false;
		} else if (delay <= 0f) {
			counter.show(from);
		}
	}

	void Update() {
		elapsed += Time.unscaledDeltaTime;
		if (elapsed < delay) {
			return;
		}
		float t = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		if (t >= 1f) {
			show(to);
			enabled = false;
		} else {
			show(from + (long)((to - from) * (double)t));
		}
	}

	void show(long value) {
		if (asTime) {
			label.text = string.Format("{0:d2}:{1:d2}", value / 60, value % 60);
		} else {
			label.text = value.ToString();
		}
	}
}
