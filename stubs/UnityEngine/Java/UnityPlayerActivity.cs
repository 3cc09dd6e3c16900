// Stand-in for the Java class com.unity3d.player.UnityPlayerActivity: the game's activity, passed along to the bridges.
namespace com.unity3d.player {

	internal class UnityPlayerActivity {
	}
}
