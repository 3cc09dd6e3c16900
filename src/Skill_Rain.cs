/*
 * Repeated ground strikes in front of the character. cast starts two independent coroutines: one
 * fires waveNum waves waveInterval seconds apart and then destroys the skill, the other plays the
 * sound soundNum times soundInterval apart. Each wave moves the skill far units ahead of the
 * character's current facing, spawns the effect there and damages enemies within range, ignoring
 * height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_Rain : Skill
{
    public int damagePerWave;
    public float range;
    public float far;
    public int waveNum;
    public float waveInterval;
    public int soundNum;
    public float soundInterval;

    public static Skill_Rain create()
    {
        GameObject rc = Resources.Load("Prefab/Skill/Skill_Rain") as GameObject;
        if (null == rc) {
            return null;
        }
        GameObject go = Instantiate(rc);
        Skill_Rain skill = go.GetComponent<Skill_Rain>();
        if (null == skill) {
            return null;
        }

        skill.type = kType.rain;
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

    /// <summary>
    /// Hides the base showEffect: here the effect is always detached and always destroyed after
    /// effectDuration.
    /// </summary>
    private void showEffect()
    {
        GameObject prefab = CommonUI.loadPrefabFromAssetBundle("Effects", effectName);
        if (prefab != null) {
            GameObject effect = Instantiate(prefab);
            CommonUI.addChild(gameObject, effect);
            effect.transform.parent = null;
            Destroy(effect, effectDuration);
        }
    }

    private void castOneWave()
    {
         Transform t = MainSceneController.current.character.transform;
         Vector3 fwd = t.forward;
         Vector3 pos = t.position;
         pos.y = 0;
         // For example, a character at (2, 1, 3) facing +z with far 5 places the wave at (2, 0,
         // 8).
         pos += fwd.normalized * far;
         transform.position = pos;

         showEffect();

        List<Enemy> enemies = findNearEnemies(range, true);
        foreach (Enemy enemy in enemies) {
            enemy.hurtOnce(damagePerWave);
        }
    }

    public void cast()
    {
        StartCoroutine(doCastTask());
        StartCoroutine(doSoundTask());
    }

    IEnumerator doCastTask()
    {
        for (int i = 0; i < waveNum; i++) {
            castOneWave();
            // The wait also follows the last wave, so the destroy comes one extra waveInterval
            // later.
            yield return new WaitForSeconds(waveInterval);

        }

        // Destroying the object also stops doSoundTask if the sounds outlast the waves.
        Destroy(gameObject);
    }

    IEnumerator doSoundTask()
    {
        for (int i = 0; i < soundNum; i++) {
            AudioPlayer.current.playSound(soundName, 0.3f);
            yield return new WaitForSeconds(soundInterval);

        }
    }
}
