/*
 * Homing projectile for the magic tower. Each frame it aims one unit above the target and moves
 * toward it at speed. On arrival it plays an effect, damages the target's enemy and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Orb : MonoBehaviour
{
	public GameObject model;
	public GameObject overlord;
	public Transform target;
	public Vector3 dstPos;
	public float speed;
	public int damage;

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
		dstPos = target.position + new Vector3 (0, 1.0f, 0);
		StartCoroutine (doPersueTask());
	}

	IEnumerator doPersueTask()
	{
		while (this.gameObject.activeSelf)
		{
			// Once the target is gone the orb flies on to the last aimed point and hits with no
			// damage.
			if (target != null)
			{
				dstPos = target.position + new Vector3 (0, 1.0f, 0);
			}
			transform.LookAt (dstPos);
			float step = speed * Time.deltaTime;
			Vector3 bulletPos = Vector3.MoveTowards (transform.position, dstPos, step);
			transform.position = bulletPos;
			// MoveTowards returns dstPos exactly once it is within one step, so exact equality
			// ends the flight.
			if (bulletPos.Equals (dstPos))
			{
				hitTarget ();
			}
			yield return 0;
		}
	}

	void hitTarget()
	{
		playHitEffect ();
		AudioPlayer.current.playSound ("HitEnemy", 0.3f);
		if (target != null)
		{
			Enemy enemy = target.GetComponentInParent<Enemy> ();
			if (enemy != null)
			{
				enemy.hurtOnce (damage, false, false);
			}
		}

		Destroy(gameObject);
	}

	void playHitEffect()
	{
		GameObject prefab = CommonUI.loadPrefabFromAssetBundle ("Effects", "HitEnemyEffect");
		if (prefab != null)
		{
			GameObject effect = Instantiate (prefab);
			CommonUI.addChild (gameObject, effect);
			// Unparented so the effect outlives the orb for its one-second lifetime.
			effect.transform.parent = null;
			Destroy (effect, 1.0f);
		}
	}
}
