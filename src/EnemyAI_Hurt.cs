/*
 * Behavior-tree action that halts the enemy's navigation, plays the hurt animation, waits one
 * second and then clears isHurting; OnUpdate reports Running until that flag is cleared.
 */
using System.Collections;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("EnemyAI")]
public class EnemyAI_Hurt : Action {
    protected Enemy enemy;

    public override void OnStart() {
        enemy = GetComponent<Enemy>();
        StartCoroutine(doHurtTask());
    }

    public override TaskStatus OnUpdate() {
        if(enemy.isHurting) {
            return TaskStatus.Running;
        }
        return TaskStatus.Success;
    }

    public override void OnEnd()
    {
    }

    protected virtual void doHurtInternal() { }

    private IEnumerator doHurtTask() {
        if(enemy.agent.enabled && enemy.agent.hasPath) {
            enemy.agent.Stop();
        }

        enemy.model .hurt();
        yield return new WaitForSeconds(1);
        enemy.isHurting = false;

        // A dying enemy stays halted; otherwise subclasses get doHurtInternal, and the path is
        // resumed so movement picks up where it stopped.
        if(!enemy.isDying) {
            doHurtInternal();

            //sync with move task
            if(enemy.agent.enabled && enemy.agent.hasPath) {
                enemy.agent.Resume();
            }
        }
    }
}
