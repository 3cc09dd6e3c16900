/*
 * Persistent field. Every frame until it is destroyed after lifeTime, it damages each enemy within
 * range, pushes it away from the centre and plays a hit sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_Field : Skill
{
    public int damage;
    public float range;

    public static Skill_Field create()
    {
        GameObject rc = Resources.Load("Prefab/Skill/Skill_Field") as GameObject;
        if (null == rc) {
            return null;
        }
        GameObject go = Instantiate(rc);
        Skill_Field skill = go.GetComponent<Skill_Field>();
        if (null == skill) {
            return null;
        }

        skill.type = kType.field;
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

        StartCoroutine(doFieldTask());
        Destroy(gameObject, lifeTime);
    }

    IEnumerator doFieldTask()
    {
        while (true)
        {
            // There is no cooldown, so damage is per frame: damage 1 over 60 frames totals 60.
            List<Enemy> enemies = findNearEnemies(range);
            foreach (Enemy enemy in enemies)
            {
                enemy.hurtOnce(damage);
                // A negative maxDistanceDelta makes MoveTowards move away from the target, here
                // 0.5 units per frame.
                enemy.transform.position = Vector3.MoveTowards(enemy.transform.position, transform.position, -0.5f);
                string seName = string.Format("ShieldHit_{0}", Random.Range(1, 4));
                // Plays once per enemy per frame.
                AudioPlayer.current.playSound("ShieldHit", 0.3f);
            }
            yield return 0;
        }
    }
}
