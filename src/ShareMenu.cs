using UnityEngine;

public class ShareMenu : MonoBehaviour {
	
	public GameObject notCaptureNode;
	public GameObject wechatSessionBtn;
	public GameObject wechatTimelineBtn;
	public GameObject facebookBtn;
	
	public UITexture finalTexture;
	public UITexture screenShot;
	public UIPanel screenShotPanel;
	public UILabel timeLabel;
	public UILabel killLabel;
	public UILabel comboLabel;
	public UILabel levelLabel;
	
	
#region unity lifecycle
	
	protected void Awake(){
		UIEventListener.Get(this.wechatSessionBtn).onClick = this.didPressWechatSessionBtn;
		UIEventListener.Get(this.wechatTimelineBtn).onClick = this.didPressWechatTimelineBtn;
		UIEventListener.Get(this.facebookBtn).onClick = this.didPressFacebookBtn;
		
		// Both WeChat buttons are hidden when WeChat is not installed. Facebook always stays
		// available.
		if (false == ShareController.current.isWechatInstalled()) {
			this.wechatSessionBtn.SetActive(false);
			this.wechatTimelineBtn.SetActive(false);
		}
	}
	
	void Start () {
		var scene = MainSceneController.current;
		this.screenShot.mainTexture = scene.screenShot;
		int gameTime = scene.gameTime;
		int totalKill = scene.totalKill;
		int highCombo = scene.highCombo;
		this.timeLabel.text = gameTime.ToString();
		this.killLabel.text = totalKill.ToString();
		this.comboLabel.text = highCombo.ToString();
		this.levelLabel.text = string.Format("Lv. {0}", UserData.current.stageLevel);
		this.notCaptureNode.SetActive(true);
	}
	
	void Update () {
	}
	
	protected void OnDestroy(){
	}
	
#endregion
	
	
#region event handler
	
	private void didPressWechatSessionBtn(GameObject btn){
		Texture2D tex = GetRTPixels((RenderTexture)this.finalTexture.mainTexture);
		ShareController.current.shareToWechatSession(tex);
		Destroy(tex);
	}
	
	private void didPressWechatTimelineBtn(GameObject btn){
		Texture2D tex = GetRTPixels((RenderTexture)this.finalTexture.mainTexture);
		ShareController.current.shareToWechatTimeline(tex);
		Destroy(tex);
	}
	
	private void didPressFacebookBtn(GameObject btn){
		Texture2D tex = GetRTPixels((RenderTexture)this.finalTexture.mainTexture);
		ShareController.current.shareToFacebook(tex);
		Destroy(tex);
	}
	
#endregion
	
	
#region helper
	
	/// <summary>
	/// Blends the watermark over the bottom-left corner by its alpha. The background must be
	/// readable and at least the watermark's size.
	/// </summary>
	private Texture2D AddWatermark(Texture2D background, Texture2D watermark){
		var x0 = 0;
		var y0 = 0;
		for(int x = x0; x < watermark.width; ++x){
			for(int y = y0; y < watermark.height; ++y){
				var c0 = background.GetPixel(x, y);
				var c1 = watermark.GetPixel(x - x0, y - y0);
				var color = Color.Lerp(c0, c1, c1.a/1.0f);
				background.SetPixel(x, y ,color);
			}
		}
		
		background.Apply();
		return background;
	}
	
	/// <summary>
	/// Copies a RenderTexture into a new Texture2D, then restores the previously active
	/// RenderTexture. The caller owns the returned texture.
	/// </summary>
	public static Texture2D GetRTPixels(RenderTexture rt){
		// Remember currently active render texture
		RenderTexture currentActiveRT = RenderTexture.active;
		
		// Set the supplied RenderTexture as the active one
		RenderTexture.active = rt;
		
		// Create a new Texture2D and read the RenderTexture image into it
		Texture2D tex = new Texture2D(rt.width, rt.height);
		tex.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
		tex.Apply();
		
		// Restorie previously active render texture
		RenderTexture.active = currentActiveRT;
		return tex;
	}
#endregion
	
}
