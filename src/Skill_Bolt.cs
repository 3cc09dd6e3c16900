/*
 * Chain lightning. cast starts a coroutine that repeatedly picks the nearest live enemy not yet
 * hit, draws two bolts to its head from the previous hit point, damages it and waits 0.1 seconds.
 * The first hop starts at the main scene controller's transform, uses firstRange and only
 * on-screen enemies. Later hops use jumpRange around the last enemy hit. When no enemy qualifies,
 * the chain stops and the skill object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Skill_Bolt : Skill
{
    public int damage;
    public int firstRange;
    public int jumpRange;
    
    public static Skill_Bolt create()
    {
        // Returns null when either the prefab or its Skill_Bolt component is missing.
        GameObject rc = Resources.Load("Prefab/Skill/Skill_Bolt") as GameObject;
        if (null == rc) {
            return null;
        }
        GameObject go = Instantiate(rc);
        Skill_Bolt skill = go.GetComponent<Skill_Bolt>();
        if (null == skill) {
            return null;
        }

        skill.type = kType.bolt;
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
        StartCoroutine(doBoltTask());
    }

    IEnumerator doBoltTask()
    {
        List<Enemy> targets = new List<Enemy>();
        Transform boltSrc = MainSceneController.current.transform;

        // 闪电预设体
        GameObject prefab = Resources.Load("Prefab/Skill/LightingBolt") as GameObject;

        int enemyCnt = 0;
        while (true) {
            // Distance is measured from this transform, which is moved onto each enemy hit, so
            // later hops search around the last victim.
            float range = enemyCnt == 0 ? firstRange : jumpRange;
            bool inScreen = 0 == enemyCnt;
            Enemy enemy = findNearestEnemy(range, inScreen, targets);
            if (null == enemy) {
                break;
            }

            Transform hitTrans = enemy.findEnemyHead();
            transform.position = enemy.transform.position;

            // 为从boltSrc -> hitTrans 之间添加两个闪电
            for (int i = 0; i < 2; i++) {
                GameObject boltObj = Instantiate(prefab);
                // Parented under the previous hit point, so each bolt's start follows it;
                // LightingBolt re-reads its own position on every pass.
                CommonUI.addChild(boltSrc.gameObject, boltObj);
                LightingBolt bolt = boltObj.GetComponent<LightingBolt>();
                bolt.target = hitTrans;
                bolt.interval = 0.04f;
                bolt.lifeTime = 1;
                bolt.segNum = 20;
                // The first hop is drawn thinner (0.02) than later hops (0.05).
                bolt.lineWidth = 0 == enemyCnt ? 0.02f : 0.05f;
            }
            boltSrc = hitTrans;

            // 对enemy 造成伤害
            enemy.hurtOnce(damage);
            // Recording the enemy keeps the chain from hitting it again, so the chain ends after
            // at most one hit per live enemy.
            targets.Add(enemy);
            enemyCnt++;


            AudioPlayer.current.playSound(soundName, 0.3f);

            yield return new WaitForSeconds(0.1f);
        }
        
        Destroy(gameObject);
    }

}
