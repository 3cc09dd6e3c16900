/*
 * Tower that fires homing orbs; it overwrites damage, range, interval and orb speed with fixed
 * values before the base tower starts.
 */
using UnityEngine;

public class MagicTower : Tower
{
	public float orbSpeed;

	protected override void Start()
	{
		damage = 200;
		range = 10.0f;
		interval = 1.0f;
		orbSpeed = 10f;

		base.Start ();
	}

	// Update is called once per frame
	protected override void Update ()
	{
		base.Update ();
	}

	protected override void fire()
	{
		GameObject orbObj = new GameObject ("Orb");
		orbObj.transform.position = firePoint.position;
		Orb orb = orbObj.AddComponent<Orb> ();
		orb.overlord = gameObject;
		// The orb keeps the target Transform itself so it can follow it.
		orb.target = target;
		orb.damage = damage;
		orb.speed = orbSpeed;
        orb.initModel(bulletModelName);
		orb.shoot ();
	}
}
