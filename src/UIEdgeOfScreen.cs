using UnityEngine;

public class UIEdgeOfScreen : MonoBehaviour {
	
	public string iconName;
	
	private float uiHeight;
	private float uiWidth;
	
	private Vector3 dir;
	private Vector3 uiPos;
	
	private EdgeIndicator indicator;
	
	
#region unity lifecycle
	
	// Use this for initialization
	void Start () {
		this.indicator = CommonUI.createUI<EdgeIndicator>();
		this.indicator.name = string.Format("EdgeIndicator_{0}", this.gameObject.name);
		this.indicator.icon.spriteName = this.iconName;
		indicator.gameObject.SetActive(false);
		// Visible UI area in UIRoot units, shrunk by twice the icon size so the indicator stays
		// fully on screen.
		this.uiHeight = UIRoot.list[0].activeHeight;
		this.uiWidth = this.uiHeight * UICamera.mainCamera.aspect;
		this.uiHeight -= this.indicator.icon.height*2;
		this.uiWidth -= this.indicator.icon.width*2;
	}
	
	// Update is called once per frame
	void Update () {
		this.dir = Camera.main.WorldToViewportPoint(this.transform.position);
		// z less than 0 means the target is behind the camera, which also counts as off screen.
		if(dir.x < 0 || dir.x > 1 || dir.y < 0 || dir.y > 1 || dir.z < 0) {
			this.showIndicator();
			this.dir.x -= 0.5f;
			this.dir.y -= 0.5f;
			// Behind the camera the projection is mirrored, so it is flipped back.
			if (this.dir.z < 0) this.dir = -this.dir;
			this.dir.z = 0;
			// Centers the viewport point and scales it so the larger axis reaches ±1, pinning it
			// to the edge of a rectangle. For example, (1.5, 0.75) becomes (1, 0.25) and then (1,
			// 0.25).
			this.dir /= Mathf.Max(Mathf.Abs(this.dir.x), Mathf.Abs(this.dir.y));
			
			this.uiPos.x = this.dir.x * this.uiWidth * 0.5f;
			this.uiPos.y = this.dir.y * this.uiHeight * 0.5f;
			this.uiPos.z = 0;
			
			this.indicator.transform.localPosition = this.uiPos;
			// The arrow points from the screen center toward the indicator's position.
			this.indicator.dirArrow.transform.up = this.uiPos;
		}else{ // hide relevant ui
			this.hideIndicator();
		}
	}
	
	protected void OnDisable(){
		this.hideIndicator();
	}
	
	protected void OnDestroy(){
		if (this.indicator != null){
			Destroy(this.indicator.gameObject);
		}
	}
	
#endregion
	
	
#region helper
	
	private void showIndicator(){
		if (this.indicator != null){
			this.indicator.gameObject.SetActive(true);
		}
	}
	
	private void hideIndicator(){
		if (this.indicator != null){
			this.indicator.gameObject.SetActive(false);
		}
	}
	
#endregion
	
}
