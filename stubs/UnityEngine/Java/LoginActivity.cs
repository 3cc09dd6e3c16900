// Stand-in for the Java class com.elronia.herosdk.LoginActivity (HeroSDK sign-in): a local user signs in at once.
using com.unity3d.player;
using UnityEngine;

namespace com.elronia.herosdk {

	internal class LoginActivity {
		public static string userName;

		public static void launchActivity(object activity) {
			userName = "LocalPlayer";
			Debug.Log("LoginActivity.launchActivity: signed in " + userName);
			UnityPlayer.UnitySendMessage("AppDelegate", "UnityMessage_loginSuccess", "");
		}
	}
}
