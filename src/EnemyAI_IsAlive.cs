/*
 * Behavior-tree condition that succeeds while the enemy's hp is above zero and fails at zero or
 * below.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory ("EnemyAI")]
public class EnemyAI_IsAlive : Conditional {

	private Enemy enemy;

	public override void OnStart ()
	{
		enemy = GetComponent<Enemy>();
	}

	public override TaskStatus OnUpdate () {
		if(enemy.hp > 0) {
			return TaskStatus.Success;
		}
		return TaskStatus.Failure;
	}

	public override void OnEnd ()
	{
		
	}

}
