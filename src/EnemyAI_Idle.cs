/*
 * Behavior-tree action that plays the idle animation and stays Running until hp drops to zero or
 * below, then fails so the tree can leave it.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory ("EnemyAI")]
public class EnemyAI_Idle : Action {

	protected Enemy enemy;

    public override void OnStart() {
        enemy = GetComponent<Enemy>();
        enemy.model.idle();
    }

    public override TaskStatus OnUpdate() {
        if(enemy.hp <= 0) {
            return TaskStatus.Failure;
        }

        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        
    }

}
