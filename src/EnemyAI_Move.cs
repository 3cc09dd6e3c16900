/*
 * Behavior-tree action that drives an enemy toward its target by starting a coroutine on the enemy
 * component, picked by its move mode, and stops it when the task ends. The walk coroutine sets a
 * new destination every frame; the jump coroutine alternates still and moving phases. The task
 * keeps Running until the enemy is dying, then fails.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory ("EnemyAI")]
public class EnemyAI_Move : Action {

    private Enemy enemy;

    private Coroutine moveTask;

    public override void OnStart()
    {
        enemy = GetComponent<Enemy>();
        startMove();
    }

    public override TaskStatus OnUpdate() {
        var character = MainSceneController.current.character;

        if(enemy.isDying) {
            return TaskStatus.Failure;
        }

        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        if(enemy.agent.enabled && enemy.agent.hasPath) {
            enemy.agent.Stop();
        }

        if(null != moveTask) {
            // The coroutine was started on the enemy component, so it has to be stopped through
            // that same component; left running, it would keep steering the agent after the task
            // ends.
            enemy.StopCoroutine(moveTask);
        }
    }

    private void startMove() {
        enemy.agent.enabled = true;
        if(enemy.agent.hasPath) {
            enemy.agent.Resume();
        }

        enemy.model.walk();

        switch(enemy.moveMode) {
            case Enemy.kMoveMode.jump:
                moveTask = enemy.StartCoroutine(doMoveTask_jump());
                break;
            case Enemy.kMoveMode.walk:
            // Any mode other than jump falls back to walking.
            default:
                moveTask = enemy.StartCoroutine(doMoveTask_walk());
                break;
        }
    }

    private IEnumerator doMoveTask_walk() {
        while(true) {
            enemy.agent.SetDestination(enemy.target.position);
            yield return 0;
        }
    }

    private IEnumerator doMoveTask_jump() {
        // Each loop waits 0.33 s still, 0.33 s moving at the reset speed and 0.33 s still again,
        // so the enemy rests about 0.66 s between hops.
        float jumpIdleTime = 0.33f;
        float jumpMoveTime = 0.33f;
        while(true) {
            enemy.agent.speed = 0;
            yield return new WaitForSeconds(jumpIdleTime);
            enemy.agent.SetDestination(enemy.target.position);
            enemy.resetAgentSpeed();
            yield return new WaitForSeconds(jumpMoveTime);
            enemy.agent.speed = 0;
            yield return new WaitForSeconds(jumpIdleTime);
        }
    }
}
