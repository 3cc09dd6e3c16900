using UnityEngine;
using System.Collections;
using System;
using Together;

public class AdsController : MonoBehaviour {

	public static AdsController current;

	public const int kAdsRewardCoin = 200;

	public const int kAdsCntMax = 10;
	public const double kAdsInterval = 60 * 60 * 2.0;    //2 hours

	public string gameId;

	public enum kRewardType {
		revive,		//复活
		coin,		//免费领取金币
	};

	public delegate void AdsCallback();

	private AdsCallback successCallback;
	private AdsCallback failureCallback;

	public double leftTime;		//remain seconds to the finish the next time

	private bool oneWayReady;

	public bool enableTestMode = true;

	protected void Awake() {
		current = this;
	}

	// Use this for initialization
	void Start () {
		initOneWay();
		initYoMob();

		StartCoroutine(doAdsCntTask());
	}

	protected void OnDestroy() {
		current = null;
	}

	public void playAds(kRewardType type, AdsCallback success, AdsCallback failure = null) {
		successCallback = success;
		failureCallback = failure;

		if(playOneWayAds(type)) {
			return;
		}

		if(playYoMobAds(type)) {
			return;
		}

		OSD.showHintOsd("Ads not ready");
	}

	private void runSuccessCallback() {
		//计算下次冷却时间
		if(UserData.current.adsCnt >= kAdsCntMax) {
			UserData.current.adsCdStartTime = Utils.dateToTotalSeconds(System.DateTime.Now);
		}
		UserData.current.adsCnt --;

		if(successCallback != null) {
			successCallback();
			successCallback = null;
		}
	}

	private void runFailureCallback() {
		if(failureCallback != null) {
			failureCallback();
			failureCallback = null;
		}
	}

	//MARK: Yomob

	private void initYoMob() {
		string gameId=string.Empty;
			#if UNITY_IOS
			gameId = "YOUR_YOMOB_APP_ID";
			#elif UNITY_ANDROID
			gameId = "YOUR_YOMOB_APP_ID";
			#endif

		TGSDK.Initialize(gameId);

		TGSDK.PreloadAd ();

		TGSDK.AdRewardSuccessCallback = (ret) =>
		{
			runSuccessCallback();
		};
		TGSDK.AdRewardFailedCallback = (ret) =>
		{
			runFailureCallback();
		};
	}

	private bool playYoMobAds(kRewardType type) {
		string pid=string.Empty;
			#if UNITY_ANDROID
			pid = "YOUR_YOMOB_SCENE_ID";
			#elif UNITY_IOS
			pid = "YOUR_YOMOB_SCENE_ID";
			#endif

		var ready = TGSDK.CouldShowAd (pid);
		if(!ready) {
			Debug.Log("YoMob not ready");
			return false;
		}

		TGSDK.ShowAd (pid);
		return true;
	}

	//MARK: OneWay
	private void initOneWay() {
		if(PublishController.getPublisher() == kPublisher.iOSAppStore) {
			return;
		}
		OneWayAdsBridge_init("YOUR_ONEWAY_APP_ID");
	}

	private bool playOneWayAds(kRewardType type) {
		if(!oneWayReady) {
			Debug.Log("OneWay placement not ready");
			return false;
		}

		AndroidJavaObject bridge = Android_getOneWayAdsBridge(); 
		bridge.Call("showAds", Android_getCurrentActivity(), "1");

		oneWayReady = false;

		return true;
	}

	#region OneWay Bridge

	private void OneWayAdsBridge_init(string appId) {
		AndroidJavaObject onewayAds = Android_getOneWayAdsBridge(); 
		onewayAds.Call("init", Android_getCurrentActivity(), appId);
	}
	
	private AndroidJavaObject Android_getCurrentActivity() {
        AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"); 
        return activity;
	}

	private AndroidJavaObject Android_getOneWayAdsBridge() {
        AndroidJavaClass onewayAds = new AndroidJavaClass("com.elronia.onewayads.OneWayAdsBridge"); 
        return onewayAds.CallStatic<AndroidJavaObject>("getInstance");
	}

	private void Android_onOneWayAdsReady(string placement) {
		Debug.LogFormat("AdsController=> OneWaySDK placement {0} is ready", placement);
        if("1" == placement) {
            oneWayReady = true;
        }
	}
	
	private void Android_onOneWayAdsComplete(string placement) {
        Debug.Log("OneWaySDK Finished Ads placement " + placement);
		runSuccessCallback();
	}
	
	private void Android_onOneWayAdsInit(string str) {
	}

	#endregion

	private IEnumerator doAdsCntTask() {
		var user = UserData.current;
		
		double curTime = Utils.dateToTotalSeconds(System.DateTime.Now);
		double deltaTime = curTime - user.adsCdStartTime;
		int deltaCnt = Mathf.FloorToInt((float)(deltaTime / kAdsInterval));
		user.adsCnt += deltaCnt;
		if(user.adsCnt < kAdsCntMax) {
			leftTime = kAdsInterval - (deltaTime - deltaCnt * kAdsInterval);

			//回写时间（假定掉线时间无广告可看）
			user.adsCdStartTime = curTime + leftTime - kAdsInterval;
		} else {
			user.adsCnt = kAdsCntMax;
			leftTime = kAdsInterval;
		}

		while(true) {
			
			yield return new WaitForSeconds(1);
			
			if(user.adsCnt < kAdsCntMax) {
				leftTime --;
				
				if(leftTime <= 0) {
					user.adsCnt ++;
					user.adsCdStartTime = Utils.dateToTotalSeconds(System.DateTime.Now);
					leftTime = kAdsInterval;
				}
			}
		}
	}

}
