/*
 * Behavior-tree action that runs an enemy's death once: it flags the enemy as dying, plays the
 * death animation, turns off its child colliders, drops a coin pickup if the enemy carries coins,
 * plays a death sound and destroys the object two seconds later.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory ("EnemyAI")]
public class EnemyAI_Die : Action {

    protected Enemy enemy;

    public override void OnStart() {
        enemy = GetComponent<Enemy>();
        enemy.isDying = true;
        enemy.model.die();
        
        // With the colliders off, the dying body no longer takes part in collisions or physics
        // queries while the animation plays.
        var colliders = enemy.GetComponentsInChildren<Collider>();
        foreach(var collider in colliders) {
            collider.enabled = false;
        }

        if(enemy.dropCoin > 0) {
            dropCoin();
        }

        AudioPlayer.current.playSound(string.Format("EnemyDie_{0}", enemy.enemyType), 0.3f);
        UnityEngine.Object.Destroy(gameObject, 2);
    }

    public override TaskStatus OnUpdate() {
        return TaskStatus.Success;
    }

    public override void OnEnd()
    {
        
    }

    private void dropCoin() {
        // If the prefab fails to load, no coin is dropped and the death goes on as normal.
        var prefab = Resources.Load("Prefab/Supply") as GameObject;
        if(null == prefab) {
            return;
        }

        GameObject newSupply = UnityEngine.Object.Instantiate<GameObject>(prefab);
        CommonUI.addChild(MainSceneController.current.supplyNode, newSupply);
        newSupply.transform.position = transform.position;
        Supply supplyScript = newSupply.GetComponent<Supply>();
        supplyScript.info = new SupplyInfo((int)kSupplyId.coin);
        // The pickup's extra field carries the enemy's coin amount.
        supplyScript.extra = enemy.dropCoin;
    }

}
