/*
 * Spawns cars at carStartPosition when a touch starts or moves, limited by a cooldown that Update
 * counts down. currentLevel decides which car prefabs can appear, and each spawned car gets this
 * object as its controller before being initialized. The truck sets its own, longer cooldown.
 */
using UnityEngine;

public class CarWeaponScript : SlashWeaponScript {
	//Override base functions for variation
	
	
    public GameObject[] carPrefabs;

    private GameObject spawnedCar;

	private float coolDownTimer = 0;
	//the car identifier can be the subversion for that weapon type
    private float car1Chance = .5f;
    private float car2Chance = .35f;
    private float car3Chance = .15f;

	public Vector3 carStartPosition = Vector3.zero;
	public float coolDownTime = 1;

    public override void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType){
        base.WeaponAction(iTouchEndedPosition, iTouchType);
        
        if(iTouchType == TouchType.OnBegan){
            SpawnCars();
        }
        if(iTouchType == TouchType.OnMoved){
            SpawnCars();

        }
    }

    protected void SpawnCars(){
        if(coolDownTimer <= 0){
            int carToSpawn = 0;

            float value = Random.value;

            // Level 0, or any level other than 1 and 2, always spawns car 0; level 1 spawns car 1
            // 30% of the time. At level 2 a roll of 0.6 is below 0.85, so it spawns car 1.
            if(currentLevel == 1){
                if(value < .3){
                    carToSpawn = 1;
                }
            } else if(currentLevel == 2){
                if(value < car1Chance){
                    carToSpawn = 0;
                }else if(value < car1Chance + car2Chance){
                    carToSpawn = 1;
                } else {
                    carToSpawn = 2;
                }

            }

            // carPrefabs needs entries for every index the level can pick: one at level 0, two at
            // level 1, three at level 2.
            spawnedCar = Instantiate(carPrefabs[carToSpawn], carStartPosition, Quaternion.identity) as GameObject;

            SpawnedCarWeaponScript carScript = spawnedCar.GetComponent<SpawnedCarWeaponScript>();

            carScript.setCarWeaponController(gameObject);

            carScript.InitializeCar();

            if(carToSpawn == 2) {
                //cooldown time for the truck
                
                if(spawnedCar.GetComponent<SpawnedTruckWeaponScirpt>().doesTruckStop){
                    // A truck that stops blocks spawning for 8 seconds, one that drives on for 3;
                    // other cars use coolDownTime.
                    coolDownTimer = 8;
                } else {
                    coolDownTimer = 3;
                }
            } else {
                coolDownTimer = coolDownTime;
            }
        }
    }

    protected override void Update() {
        base.Update();

        coolDownTimer -= Time.deltaTime;
    }


    public void SafeRemoveOldCar() {
        spawnedCar = null;
    }
}
