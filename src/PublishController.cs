/*
 * Maps the runtime platform to a publisher: iPhone is iOSAppStore, Android is androidTaptap or
 * androidGooglePlay by isMelvoNex, and anything else is editor.
 */
using UnityEngine;

public class PublishController : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public static kPublisher getPublisher(){
		kPublisher publisher = kPublisher.editor;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			publisher = kPublisher.iOSAppStore;
		} else if (Application.platform == RuntimePlatform.Android) {
            if (isMelvoNex())
                publisher = kPublisher.androidTaptap;
            else
                publisher = kPublisher.androidGooglePlay;
		}
		return publisher;
	}

    public static bool isMelvoNex()
    {
        // Constant true, so Android always maps to androidTaptap.
        return true;
    }
}
