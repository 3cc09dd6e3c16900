/*
 * Tower that lobs bombs: each shot builds a new Bomb at the fire point, copies in the tower's
 * damage, splash and arc settings and the target's current position, then launches it.
 */
using UnityEngine;

public class BombTower : Tower
{
	public float damageRange;
	public float bombJumpHeight;
	public float bombFlyTime;

	protected override void Start()
	{
		base.Start ();
	}

	// Update is called once per frame
	protected override void Update ()
	{
		base.Update ();
	}

	protected override void fire()
	{
		GameObject bombObj = new GameObject ("Bomb");
		bombObj.transform.position = firePoint.position;
		Bomb bomb = bombObj.AddComponent<Bomb> ();
		bomb.overlord = gameObject;
		bomb.dstPos = target.position;
		bomb.damage = damage;
		bomb.damageRange = damageRange;
		bomb.jumpHeight = bombJumpHeight;
		bomb.flyTime = bombFlyTime;
		bomb.initModel (bulletModelName);
		bomb.shoot ();
	}
}
