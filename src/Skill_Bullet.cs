/*
 * A projectile that moves forward along its local z axis by speed every frame until it has covered
 * range, then destroys itself. A trigger hit on the environment ends it early. A hit on the
 * character or an enemy, as allowed by targetMask, damages the target and ends it.
 */
using UnityEngine;
using System.Collections;

public class Skill_Bullet : Skill
{
    public int damage;
    public float speed;
    public float range;

    public static Skill_Bullet create()
    {
        GameObject rc = Resources.Load("Prefab/Skill/Skill_Bullet") as GameObject;
        if (null == rc) {
            return null;
        }
        GameObject go = Instantiate(rc);
        Skill_Bullet skill = go.GetComponent<Skill_Bullet>();
        if (null == skill) {
            return null;
        }

        skill.type = kType.bullet;
        return skill;
    }

	// Use this for initialization
	protected override void Start ()
    {
        base.Start();
	}
	
	// Update is called once per frame
	protected override void Update ()
    {
        base.Update();
	}

    public void cast()
    {
        showEffect(true);
        AudioPlayer.current.playSound(soundName, 0.3f);

        StartCoroutine(doBulletTask());
    }

    IEnumerator doBulletTask()
    {
        float distance = 0;
        // Speed is in units per frame, not per second: speed 0.5 with range 10 moves 20 frames at
        // any frame rate.
        while (distance < range) {
            yield return 0;
            transform.Translate(0, 0, speed);
            distance += speed;
        }

        Destroy(gameObject);
    }

    protected void OnTriggerEnter(Collider other)
    {
        // Environment hits remove the bullet even when it has no caster.
        if (LayerMask.NameToLayer("Environment") == other.gameObject.layer) {
            Destroy(gameObject);
            return;
        }

        // Without a caster, no damage is ever applied, though the bullet still flies.
        if (null == caster) {
            return;
        }

        // The character bit is checked first and the enemy branch is an else, so a mask with both
        // bits only ever hurts the character.
        if ((targetMask & TargetBit.character) > 0) {
            if (LayerMask.NameToLayer("Character") == other.gameObject.layer) {
                // The caster's Enemy component is passed as the damage source.
                MainSceneController.current.character.hurt(damage, caster.GetComponent<Enemy>());
                Destroy(gameObject);
            }
        }
        else if ((targetMask & TargetBit.enemy) > 0) {
            if (LayerMask.NameToLayer("Enemy") == other.gameObject.layer) {
                Enemy enemy = other.gameObject.GetComponentInParent<Enemy>();
                if (enemy != null) {
                    enemy.hurtOnce(damage);
                }
                // The bullet is removed on any Enemy-layer hit, even when no Enemy component is
                // found above the collider.
                Destroy(gameObject);
            }
        }
    }
}
