/*
 * Drops meteor strikes near the player while the round runs, in waves that grow larger and come
 * sooner. startMeteor and stopMeteor only start and stop one coroutine. Each meteor is a circular
 * area skill placed on the ground near the character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeteorRabbit : MonoBehaviour
{
    private Coroutine meteorTask;

    private MainSceneController ctrl;

    protected void Awake()
    {
        ctrl = MainSceneController.current;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// The first wave comes after 120 seconds. Gaps then halve to 60, 30, 15 and 7.5 and stay at 5
    /// from there. Wave sizes are 1, 2, 3 and so on, with meteors inside a wave one second apart.
    /// </summary>
    private IEnumerator doMeteorTask()
    {
        float interval = 120f;
        int waveSize = 1;

        while (MainSceneController.current.isGaming)
        {
            // next delay
            yield return new WaitForSeconds(interval);

            // create meteor
            for (int i = 0; i < waveSize; ++i)
            {
                createMeteor();

                yield return new WaitForSeconds(1f);
            }

            interval *= 0.5f;
            if ( interval < 5f )
            {
                interval = 5f;
            }
            waveSize++;
        }
    }

    private void createMeteor()
    {
        // The drop point is a random spot within 6 units of the character, 30 units up, then cast
        // straight down onto the Environment layer.
        Vector2 delta2d = Random.insideUnitCircle * 6f;
        Vector3 delta3d = new Vector3(delta2d.x, 30f, delta2d.y);
        Vector3 finalPos = MainSceneController.current.character.transform.position + delta3d;
        var ray = new Ray(finalPos, Vector3.down);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("Environment")))
        {
            finalPos = hit.point;
        }
        else
        {
            // With no ground below the random spot, the strike lands on the character itself.
            finalPos = MainSceneController.current.character.transform.position;
        }

        Skill_Circle skill = Skill_Circle.create();
        if (null != skill)
        {
            skill.transform.position = finalPos;
            skill.targetMask = 3;
            skill.damage = 100;
            skill.range = 5f;
            skill.effectName = "CometEffect";
            skill.soundName = "UltimateExplosive";
            // Damage lands 2 seconds after the cast, leaving time to dodge the impact.
            skill.damagePreDly = 2f;
            skill.lifeTime = 5f;
            skill.cast();
        }
    }

    public void startMeteor()
    {
        meteorTask = StartCoroutine(doMeteorTask());
    }

    public void stopMeteor()
    {
        if ( null != meteorTask )
            StopCoroutine(meteorTask);
    }
}
