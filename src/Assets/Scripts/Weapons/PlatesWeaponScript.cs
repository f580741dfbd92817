/*
 * Runs a breakable plate, bottle or rock weapon that shatters into pooled shards on a hard enough
 * hit. Start builds an inactive shard pool far off screen, with shard type and count set by
 * weaponType and subType. OnCollisionEnter decides when to break and sends boss damage for body
 * parts. It then calls the five-argument DoExplosion, which plays effects, pushes nearby
 * rigidbodies and scatters the shards. The exploded flag limits breaking to once and tells
 * DestroyWeapon whether the shards are still unused.
 */
using UnityEngine;

public class PlatesWeaponScript : FruitWeaponScript {
   
   public int subType;
   
   private bool exploded;
   
   public bool showPSOnWall;
   
   private GameObject[] allShards;
   /// <summary>
   /// Default for subTypes other than 0 and 1; Start sets the final value before the pool is built.
   /// </summary>
   private int NUM_SHARDS = 3;
   
   protected override void Reset(){
      base.Reset();
   } // end reset
	
	// Use this for initialization
	protected override void Awake (){
      base.Awake();
   }
    
   override protected void Start () {
     base.Start();
     
     // subType 0 gives 4 shards, 1 gives 5, and any other keeps 3.
     if(subType == 0 ){
         NUM_SHARDS = 4;
      }else if(subType == 1){
         NUM_SHARDS = 5;
      }
      
      allShards = new GameObject[NUM_SHARDS];
       for(int i=0; i<NUM_SHARDS;i++){
         GameObject shard = null;
         if(weaponType == WeaponType.Plates || weaponType == WeaponType.FlamingBottle){
            // Random.Range with int bounds excludes the top value, so this picks Shard1 to Shard4.
            shard = Resources.Load("Prefabs/Weapon Prefabs/Shard" + Random.Range(1,5) + "Prefab") as GameObject;
         }else if(weaponType == WeaponType.Rock){
            shard = Resources.Load("Prefabs/Weapon Prefabs/SmallRockPrefab") as GameObject;
         }
         if(shard){
            // Spawned far away and inactive, so the shards do nothing until DoExplosion moves and
            // enables them.
            GameObject tempObj2 = Object.Instantiate(shard, new Vector3(1000, 1000, 100000), Quaternion.identity) as GameObject;
            tempObj2.SetActive(false);
            allShards[i] = tempObj2;
         
            float eulerZ = 180.0f;
            Vector3 shardRot = Vector3.zero;
            shardRot.z = Random.Range(-eulerZ, eulerZ);
            
            tempObj2.transform.eulerAngles = shardRot;
         
            if(weaponType == WeaponType.Plates || weaponType == WeaponType.FlamingBottle){
               // Each offset is within ±0.125 of the base colour channel.
               float ranNeg1 = (Random.value-0.5f)*0.25f;
               float ranNeg2 = (Random.value-0.5f)*0.25f;
               float ranNeg3 = (Random.value-0.5f)*0.25f;
               if(subType == 1){
                  tempObj2.GetComponent<ShardsWeaponScript>().setColor(new Vector4(0.36f+ranNeg1, 0.65f+ranNeg2, 0.37f+ranNeg3, 0.7f));
               }else if(subType == 2){
                  tempObj2.GetComponent<ShardsWeaponScript>().setColor(new Vector4(193/255.0f+ranNeg1, 179/255.0f+ranNeg2, 26/255.0f+ranNeg3, 0.7f));
               }else{
                  // Default tint: the same offset on all three channels, which gives a neutral
                  // shade around white.
                  tempObj2.GetComponent<ShardsWeaponScript>().setColor(new Vector4(255/255.0f-ranNeg1, 255/255.0f-ranNeg1, 255/255.0f-ranNeg1, 0.7f));
                  
               }
            }      
         }else{
            // Any weaponType not handled above also lands here, leaving that pool entry null.
            Debug.LogError("Can't find shard prefab!");
         
         }
      }
   }
   
   // Update is called once per frame
   override protected void Update () {
      base.Update();
   }
   
   /// <summary>
   /// Variant of DoExplosion in which showPS decides whether the explosion particles appear; the
   /// sound and shards play every time.
   /// </summary>
   public void DoExplosion(float iRadius, float iPower, float iUpwardMult, Vector3 iPosition, bool showPS ){
      
      Vector3 effectOffsetPosition = iPosition;
      
      if(destroyAnimationInFrontOfBoss == true){
         // Only the particle position is pulled forward; the sound, force and shards use
         // iPosition.
         effectOffsetPosition.z = -0.7f;
      }
      if( showPS && GetCurrentExplosionPrefab() != null){
         GameObject tempObj2 = GameController.instance.InstantiatePS(GetCurrentExplosionPrefab(), effectOffsetPosition, Quaternion.identity) ;
      }
      //play explosion sound
      GHUtility.PlaySound(explosionSounds, iPosition);
      
      // Tests the explosionForce field, while the push itself uses iPower.
      if(explosionForce > 1.0f){
      Collider[] hitColliders = Physics.OverlapSphere(iPosition, iRadius);
            foreach (Collider hit in hitColliders) {
            if(!hit){
               continue;
            }
               if (hit.rigidbody != null){
                  hit.rigidbody.AddExplosionForce(iPower, iPosition, iRadius, iUpwardMult);
               }
            }
            
      }
      
            foreach(GameObject shard in allShards){
            shard.SetActive(true);
            Vector3 tempShardPosition = iPosition;
            float shardScatterWidth = 0.6f;
            // Shards spread up to 0.3 either side of the hit and up to 0.6 above it. Each then
            // gets a push of 50 to 100 from the hit point, reaching 2.5 units.
            tempShardPosition.x += (Random.value - 0.5f) * shardScatterWidth;
            tempShardPosition.y += (Random.value * shardScatterWidth);   
            tempShardPosition.z = -0.54f;
            shard.transform.position = tempShardPosition;
               shard.rigidbody.AddExplosionForce(100 * (Random.value * 0.5f + 0.5f), iPosition, 2.5f);
            }
      
   } // end do explosion
   override protected void OnCollisionEnter(Collision collision){
      if(!exploded){
         // This is the squared relative speed, so velocityToExplode is a squared speed: a value of
         // 9 breaks the weapon at 3 units per second.
         float relativeVelocity = collision.relativeVelocity.sqrMagnitude;
              
         if(relativeVelocity >= velocityToExplode){
            // Objects without a rigidbody, or with a mass above 2, break it; lighter loose objects
            // do not.
            if(collision.rigidbody == null || collision.rigidbody.mass > 2){
               exploded = true;
               
               
               //play collide sound
               GHUtility.PlaySound(collideBossSounds, transform.position);
               
               
               
            // Boss parts always show particles; anything else shows them only when showPSOnWall is
            // set.
            if(collision.gameObject.tag == "BodyPart"){
                  SendBossDamage(collision);
                  
             DoExplosion(explosionRadius, explosionForce, explosionUpwardMult,  gameObject.transform.position, true);
               }else{
                  DoExplosion(explosionRadius, explosionForce, explosionUpwardMult,  gameObject.transform.position, showPSOnWall);
               }
            
               DestroyWeapon();
            }
         }
      }
   }
   
   override public void DestroyWeapon(){
      base.DestroyWeapon();
      // An unbroken weapon takes its unused shards with it; after an explosion the shards stay
      // active in the scene.
      if(!exploded){
         foreach(GameObject shard in allShards){
            if(shard != null){
               Destroy(shard);
            }
         }
      }
   }   
}
