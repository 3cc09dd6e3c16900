/*
 * Behavior-tree condition that succeeds while the enemy's isHurting flag is set; the hurt action
 * clears that flag after its one-second wait.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory ("EnemyAI")]
public class EnemyAI_IsHurting : Conditional {

    private Enemy enemy;

	public override void OnStart ()
	{
		enemy = GetComponent<Enemy>();
	}

	public override TaskStatus OnUpdate () {
		if(enemy.isHurting) {
			return TaskStatus.Success;
		} 
		return TaskStatus.Failure;
	}

	public override void OnEnd ()
	{
		
	}

}
