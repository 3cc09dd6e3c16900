using UnityEngine;

/// <summary>
/// Succeeds when the target is within attackRange. Bullet attackers must also have line of sight. A
/// frozen enemy always fails.
/// </summary>
[BehaviorDesigner.Runtime.Tasks.TaskCategory("EnemyAI")]
public class EnemyAI_CanAttack : BehaviorDesigner.Runtime.Tasks.Conditional {
	
	private Enemy enemy;
	
#region enemy life cycle
	
	// Use this for initialization
	public override void OnStart(){
		this.enemy = this.GetComponent<Enemy>();
	}
	
	// Update is called once per frame
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate(){
		if (this.enemy.isFrozen()){
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
		}
		var dist = Vector3.Distance(this.transform.position, this.enemy.target.position);
		if (dist <= this.enemy.attackRange){
			if (this.enemy.attackMode == Enemy.kAttackMode.bullet){ // 远程武器在瞄准之后才能攻击
				return this.enemy.canSeeTarget()?BehaviorDesigner.Runtime.Tasks.TaskStatus.Success:BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
			}
			return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
		}
		return BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
	}
	
	public override void OnEnd ()
	{
	}
	
#endregion
}
