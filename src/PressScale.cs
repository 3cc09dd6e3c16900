using UnityEngine;

public class PressScale : MonoBehaviour {
	
	private Vector3 origin;
	public Vector3 scale = new Vector3(1.05f, 1.05f, 1.05f);
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The scale at press time is remembered and restored on release. With the default 1.05, a
	/// scale of 2 becomes 2.1.
	/// </summary>
	void OnPress(bool press){
		if (press){
			this.origin = this.transform.localScale;
			this.transform.localScale = Vector3.Scale(this.origin, this.scale);
		}else{
			this.transform.localScale = this.origin;
		}
	}
}
