/*
 * A plain projectile that relies on WeaponScript for its behaviour; Reset makes it expire after
 * timeToDestroy of 30 instead of lasting forever.
 */
using UnityEngine;

public class ProjectileScript : WeaponScript {

	public ProjectileScript(){}

	protected override void Reset	() {
		base.Reset();
		lastForever = false;
		timeToDestroy = 30;
	}

	protected override void Awake () {
		base.Awake ();
	}

	protected override void Start () {
		base.Start ();
	}
	
	protected override void Update () {
		base.Update ();
	}
}
