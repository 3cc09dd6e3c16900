/*
 * Floating on-screen joystick. A drag that starts on empty space or on the stick moves the stick
 * to the touch point and tracks the finger offset within half the frame width. Each frame, that
 * offset becomes camera-relative ground movement for the character. Only one touch is tracked at a
 * time. Ending the drag or disabling the stick stops the character and parks the stick at the run
 * button's position mirrored across x = 0.
 */
using System;
using UnityEngine;

public class JoyStick : MonoBehaviour {
	public Character character;

	public UISprite frame;
	public UISprite ball;

	[SerializeField]
	private bool isPress;
	[SerializeField]
	private bool isEnable;

	private Vector3 uiOrigin;
	private Vector3 dragPos;
	private float dragMax;
	private UICamera.MouseOrTouch touch;

	protected void Awake() {
		UICamera.onDragStart += didDragStart;

		dragMax = frame.localSize.x / 2;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!isEnable)
			return;

		if (!isPress)
			return;

		Vector3 movePos = Vector3.zero;

		// Both axes are built flat on the ground plane, so camera pitch does not tilt the
		// movement; move normalizes the result, so only direction counts.
		var right = Vector3.Cross(Vector3.up, Camera.main.transform.forward).normalized;
		movePos += right * dragPos.x / dragMax;

		var forward = Vector3.Cross(Camera.main.transform.right, Vector3.up).normalized;
		movePos += forward * dragPos.y / dragMax;

		if(movePos!=Vector3.zero) {
			character.move(movePos);
		}
	}

	protected void OnDestroy() {
		UICamera.onDragStart -= didDragStart;
	}

	void didDragStart(GameObject go) {
		if (!isEnable)
			return;

		if (touch != null)
			return;

		// A null target or the fall-through object means the drag began away from other widgets.
		if (null == go || UICamera.fallThrough == go || gameObject.Equals(go) ) {
			isPress = true;

			// touch
			touch = UICamera.currentTouch;
			touch.dragged = gameObject;
			var touchPos = new Vector3(touch.pos.x, touch.pos.y, UICamera.mainCamera.transform.position.z);
			uiOrigin = UICamera.mainCamera.ScreenToWorldPoint(touchPos);

			// shown joystick
			transform.position = new Vector3(uiOrigin.x, uiOrigin.y, 0f);

			// character
			character.setMoving(true);
		}
	}

	void OnDrag(Vector2 delta) {
		if (!isEnable)
			return;

		if (!isPress)
			return;

		var touchPos = new Vector3(touch.pos.x, touch.pos.y, UICamera.mainCamera.transform.position.z);
		var touchWorldPos = UICamera.mainCamera.ScreenToWorldPoint(touchPos);

		dragPos = transform.InverseTransformPoint(touchWorldPos);
		// A 200-wide frame gives dragMax 100, so an offset of (120, 160) is clamped to (60, 80).
		if (dragPos.magnitude > dragMax) {
			dragPos = dragPos.normalized * dragMax;
		}

		ball.transform.localPosition = dragPos;
	}

	void OnDragEnd() {
		isPress = false;

		// character
		character.setMoving(false);

		// reset
		touch = null;
		resetPos();
	}

	void resetPos() {
		var runTapPos = MainSceneController.current.runTap.transform.position;
		transform.position = new Vector3(-runTapPos.x, runTapPos.y, 0f);

		ball.transform.localPosition = Vector3.zero;
	}

	public void setEnable(bool val) {
		isEnable = val;

		if(!val) {
			// Disabling ends any active drag, so the character stops walking.
			OnDragEnd();
		}
	}
}
