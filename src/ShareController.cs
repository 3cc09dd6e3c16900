/*
 * Scene singleton for sharing screenshots. Start initialises WeChat and Facebook, and each WeChat
 * share encodes a Texture2D to PNG and hands the bytes to a Java WechatShareBridge singleton
 * through Unity's Android JNI wrappers. The WeChat methods return early when the publisher is
 * editor, so in the editor nothing reaches Java.
 */
using UnityEngine;

public class ShareController : MonoBehaviour {
    public enum kSharePlatform
    {
        wechatSession,
        wechatTimeline,
        facebook
    }
	public static ShareController current;
	public const string kWechatAppId = "YOUR_WECHAT_APP_ID";

	protected void Awake()
	{
		current = this;
	}

	// Use this for initialization
	void Start () {
		initWechat ();
		initFacebook ();
	}

	// Update is called once per frame
	void Update () {

	}

	protected void OnDestroy()
	{
		current = null;
	}

	public void showShareMenu(){
        CommonUI.createUI<ShareMenu>();
	}

	//wechat
	public bool isWechatInstalled(){
		// In the editor this answers false without touching Java.
		if (PublishController.getPublisher() == kPublisher.editor) {
			return false;
		}
		return WechatShareBridge_isWechatInstalled ();
	}

	void initWechat(){
		Debug.Log ("ShareController=> trying to init wechat");
		if (PublishController.getPublisher() == kPublisher.editor) {
			return;
		}
		WechatShareBridge_init (kWechatAppId);
	}

	public void shareToWechatSession(Texture2D texture){
		Debug.Log ("ShareController=> trying to share to wechat session");
		if (PublishController.getPublisher() == kPublisher.editor) {
			return;
		}
		// EncodeToPNG needs a readable texture; the byte count is passed alongside the data.
		byte[] imageData = texture.EncodeToPNG ();
		WechatShareBridge_shareToSession (imageData, imageData.Length);
	}

	public void shareToWechatTimeline(Texture2D texture){
		Debug.Log ("ShareController=> trying to share to wechat timeline");
		if (PublishController.getPublisher() == kPublisher.editor) {
			return;
		}
		byte[] imageData = texture.EncodeToPNG ();
		WechatShareBridge_shareToTimeline (imageData, imageData.Length);
	}
	
	#region call native wechat methods

	//check
	bool WechatShareBridge_isWechatInstalled(){
		// Each call fetches the bridge again through its static getInstance.
		var bridge = Android_getWechatShareBridge ();
		return bridge.Call<bool> ("isWechatInstalled");
	}
	
	void WechatShareBridge_init(string appId){
		var bridge = Android_getWechatShareBridge ();
        // The Java init receives the current Unity activity and kWechatAppId.
        bridge.Call("init", new object[2] { Android_getCurrentActivity(), kWechatAppId });
	}
	
	void WechatShareBridge_shareToSession(byte[] imageData, int length){
		var bridge = Android_getWechatShareBridge ();
		bridge.Call ("shareToSession", new object[2]{imageData, length});
	}
	
	void WechatShareBridge_shareToTimeline(byte[] imageData, int length){
		var bridge = Android_getWechatShareBridge ();
		bridge.Call ("shareToTimeline", new object[2]{imageData, length});
	}
	#endregion

	#region android invoke

	AndroidJavaObject Android_getCurrentActivity(){
		// Unity's Android player exposes the running activity as this static field.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return jc.GetStatic<AndroidJavaObject>("currentActivity");
	}

	AndroidJavaObject Android_getWechatShareBridge(){
		AndroidJavaClass jc = new AndroidJavaClass("com.elronia.share.WechatShareBridge");
		return jc.CallStatic<AndroidJavaObject>("getInstance");
	}
	#endregion

	#region facebook
	void initFacebook(){
	}

	public void shareToFacebook(Texture2D texture){
		Debug.Log ("ShareController=> trying to share to facebook");
		// Unlike the WeChat paths, this has no editor check.
		byte[] imageData = texture.EncodeToPNG ();
		WWWForm post = new WWWForm ();
		post.AddBinaryData ("image", imageData, "ScreenShot.png"); 
	}
	#endregion
}
