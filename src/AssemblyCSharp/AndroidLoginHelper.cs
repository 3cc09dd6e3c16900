/*
 * Starts the native Android login screen from Unity: init looks up the running Unity activity and
 * passes it to a static launch method on the login activity's Java class, reached through the one
 * shared instance.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class AndroidLoginHelper
	{
		private static AndroidLoginHelper instance = new AndroidLoginHelper ();
		
		private const string loginActivityClassDefinition = "com.elronia.herosdk.LoginActivity";
		
		private AndroidLoginHelper ()
		{
		}
		
		//初始化方法
		public void init ()
		{
			AndroidJavaClass clazz = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = clazz.GetStatic<AndroidJavaObject>("currentActivity");
			
			AndroidJavaClass loginActivityClazz = new AndroidJavaClass(loginActivityClassDefinition);
			loginActivityClazz.CallStatic ("launchActivity", activity);
		}
		
		public static AndroidLoginHelper sharedHelper ()
		{   
			return instance;
		}
		
	} // End class
}
