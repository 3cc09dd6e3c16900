using UnityEngine;

/// <summary>
/// Counts a label's number up or down to a value over a duration, ending exactly on it.
/// </summary>
public static class UILabelExtension {

	/// <summary>
	/// Counts from the number the label shows now (0 if it shows none).
	/// </summary>
	public static void changeNumberTo(this UILabel label, long to, float duration, float delay) {
		long from;
		if (!long.TryParse(label.text, out from)) {
			from = 0;
		}
		LabelCounter.begin(label, from, to, duration, delay, false);
	}

	public static void changeNumber(this UILabel label, long from, long to, float duration) {
		LabelCounter.begin(label, from, to, duration, 0f, false);
	}

	/// <summary>
	/// The values are seconds, shown as mm:ss.
	/// </summary>
	public static void changeTimeMinSec(this UILabel label, long from, long to, float duration) {
		LabelCounter.begin(label, from, to, duration, 0f, true);
	}
}
