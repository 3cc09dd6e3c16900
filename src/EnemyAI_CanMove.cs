using UnityEngine;

/// <summary>
/// Fails once either this enemy or the player character has no hp left.
/// </summary>
[BehaviorDesigner.Runtime.Tasks.TaskCategory("EnemyAI")]
public class EnemyAI_CanMove : BehaviorDesigner.Runtime.Tasks.Conditional {
	
	private Enemy enemy;
	
#region unity lifecycle
	
	// Use this for initialization
	public override void OnStart(){
		this.enemy = this.GetComponent<Enemy>();
	}
	
	// Update is called once per frame
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate(){
		if (this.enemy.hp <= 0){
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
		if (MainSceneController.current.character.hp <= 0){
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
		
		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
	}
	
	public override void OnEnd ()
	{
	}
	
#endregion
}
