using UnityEngine;
using System;


/// <summary>
/// Wraps an NGUI scroll view that centers on a child and can scale items by their distance from the
/// panel center.
/// </summary>
public class MyScrollView : MonoBehaviour {
	
	public UIScrollView scroller;
	public UIGrid container;
	public UICenterOnChild centerOnChild;
	
	public bool		adjustItemScale;	// whether scale scaler and small item by distance to center point.
	public float	midItemScale = 1.0f;
	
	[Header("Runtime")]
	public bool scrolling = false;
	public Action	onScrolling;
	public GameObject centeringObj = null;
	public Action<GameObject>	onCenterBegin;
	
	private Vector3[]	corners;
	private Vector3		panelCenter;
	private float panelWidth;
	
	protected void Awake(){
	}
	
	void Start () {
		this.corners = this.scroller.panel.worldCorners;
		// Panel center in this transform's local space, the midpoint of the bottom-left and
		// top-right world corners.
		this.panelCenter = this.transform.InverseTransformPoint((this.corners[2] + this.corners[0])*0.5f);
		if (this.scroller.canMoveHorizontally){
			this.panelWidth = this.GetComponent<UIWidget>().localSize.x;
		}else {
			this.panelWidth = this.GetComponent<UIWidget>().localSize.y;	// 竖直方向上移动
		}
		
		// Callbacks are assigned rather than added, so any handlers set earlier on these NGUI
		// components are replaced.
		this.centerOnChild.onCenter = onContainerBeginCenter;
		this.centerOnChild.onFinished = onContainerFinishCenter;
		this.scroller.onDragStarted = this.onScrollerDragStart;
		this.scroller.onStoppedMoving = this.onScrollerStopMoving;
		
		// adjust node's scale immediately
		if (this.adjustItemScale){
			this.doAdjustItemScale();
		}
	}
	
	
	void Update () {
		if (this.scrolling){
			if (this.adjustItemScale){
				this.doAdjustItemScale();
			}
			if (this.onScrolling != null){
				this.onScrolling();
			}
		}
	}
	
	
	/// <summary>
	/// The scale grows linearly from 1 at half the panel width to midItemScale at the center. For
	/// example, with midItemScale 1.2, width 400 and distance 100, ratio is 0.5 and scale is 1.1.
	/// Items beyond half the width keep their last scale.
	/// </summary>
	private void doAdjustItemScale(){
		var childList = this.container.GetChildList();
		foreach(var item in childList){
			if (false == item.gameObject.activeSelf){
				continue;
			}
			
			var relativeToPanel = this.transform.InverseTransformPoint(item.position);
			var dist = Vector3.Distance(relativeToPanel, this.panelCenter);
			if (dist > (this.panelWidth*0.5f)){
				continue;
			}
			
			var ratio = 1.0f - dist / (this.panelWidth*0.5f);
			var scaleTop = this.midItemScale - 1.0f;
			var scaleDeta = scaleTop * ratio;
			item.localScale = new Vector3(1,1,1) * (1.0f + scaleDeta);
		}
	}
	
	
	public void reposition(){
		this.container.Reposition();
		if (this.adjustItemScale){
			this.doAdjustItemScale();
		}
	}
	
	private void onScrollerDragStart(){
		this.scrolling = true;
	}
	
	private void onScrollerStopMoving(){
		this.scrolling = false;
	}
	
	/// <summary>
	/// onCenterBegin fires only when the centered object changes, not on repeated centering of the
	/// same one.
	/// </summary>
	private void onContainerBeginCenter(GameObject obj){
		this.scrolling = true;
		if (null == this.centeringObj || 
			!this.centeringObj.Equals(obj)){
			this.centeringObj = obj;
			if (this.onCenterBegin != null){
				this.onCenterBegin(obj);
			}
		}
	}
	
	private void onContainerFinishCenter(){
		this.scrolling = false;
		if (this.adjustItemScale){
			this.doAdjustItemScale();
		}
	}
}
