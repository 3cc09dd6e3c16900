// Stand-in for NGUI's UICamera: the UI's event camera (raycasts on the UI layer, touch state, drag events) and the Player's touch entry points.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour {

	public class MouseOrTouch {
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
	}

	public delegate void VoidDelegate(GameObject go);

	static List<UICamera> mAll = new List<UICamera>();

	public static VoidDelegate onDragStart;
	// Receives the events that hit no UI collider.
	public static GameObject fallThrough;
	// The touch being dragged (null when none).
	public static MouseOrTouch currentTouch;
	public static RaycastHit lastHit;
	public static GameObject hoveredObject;

	// Live UI cameras in creation order.
	public static List<UICamera> list {
		get {
			mAll.RemoveAll(c => c == null);
			return mAll;
		}
	}

	// The first enabled UI camera on an active object, or null.
	public static UICamera eventHandler {
		get {
			foreach (UICamera cam in list) {
				if (cam.isActiveAndEnabled) {
					return cam;
				}
			}
			return null;
		}
	}

	// Camera of the first enabled UI camera; while all are disabled (input blocked), that of the first live one.
	public static Camera mainCamera {
		get {
			UICamera cam = eventHandler;
			if (cam == null && list.Count > 0) {
				cam = list[0];
			}
			return cam != null ? cam.GetComponent<Camera>() : null;
		}
	}

	// False while no UI camera is enabled (DisableTouch): the entry points below then ignore input.
	public static bool inputEnabled {
		get { return eventHandler != null; }
	}

	protected virtual void Awake() {
		if (!mAll.Contains(this)) {
			mAll.Add(this);
		}
	}

	protected virtual void OnDestroy() {
		mAll.Remove(this);
	}

	// Casts a ray from a screen point through every enabled UI camera against colliders on the UI layer; sets lastHit and hoveredObject.
	public static bool Raycast(Vector3 inPos) {
		int mask = 1 << LayerMask.NameToLayer("UI");
		foreach (UICamera uiCam in list) {
			if (!uiCam.isActiveAndEnabled) {
				continue;
			}
			Camera cam = uiCam.GetComponent<Camera>();
			if (cam == null) {
				continue;
			}
			Ray ray = cam.ScreenPointToRay(inPos);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, float.PositiveInfinity, mask)) {
				lastHit = hit;
				hoveredObject = hit.collider.gameObject;
				return true;
			}
		}
		lastHit = new RaycastHit();
		hoveredObject = null;
		return false;
	}

	static void Notify(GameObject go, string funcName, object arg) {
		if (go != null && go.activeInHierarchy) {
			go.SendMessage(funcName, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	// --- Entry points for the Player: each returns false when input is blocked or there is nothing to act on. ---

	// A tap: OnPress(true), OnPress(false), then OnClick, sent to the object.
	public static bool Click(GameObject go) {
		if (!inputEnabled || go == null || !go.activeInHierarchy) {
			return false;
		}
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		return true;
	}

	// OnPress(pressed) sent to the object.
	public static bool Press(GameObject go, bool pressed) {
		if (!inputEnabled || go == null || !go.activeInHierarchy) {
			return false;
		}
		Notify(go, "OnPress", pressed);
		return true;
	}

	// A finger goes down at screenPos and starts dragging: onDragStart gets the UI object hit there, else fallThrough (may be null).
	public static bool DragStart(Vector2 screenPos) {
		if (!inputEnabled) {
			return false;
		}
		GameObject go = Raycast(screenPos) ? lastHit.collider.gameObject : fallThrough;
		MouseOrTouch touch = new MouseOrTouch();
		touch.pos = screenPos;
		touch.lastPos = screenPos;
		touch.current = go;
		touch.pressed = go;
		touch.dragged = go;
		currentTouch = touch;
		Notify(go, "OnDragStart", null);
		if (onDragStart != null) {
			onDragStart(go);
		}
		return true;
	}

	// The dragging finger moves to screenPos: OnDrag(delta) is sent to currentTouch.dragged.
	public static bool DragMove(Vector2 screenPos) {
		if (!inputEnabled || currentTouch == null) {
			return false;
		}
		MouseOrTouch touch = currentTouch;
		touch.lastPos = touch.pos;
		touch.delta = screenPos - touch.pos;
		touch.totalDelta = touch.totalDelta + touch.delta;
		touch.pos = screenPos;
		Notify(touch.dragged, "OnDrag", touch.delta);
		return true;
	}

	// The dragging finger lifts: OnDragEnd is sent to currentTouch.dragged and the touch is cleared.
	public static bool DragEnd() {
		if (!inputEnabled || currentTouch == null) {
			return false;
		}
		MouseOrTouch touch = currentTouch;
		currentTouch = null;
		Notify(touch.dragged, "OnDragEnd", null);
		return true;
	}
}
