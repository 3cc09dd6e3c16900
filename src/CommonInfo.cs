using System.IO;

public static class CommonInfo {

	/// <summary>
	/// Set by AppDelegate on launch, so other threads can use the path without calling Unity.
	/// </summary>
	public static string appPersistentDataPath;

	public static string imageCachePath() {
		string path = appPersistentDataPath + "/ImageCache/";
		if (!Directory.Exists(path)) {
			Directory.CreateDirectory(path);
		}
		return path;
	}
}
