/*
 * Spawns enemies around this point on a timer while the game runs. After firstDelay, each cycle
 * picks a count, trims it so the enemy node stays within the scene maximum, and creates that many
 * enemies at random offsets within wideX by wideZ. Each enemy gets a type drawn at random from
 * enemyTypes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyPoint : MonoBehaviour {
	public MainSceneController sceneController;
	public float firstDelay;
	public float intervalMin;
	public float intervalMax;
	public int spawnCntMin;
	public int spawnCntMax;
	public float wideX;
	public float wideZ;

	public List<int> enemyTypes; // eidt-time paramter

	private Coroutine spawnEnemyTask;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void startSpawn() {
		// Stopping first means a repeated call leaves only one spawn loop running per point.
		stopSpawn();

		spawnEnemyTask = StartCoroutine(doSpawnEnemyTask());
	}

	public void stopSpawn() {
		if (spawnEnemyTask != null) {
			StopCoroutine(spawnEnemyTask);
		}
	}

	IEnumerator doSpawnEnemyTask() {
		var ctrl = MainSceneController.current;

		yield return new WaitForSeconds(firstDelay);

		while(ctrl.isGaming) {
			if(enemyTypes!=null && enemyTypes.Count>0) {
				// Integer Random.Range excludes its upper bound, hence the +1 so that spawnCntMax
				// itself can be drawn.
				int spawnCnt = Random.Range(spawnCntMin, spawnCntMax+1);

				int enemyCnt = ctrl.enemyNode.transform.childCount;
				if(enemyCnt + spawnCnt > MainSceneController.current.enemyNumMax) {
					// With 18 enemies and a maximum of 20, a roll of 4 is cut to 2; a negative
					// result makes the loop run zero times.
					spawnCnt = MainSceneController.current.enemyNumMax - enemyCnt;
				}

				for (int i = 0; i < spawnCnt; i++) {
					int idx = Random.Range(0, enemyTypes.Count);
					int type = enemyTypes[idx];
					createEnemy(type);
				}
			}

			yield return new WaitForSeconds(Random.Range(intervalMin, intervalMax));
		}
	}

	void createEnemy(int type) {
		var prefab = Resources.Load("Prefab/Enemy") as GameObject;
		var go = GameObject.Instantiate(prefab);
		CommonUI.addChild(sceneController.enemyNode, go);

		go.transform.position = transform.position + new Vector3(Random.Range(-wideX,wideX), 0, Random.Range(-wideZ,wideZ));

		var enemy = go.GetComponent<Enemy>();
		if(enemy!=null) {
			enemy.enemyType = type;
			enemy.transform.Rotate(0, Random.Range(0f, 360f), 0);
		}
	}
}
