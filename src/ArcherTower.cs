/*
 * Fires arrows: each shot builds an empty Arrow object at firePoint and hands it this tower's
 * target, damage, speed and gravity.
 */
using UnityEngine;

public class ArcherTower : Tower {

    public float arrowSpeed;
    public float arrowGravity;
    protected override void Start () {
	    base.Start();
	    
	}
	
	protected override void Update () {
	    base.Update();
	}

    protected override void fire()
    {
        GameObject bulletObj = new GameObject("Arrow");
        bulletObj.transform.position = firePoint.position;
        Arrow arrow = bulletObj.AddComponent<Arrow>();
        arrow.overlord = this.gameObject;
        arrow.target = target;
        arrow.damage = this.damage;
        arrow.speed = arrowSpeed;
        arrow.g = arrowGravity;
        // The model must be loaded and the fields set before shoot, which reads target at once.
        arrow.initModel(bulletModelName);
        arrow.shoot();
    }
}
