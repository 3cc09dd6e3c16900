using UnityEngine;

/// <summary>
/// The marker UIEdgeOfScreen keeps at the screen edge: an icon and an arrow pointing outwards.
/// </summary>
public class EdgeIndicator : MonoBehaviour {
	public UISprite icon;
	public GameObject dirArrow;
}
