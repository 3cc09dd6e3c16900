// Stand-in for NGUI's UIScrollView: a panel whose content moves along one axis; callbacks for the start and end of movement.
using UnityEngine;

public class UIScrollView : MonoBehaviour {

	public enum Movement {
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;

	public OnDragNotification onDragStarted;
	public OnDragNotification onStoppedMoving;

	UIPanel mPanel;

	public UIPanel panel {
		get {
			if (mPanel == null) {
				mPanel = GetComponent<UIPanel>();
			}
			return mPanel;
		}
	}

	public bool canMoveHorizontally {
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
	}

	public bool canMoveVertically {
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
	}
}
