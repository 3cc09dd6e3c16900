/*
 * Base component for spawned skill effects. It holds shared settings (targets, caster, effect
 * name, sound) and helpers that subclasses call when they cast. Each skill destroys itself as soon
 * as the main scene reports the game is no longer running. The enemy helpers scan every Enemy
 * component under the scene's enemy node. showEffect loads a visual effect from an asset bundle
 * and attaches it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Skill : MonoBehaviour
{
    public enum kType
    {
        circle,
        line,
        rain,
        bolt,
        field,
        bullet
    }

    /// <summary>
    /// Bit flags combined into targetMask; a value of 3 sets both bits, and each subclass decides
    /// how it reads them.
    /// </summary>
    public class TargetBit
    {
        public const int enemy = 1; 
        public const int character = 2; 
    }

    public int skillId;
    public kType type;
    public float lifeTime;
    public string effectName;
    public float effectDuration;
    public string soundName;
    public Player caster;       // 施法者
    public int targetMask;      // 伤害类型

	// Use this for initialization
	protected virtual void Start ()
    {
	
	}
	
	// Update is called once per frame
	protected virtual void Update ()
    {
        // Checked every frame, so ending a game clears all live skills without subclasses having
        // to track them.
        if (!MainSceneController.current.isGaming) {
            Destroy(gameObject);
        }	
	}

    protected void showEffect(bool followSkill)
    {
        GameObject prefab = CommonUI.loadPrefabFromAssetBundle("Effects", effectName);
        if (prefab != null) {
            GameObject effect = Instantiate(prefab);
            CommonUI.addChild(gameObject, effect);
            // When the effect should not follow, it is unparented so later movement of the skill
            // no longer carries it.
            if (!followSkill) {
                effect.transform.parent = null;
            }
            // With effectDuration 0 or less the effect is not timed out: a child effect goes away
            // with the skill, and a detached one stays.
            if (effectDuration > 0) {
                Destroy(effect, effectDuration);
            }
        }
    }

    protected List<Enemy> findNearEnemies(float range, bool ignoreHeight = false)
    {
        List<Enemy> list = new List<Enemy>();

        Enemy[] enemyList = MainSceneController.current.enemyNode.GetComponentsInChildren<Enemy>();
        if (enemyList != null) {
            for (int i = 0; i < enemyList.Length; i++) {
                Enemy enemy = enemyList[i];
                Vector3 enemyPos = enemy.transform.position;
                // Only the enemy's y is zeroed, not the skill's, so this is a ground-level
                // distance only when the skill itself sits at y 0.
                if (ignoreHeight) {
                    enemyPos.y = 0;
                }
                else {
                    // Clamping the skill's height into the enemy's vertical extent measures to the
                    // nearest point of the enemy. For example, an enemy at y 0 with height 2 and a
                    // skill at y 5 is measured at y 2.
                    enemyPos.y = Mathf.Clamp(transform.position.y, enemyPos.y, enemyPos.y + enemy.height);
                }
                float distance = Vector3.Distance(transform.position, enemyPos);
                if (distance <= range) {
                    // Unlike findNearestEnemy, enemies with hp 0 or less are included.
                    list.Add(enemy);
                }
            }
        }

        return list;
    }

    protected Enemy findNearestEnemy(float range, bool inScreen = false, List<Enemy> ignoreList = null)
    {
        Enemy target = null;
        // Starting the bound at range admits only enemies within range, and each closer enemy then
        // tightens it; with <=, a tie goes to the later enemy in child order.
        float minDistance = range;
        MainSceneController mainScene = MainSceneController.current;
        Enemy[] enemyList = mainScene.enemyNode.GetComponentsInChildren<Enemy>();
        if (enemyList != null) {
            for (int i = 0; i < enemyList.Length; i++) {
                Enemy enemy = enemyList[i];
                if (enemy.hp <= 0) {
                    continue;
                }
                if (ignoreList != null && ignoreList.Contains(enemy)) {
                    continue;
                }
                if (inScreen && !CommonUI.isObjectInView(enemy.gameObject)) {
                    continue;
                }
                float distance = Vector3.Distance(transform.position, enemy.transform.position);
                if (distance <= minDistance) {
                    target = enemy;
                    minDistance = distance;
                }
            }
        }
        return target;
    }

    public bool isCharacterInRange(float range)
    {
        Vector3 charPos = MainSceneController.current.character.transform.position;
        // A strict less-than, unlike the <= used by the enemy searches.
        if (Vector3.Distance(charPos, transform.position) < range) {
            return true;
        }
        return false;
    }
}
