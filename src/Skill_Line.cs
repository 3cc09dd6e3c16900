/*
 * Piercing sweep. It moves forward by speed per frame until range is covered, then destroys
 * itself. Meanwhile OnTriggerStay damages every enemy collider it overlaps.
 */
using UnityEngine;
using System.Collections;

public class Skill_Line : Skill
{
    public int damagePerFrame;
    public float speed;
    public float range;

    public static Skill_Line create()
    {
        GameObject rc = Resources.Load("Prefab/Skill/Skill_Line") as GameObject;
        if (null == rc) {
            return null;
        }
        GameObject go = Instantiate(rc);
        Skill_Line skill = go.GetComponent<Skill_Line>();
        if (null == skill) {
            return null;
        }

        skill.type = kType.line;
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

        StartCoroutine(doLineTask());
    }

    IEnumerator doLineTask()
    {
        float distance = 0;
        // Movement is per frame, as with the bullet: speed 0.5 and range 10 give 20 frames.
        while (distance < range) {
            yield return 0;
            transform.Translate(0, 0, speed);
            distance += speed;
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Fires every physics step for each overlapping collider, so damage grows with time inside and
    /// with the enemy's collider count. There is no caster or targetMask check; only the Enemy
    /// layer is affected.
    /// </summary>
    protected void OnTriggerStay(Collider other)
    {
        if (LayerMask.NameToLayer("Enemy") == other.gameObject.layer) {
            Enemy enemy = other.gameObject.GetComponentInParent<Enemy>();
            if (enemy != null) {
                enemy.hurtOnce(damagePerFrame);
            }
        }

    }
}
