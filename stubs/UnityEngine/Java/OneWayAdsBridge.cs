// Stand-in for the Java class com.elronia.onewayads.OneWayAdsBridge (OneWay ads): an ad is ready about a second after init, and showing one completes it.
using com.unity3d.player;
using UnityEngine;

namespace com.elronia.onewayads {

	internal class OneWayAdsBridge {
		private const int readyDelayFrames = 60;
		private static readonly OneWayAdsBridge instance = new OneWayAdsBridge();

		public static OneWayAdsBridge getInstance() {
			return instance;
		}

		public void init(object activity, string appId) {
			Debug.Log("OneWayAdsBridge.init " + appId);
			UnityPlayer.UnitySendMessage("AppDelegate", "Android_onOneWayAdsInit", appId);
			UnityPlayer.SendLater(readyDelayFrames, "AppDelegate", "Android_onOneWayAdsReady", "1");
		}

		public void showAds(object activity, string placement) {
			Debug.Log("OneWayAdsBridge.showAds " + placement + ": ad watched to the end");
			UnityPlayer.UnitySendMessage("AppDelegate", "Android_onOneWayAdsComplete", placement);
			UnityPlayer.SendLater(readyDelayFrames, "AppDelegate", "Android_onOneWayAdsReady", placement);
		}
	}
}
