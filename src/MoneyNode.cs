using UnityEngine;

public class MoneyNode : MonoBehaviour {
	
	public UILabel coinLabel;
	public UILabel diamondLabel;
	public UISprite coinBar;
	public UISprite cubeBar;
	public UISprite coinIcon;
	public UISprite diamondIcon;
	
	public GameObject coinNode;
	public GameObject diamondNode;
	
	
#region unity lifecycle
	
	/// <summary>
	/// Subscribes in Awake and unsubscribes in OnDestroy, so a disabled node still receives
	/// updates. Only the coin label is refreshed here; diamondLabel is never written.
	/// </summary>
	protected void Awake(){
		NotificationCenter.DefaultCenter().addObserver(this, "didChangeMyInfo", didChangeMyInfo);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	/// <summary>
	/// Re-enabling sets the value directly, without the count-up animation.
	/// </summary>
	protected void OnEnable(){
		this.refreshDisplay(false);
	}
	
	void OnDestroy(){
		NotificationCenter.DefaultCenter().removeObserver(this, "didChangeMyInfo");
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
#endregion
	
	
#region interface
	
	/// <summary>
	/// Refreshes every active MoneyNode under any UIRoot; GetComponentsInChildren without
	/// includeInactive leaves inactive ones out.
	/// </summary>
	public static void refresh(){
		foreach(UIRoot root in UIRoot.list){
			var nodeList = root.GetComponentsInChildren<MoneyNode>();
			if (nodeList != null){
				foreach(var node in nodeList){
					node.refreshDisplay(true);
				}
			}
		}
	}
	
#endregion
	
	
	
#region helper
	
	/// <summary>
	/// When animated, the label counts to the new value over 1 second with no delay.
	/// </summary>
	private void refreshDisplay(bool animated){
		long coin = UserData.current.coin;
		if (animated){
			if (this.coinLabel != null){
				this.coinLabel.changeNumberTo(coin, 1.0f, 0.0f);
			}
		}else{
			if (this.coinLabel != null){
				this.coinLabel.text = coin.ToString();
			}
		}
	}
	
	
#endregion
	
	
#region notify 
	
	private void didChangeMyInfo(Notification noti){
		this.refreshDisplay(true);
	}
	
#endregion
	
}
