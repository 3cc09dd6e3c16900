/*
 * Base turret behaviour. Start makes sure a FirePoint child exists and starts a loop coroutine
 * that acquires the nearest visible live enemy within range and turns toward it. When it faces the
 * enemy within 30 degrees, it calls fire and then waits interval seconds with cding set. fire does
 * nothing in this class, and both fire and doTowerTask are virtual.
 */
using System;
using System.Collections;
using UnityEngine;

public class Tower : MonoBehaviour
{

	public Transform target;
	public Transform firePoint;
	public string bulletModelName;

	public int damage;
	public float range;

	public float interval;
	public bool cding;

	// Use this for initialization
	protected virtual void Start()
	{
		initBulletOrigin();
		StartCoroutine(doTowerTask());
	}
	
	// Update is called once per frame
	protected virtual void Update ()
	{
		
	}

	void initBulletOrigin()
	{
		// A FirePoint child already under the tower is reused; otherwise one is created 1 unit
		// above the tower's origin.
		firePoint = transform.Find("FirePoint");
		if (null == firePoint)
		{
			var originObj = new GameObject("FirePoint");
			CommonUI.addChild(gameObject, originObj);
			firePoint = originObj.transform;
			firePoint.localPosition = new Vector3(0, 1, 0);
		}
	}

	protected virtual IEnumerator doTowerTask()
	{
		while (true)
		{
			// The cooldown it waits on is set and cleared inside this same loop, around the
			// WaitForSeconds below.
			yield return new WaitWhile(() => { return cding; });
			if (target != null)
			{
				var enemy = target.GetComponentInParent<Enemy> ();
				if (enemy != null && enemy.hp > 0 && canSeeEnemy (enemy) && isEnemyInRange (enemy)) {
					var dir = getFireDirction (enemy);
					// The vertical part is dropped so the tower only turns about its vertical
					// axis. rotateStep is 2π radians per second, one full turn a second, for
					// example about 0.105 rad per frame at 60 fps.
					dir.y = 0;
					float rotateStep = 2 * Mathf.PI * Time.deltaTime;
					transform.forward = Vector3.RotateTowards (transform.forward, dir, rotateStep, 0f);
					if (Vector3.Angle (transform.forward, dir) <= 30f) {
						fire ();
						cding = true;
						yield return new WaitForSeconds (interval);
						cding = false;
					}
				} else {
					// A target that is dead, out of sight or out of range is replaced by a new
					// search, which may return null.
					target = findTarget ();
				}
			}
			else
			{
				target = findTarget ();
			}
			yield return 0;
		}
	}

	protected virtual void fire()
	{
		
	}

	protected bool isEnemyInRange(Enemy enemy)
	{
		var distance = Vector3.Distance (enemy.transform.position, transform.position);
		return distance <= range;
	}

	protected bool canSeeEnemy(Enemy enemy)
	{
		var dir = getFireDirction(enemy);
		Ray ray = new Ray (firePoint.position, dir);

		RaycastHit hitInfo;
		// Environment is in the mask so walls stop the ray; the enemy counts as seen only if the
		// first collider hit belongs to it.
		int mask = (1 << LayerMask.NameToLayer ("Enemy")) | (1 << LayerMask.NameToLayer ("Environment"));
		if (Physics.Raycast (ray, out hitInfo, Mathf.Infinity, mask)) {
			if (hitInfo.collider.transform.IsChildOf (enemy.transform)) {
				return true;
			}
		}
		return false;
	}

	protected Transform findTarget()
	{
		Transform res = null;
		// Starting minDis at range both limits the search to range and keeps the closest enemy; at
		// equal distance the later enemy wins because of <=.
		var minDis = range;
		var ctrl = MainSceneController.current;
		var enemys = ctrl.enemyNode.GetComponentsInChildren<Enemy>();
		if (enemys != null) {
			foreach (var enemy in enemys) {
				var distance = Vector3.Distance (transform.position, enemy.transform.position);
				if (enemy.hp > 0 && distance <= minDis && canSeeEnemy (enemy)) {
					res = enemy.transform;
					minDis = distance;
				}
			}
		}
		return res;
	}

	protected Vector3 getFireDirction(Enemy enemy)
	{
		// Aims at half the enemy's height above its position, so a height of 2 aims 1 unit up.
		return enemy.transform.position - firePoint.position + new Vector3(0, enemy.height / 2, 0);
	}
}
