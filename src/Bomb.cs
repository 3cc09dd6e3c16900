/*
 * Lobbed projectile fired by a bomb tower. The tower fills the public fields, calls initModel and
 * then shoot. A coroutine then moves the bomb along a parabola to the fixed point dstPos in
 * exactly flyTime seconds, turning it to face its velocity. On landing it explodes, damages every
 * enemy within damageRange and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bomb : MonoBehaviour
{
	public GameObject model;
	public GameObject overlord;
	public Vector3 dstPos;
	public int damage;
	public float damageRange;
	public float jumpHeight;
	public float flyTime;

	void Start()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void initModel(string modelName)
	{
		if (model != null)
		{
			Destroy (model);
		}

		GameObject prefab = CommonUI.loadPrefabFromAssetBundle ("Effects", modelName);  
		if (null == prefab)
		{
			return;
		}
		model = Instantiate (prefab);
		CommonUI.addChild (gameObject, model);
	}

	public void shoot()
	{
		StartCoroutine (doFlyTask());
	}

	IEnumerator doFlyTask()
	{
		Vector3 origin = transform.position;

		Vector3 projectionOrigin = new Vector3(origin.x, dstPos.y, origin.z);
		Vector3 dirHorizontal = dstPos - projectionOrigin;
		float sHorizontal = dirHorizontal.magnitude;

		float vHorizontal = sHorizontal / flyTime;

		// The apex is jumpHeight above the higher end. t1 is the rise time, and falling h2 under
		// the same gravity takes t1·sqrt(h2/h1), so the two times add up to flyTime. Example: both
		// ends at height 0, jumpHeight 2 and flyTime 1 give t1 0.5, g -16 and launch speed 8, and
		// at t 0.5 the height is 8·0.5 − 8·0.25 = 2. h1 and flyTime must be above zero for these
		// divisions.
		float top = Mathf.Max (dstPos.y, origin.y) + jumpHeight;
		float h1 = top - origin.y;
		float h2 = top - dstPos.y;
		float t1 = flyTime / (1 + Mathf.Sqrt (h2 / h1));
		float g = -1 * 2 * h1 / (t1 * t1);
		float vVertical_0 = -g * t1;


		float t = 0;
		while (this.gameObject.activeSelf)
		{
			// The last frame step usually passes flyTime, so the bomb is placed exactly on dstPos
			// before it explodes.
			if (t >= flyTime)
			{
				transform.position = dstPos;
				hitTarget ();
				break;
			}
			else
			{
				//position of the bullet
				float deltaH = vVertical_0 * t + 0.5f * g * t * t;
				Vector3 animPos = projectionOrigin + dirHorizontal.normalized * vHorizontal * t;
				animPos.y = origin.y + deltaH;
				transform.position = animPos;
			}

			{
				//orientation of the bullet
				Vector3 vHorizontal_t = dirHorizontal.normalized * vHorizontal;
				float vVertical_t = vVertical_0 + g * t;
				Vector3 v_t = vHorizontal_t + new Vector3(0, vVertical_t, 0);
				transform.forward = v_t;
			}

			yield return 0;
			t += Time.deltaTime;
		}
	}

	void hitTarget()
	{
		playHitEffect ();
		AudioPlayer.current.playSound ("Explode", 0.3f);

		List<Enemy> enemies = findNearEnemies ();
		foreach (Enemy enemy in enemies)
		{
			enemy.hurtOnce (damage, false, false);
		}

		Destroy(gameObject);
	}

	void playHitEffect()
	{
		GameObject prefab = CommonUI.loadPrefabFromAssetBundle ("Effects", "RocketExplodeEffect");
		if (prefab != null)
		{
			GameObject effectObj = Instantiate (prefab);
			CommonUI.addChild (gameObject, effectObj);
			effectObj.transform.parent = null;
			Destroy (effectObj, 1.0f);
		}
	}

	protected List<Enemy> findNearEnemies()
	{
		List<Enemy> enemies = new List<Enemy> ();
		Enemy[] enemyArray = MainSceneController.current.enemyNode.GetComponentsInChildren<Enemy> ();
		if (enemyArray != null)
		{
			for (int i = 0; i < enemyArray.Length; i++)
			{
				Enemy enemy = enemyArray [i];
				Vector3 enemyPosition = enemy.transform.position;
				// Distance is measured in 3D from the landing point, and an enemy exactly at
				// damageRange is included.
				float distance = Vector3.Distance (transform.position, enemyPosition);
				if (distance <= damageRange)
				{
					enemies.Add (enemy);
				}
			}
		}

		return enemies;
	}
}
