using UnityEngine;

public class BallsWeaponScript : FruitWeaponScript {
	public PhysicMaterial[] bouncyMaterials;

	public AudioClip[] randomNonExplosionCollideSound;
	
	// Use this for initialization
	protected override void Awake () {
		base.Awake();
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

		int _index = randomImageIndex;
		
		if (_index < 0) {
			return;
		}
		print ("ballindex: " + _index);
		int _capsule = 3;

		if (_index == _capsule) {
			CapsuleCollider _col = gameObject.AddComponent<CapsuleCollider>() as CapsuleCollider;
			_col.radius = 0.23f;
			_col.height = 0.8f;
			_col.direction = 0;

		} else {

			SphereCollider _col = gameObject.AddComponent<SphereCollider>() as SphereCollider;

		}
		gameObject.collider.material = bouncyMaterials[_index];

		//if there is no available audio source, just use this setting.
		//sometimes adding from scratch does not work.
		if (collideWallSounds != null && collideWallSounds.Length >= 1) {
			//way too much trouble on add new sounds and see if it could play on each ball
			nonExplosionCollideSound[0] = randomNonExplosionCollideSound[_index];
		}
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}
}
