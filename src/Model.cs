using UnityEngine;

public abstract class Model : MonoBehaviour {
	
	public int modelId = 0;
	public int skinColor = 1;
	public Animator animator;
	
	
#region unity lifecycle
	
	protected Model(){}
	
	protected void Awake(){
		this.animator = this.GetComponent<Animator>();
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	protected void OnEnable(){
	}
	
#endregion
	
	
#region action
	
	/// <summary>
	/// Plays a state on layer 0 only if the animator is ready and the state exists, so a missing or
	/// misnamed state is silently ignored. When immediately is true, playback restarts from time 0
	/// even if already playing.
	/// </summary>
	protected void playAct(string actName, bool immediately = true){
		if (null == this.animator || false == this.animator.isInitialized){
			return;
		}
		if (false == Utils.isValidString(actName)){
			return;
		}
		var hash = Animator.StringToHash(actName);
		if (this.animator.HasState(0, hash)){
			if (immediately){
				this.animator.Play(actName, 0, 0.0f);
			}else{
				this.animator.Play(actName);
			}
		}
	}
	
#endregion
	
}
