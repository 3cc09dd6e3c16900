using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ignores all touches for a while (real time) by disabling every UI camera, including those of
/// scenes loaded meanwhile, then enables them again.
/// </summary>
public class DisableTouch : MonoBehaviour {

	static DisableTouch current;

	float endTime;
	List<UICamera> disabledCameras = new List<UICamera>();

	public static void begin(float seconds) {
		if (current == null) {
			GameObject go = new GameObject("DisableTouch");
			DontDestroyOnLoad(go);
			current = go.AddComponent<DisableTouch>();
		}
		current.endTime = Mathf.Max(current.endTime, Time.realtimeSinceStartup + seconds);
		current.enabled = true;
		current.disableCameras();
	}

	void Update() {
		if (Time.realtimeSinceStartup < endTime) {
			disableCameras();
			return;
		}
		foreach (UICamera cam in disabledCameras) {
			if (cam != null) {
				cam.enabled = true;
			}
		}
		disabledCameras.Clear();
		enabled = false;
	}

	void disableCameras() {
		foreach (UICamera cam in UICamera.list) {
			if (cam.enabled) {
				cam.enabled = false;
				disabledCameras.Add(cam);
			}
		}
	}
}
