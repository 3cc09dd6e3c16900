using UnityEngine;

/// <summary>
/// A single modal panel shown while waiting (e.g. for a purchase). It blocks the screen at once,
/// shows its content after delay and removes itself after timeout, both in real time.
/// </summary>
public class LoadingPanel : MonoBehaviour {

	static LoadingPanel current;

	float timeout;
	float delay;
	float elapsed;

	public static void show(float timeout, float delay) {
		if (current == null) {
			current = CommonUI.createUI<LoadingPanel>();
			if (current == null) {
				return;
			}
		}
		current.timeout = timeout;
		current.delay = delay;
		current.elapsed = 0f;
		current.showContent(delay <= 0f);
	}

	public static void remove() {
		if (current != null) {
			Destroy(current.gameObject);
			current = null;
		}
	}

	void Update() {
		elapsed += Time.unscaledDeltaTime;
		if (elapsed >= timeout) {
			remove();
		} else if (elapsed >= delay) {
			showContent(true);
		}
	}

	void showContent(bool val) {
		foreach (Transform child in transform) {
			if (child.gameObject.activeSelf != val) {
				child.gameObject.SetActive(val);
			}
		}
	}
}
