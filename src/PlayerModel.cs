using UnityEngine;


public class PlayerModel : Model {
	
	protected const string keyActIdle = "Idle";
	protected const string keyActWalk = "Walk";
	protected const string keyActRun = "Run";
	protected const string keyActAttack = "Attack";
	protected const string keyActHurt = "Hurt";
	protected const string keyActDie = "Die";
	
	
#region unity lifecycle
	
	public PlayerModel(){}
	
#endregion
	
	
#region action
	
	/// <summary>
	/// Only true while layer 0 is in the "Attack" state itself, not during a transition out of it.
	/// </summary>
	public virtual bool isAttacking(){
		if (null == this.animator) {
			return false;
		}
		if (this.animator.GetCurrentAnimatorStateInfo(0).IsName(PlayerModel.keyActAttack)){
			return true;
		}
		return false;
	}
	
	public virtual void idle() {
		this.playAct(PlayerModel.keyActIdle);
	}
	
	/// <summary>
	/// Restarts the walk only if it is not already walking; otherwise playAct would reset it to
	/// frame 0 every call. Unlike playAct, this needs a non-null animator.
	/// </summary>
	public void walk() {
		if (false == this.animator.GetCurrentAnimatorStateInfo(0).IsName(PlayerModel.keyActWalk)){
			this.playAct(PlayerModel.keyActWalk);
		}
	}
	
	public void attack() {
		this.playAct(PlayerModel.keyActAttack);
	}
	
	public void hurt() {
		this.playAct(PlayerModel.keyActHurt);
	}
	
	public void run() {
		if (false == this.animator.GetCurrentAnimatorStateInfo(0).IsName(PlayerModel.keyActRun)) {
			this.playAct(PlayerModel.keyActRun);
		}
	}
	
	public void die() {
		this.playAct(PlayerModel.keyActDie);
	}
	
#endregion
	
}
