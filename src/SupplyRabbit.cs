/*
 * Moves a navmesh rabbit near the player and spawns a random supply pickup where it stands,
 * repeating while the round runs. The loop coroutine is started and stopped by the controller. The
 * spawn runs as its own coroutine, so the loop does not wait for it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class SupplyRabbit : MonoBehaviour
{
    private NavMeshAgent agent;

    private Coroutine supplyTask;

    private MainSceneController ctrl;

    protected void Awake()
    {
        ctrl = MainSceneController.current;
    }

    private void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        agent.enabled = true;
    }

    private void Update()
    {
    }

    private IEnumerator doSupplyTask()
    {
        // Integer division: level 7 gives (7 - 1) / 3 = 2 seconds and level 5 gives 1. Luck 20
        // then scales 2 to 2 × 0.8 = 1.6.
        float interval = (UserData.current.stageLevel - 1) / 3;

        //加入玩家的[幸运]属性
        interval *= 1f - (ctrl.character.getLuck() * 0.01f);

        while (MainSceneController.current.isGaming)
        {
            yield return new WaitForSeconds(interval);

            // The rabbit is sent toward the player, and the supply drops wherever the agent stands
            // five seconds later.
            redirect();

            // play next action after 5s
            yield return new WaitForSeconds(5f);

            StartCoroutine(createSupply());
        }
    }

    private void redirect()
    {
        Vector2 delta = Random.insideUnitCircle * 6f;
        Vector3 target = MainSceneController.current.character.transform.position + new Vector3(delta.x, 0, delta.y);
        agent.enabled = true;
        agent.SetDestination(target);
        agent.Resume();
    }

    private IEnumerator createSupply()
    {
        // The position is captured before the half-second wait, so the supply appears where the
        // enter effect played.
        Vector3 pos = transform.position;

        GameObject prefab = CommonUI.loadPrefabFromAssetBundle("Effects", "SupplyEnterEffect");
        if ( null != prefab )
        {
            GameObject effect = Instantiate<GameObject>(prefab);
            effect.transform.position = pos;
            Destroy(effect, 2f);
        }

        // waiting
        yield return new WaitForSeconds(0.5f);

        prefab = Resources.Load("Prefab/Supply") as GameObject;
        if ( null != prefab )
        {
            GameObject go = Instantiate<GameObject>(prefab);
            CommonUI.addChild(MainSceneController.current.supplyNode, go);

            go.transform.position = pos;
            Supply supply = go.GetComponent<Supply>();
            // Each supply kind in the player's list is equally likely.
            int index = Random.Range(0, UserData.current.supplyList.Count);
            SupplyInfo si = UserData.current.supplyList[index];
            supply.info = si;

            AudioPlayer.current.playSound("SupplyAppear", 0.3f);
        }
    }

    public void startSupply()
    {
        supplyTask = StartCoroutine(doSupplyTask());
    }

    public void stopSupply()
    {
        if (null != supplyTask)
            StopCoroutine(supplyTask);
    }
}
