/*
 * Sets app-wide frame rate and cache size when the object wakes, keeps a static handle to itself,
 * and opens a quit confirmation each time Escape is pressed.
 */
using UnityEngine;

public class AppDelegate : MonoBehaviour {

    public static AppDelegate current;

    public bool appLoadingDone;

    public bool isPause;

    protected void Awake() {
        current = this;
        Application.targetFrameRate = 60;
        // 1024*1024*200 bytes is a 200 MiB cap on the asset cache.
        Caching.maximumAvailableDiskSpace = 1024*1024*200;
		CommonInfo.appPersistentDataPath = Application.persistentDataPath;
		Loom loom = Loom.Current;
		// Parenting the Loom object here makes it be destroyed along with this object.
		loom.transform.parent = this.gameObject.transform;

        GameCenterController.current.init();
    }

    void OnApplicationQuit() {
        Debug.Log("app will quit");
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown (KeyCode.Escape)) {
            CommonUI.createUI<QuitConfirm>(null, null);
        }

	}

    public static void cleanAllCache() {
        UserData.cleanCache();
    }
}
