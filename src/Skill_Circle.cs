/*
 * Area burst. cast shows the effect, schedules destruction after lifeTime and starts a coroutine.
 * The coroutine waits damagePreDly seconds, damages each enemy within range once and the character
 * if in range, as targetMask allows, and then plays the sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_Circle : Skill
{
    public int damage;
    public float range;
    public float damagePreDly;
    
    public static Skill_Circle create()
    {
        GameObject rc = Resources.Load("Prefab/Skill/Skill_Circle") as GameObject;
        if (null == rc) {
            return null;
        }
        GameObject go = Instantiate(rc);
        Skill_Circle skill = go.GetComponent<Skill_Circle>();
        if (null == skill) {
            return null;
        }

        skill.type = kType.circle;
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

        StartCoroutine(doCircleTask());
        // If lifeTime is shorter than damagePreDly, the object and its coroutine are gone before
        // any damage is dealt.
        Destroy(gameObject, lifeTime);
    }

    IEnumerator doCircleTask()
    {
        yield return new WaitForSeconds(damagePreDly);

        if ((targetMask & TargetBit.enemy) > 0) {
            List<Enemy> enemies = findNearEnemies(range);
            foreach (Enemy enemy in enemies) {
                enemy.hurtOnce(damage);
            }
        }

        // Both bits are checked on their own here, so a mask of 3 hurts enemies and the character;
        // the character's damage has no source.
        if ((targetMask & TargetBit.character) > 0 && isCharacterInRange(range)) {
            MainSceneController.current.character.hurt(damage, null);
        }

        AudioPlayer.current.playSound(soundName, 0.3f);
    }
}
