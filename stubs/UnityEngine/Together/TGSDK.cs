// Stand-in for YoMob's Together.TGSDK: a local ad network whose ad is ready about a second after PreloadAd and completes when shown.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Together {

	public static class TGSDK {
		private const int kPreloadFrames = 60;

		public static Action<string> AdRewardSuccessCallback;
		public static Action<string> AdRewardFailedCallback;

		private static bool initialized;
		private static bool adReady;
		private static bool loading;

		static TGSDK() {
			Engine.AddResetHook(() => initialized = adReady = loading = false);
		}

		public static void Initialize(string appId) {
			Debug.Log("TGSDK.Initialize(" + appId + ")");
			initialized = true;
		}

		public static void PreloadAd() {
			Debug.Log("TGSDK.PreloadAd()");
			if (!initialized || adReady || loading) {
				return;
			}
			loading = true;
			Later.Call(kPreloadFrames, () => {
				loading = false;
				adReady = true;
				Debug.Log("TGSDK: ad ready");
			});
		}

		public static bool CouldShowAd(string sceneId) {
			return initialized && adReady;
		}

		// Plays the ad to its end: the reward callback runs on the next frame, then the next ad is preloaded.
		public static void ShowAd(string sceneId) {
			Debug.Log("TGSDK.ShowAd(" + sceneId + ")");
			if (!CouldShowAd(sceneId)) {
				Later.Call(1, () => {
					if (AdRewardFailedCallback != null) {
						AdRewardFailedCallback(sceneId);
					}
				});
				return;
			}
			adReady = false;
			Later.Call(1, () => {
				Debug.Log("TGSDK: ad completed, reward for " + sceneId);
				if (AdRewardSuccessCallback != null) {
					AdRewardSuccessCallback(sceneId);
				}
				PreloadAd();
			});
		}
	}
}
