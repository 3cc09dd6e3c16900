using UnityEngine;

public class QuitConfirm : MonoBehaviour {
	
	public GameObject yesBtn;
	public GameObject noBtn;
	
	
#region unity lifecycle
	
	protected void Awake(){
		UIEventListener.Get(this.yesBtn).onClick = this.didPressYesBtn;
		UIEventListener.Get(this.noBtn).onClick = this.didPressNoBtn;
		
		// Pauses the game only when the first scene in the director's list is "MainScene".
		// OnDestroy always restores the time scale to 1.
		if ("MainScene" == Director.SharedDirector().sceneList[0]) {
			Time.timeScale = 0.0f;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	protected void OnDestroy(){
		Time.timeScale = 1.0f;
	}
	
#endregion
	
	
#region event handler
	
	private void didPressYesBtn(GameObject btn){
		Application.Quit();
	}
	
	private void didPressNoBtn(GameObject btn){
		Destroy(this.gameObject);
	}
	
#endregion
	
	
}
