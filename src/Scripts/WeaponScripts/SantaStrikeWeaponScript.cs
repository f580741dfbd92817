/*
 * Turns touches and drags into airstrike planes, rate-limited by a per-level cooldown. Each touch
 * that arrives after the cooldown has expired picks an attack mode, instantiates a random plane
 * prefab, links the plane back to this object and starts it toward the touched world point. The
 * plane calls SafeRemoveOldPlane when its flight ends.
 */
using UnityEngine;

public class SantaStrikeWeaponScript : SlashWeaponScript 
{
    public GameObject[] carPrefabs;
    public Vector3 carStartPosition = Vector3.zero;
    GameObject spawnedCar;
    /// <summary>
    /// Indexed by currentLevel, so it covers levels 0 to 2.
    /// </summary>
    public float[] coolDownTime = new float[3]{1, 1, 1};
    float coolDownTimer = 0;
    public float chanceOfHoming = 0.1f;
    public float chanceOfSpecialDrop = 0.03f;

    public override void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType)
    {
        base.WeaponAction(iTouchEndedPosition, iTouchType);

        if (iTouchType == TouchType.OnTouched)
        {
            SpawnPlane(GameController.instance.ghTool.GetWorldPos(iTouchEndedPosition));
        }

        if (iTouchType == TouchType.OnMoved)
        {
            SpawnPlane(GameController.instance.ghTool.GetWorldPos(iTouchEndedPosition));
        }
    }

    protected void SpawnPlane(Vector3 target)
    {

        if (coolDownTimer <= 0)
        {
            AirStrikeAttackMode attackMode = AirStrikeAttackMode.straightShot;
            // Each test draws a fresh random value. At level 1 or above, homing comes out 10% of
            // the time and carpet bombing 0.9 × 0.03 = 2.7%; below level 1, carpet bombing is 3%.
            if (currentLevel >= 1 && Random.value < chanceOfHoming)
            {
                attackMode = AirStrikeAttackMode.homing;
            }
            else if (Random.value < chanceOfSpecialDrop)
            {
                attackMode = AirStrikeAttackMode.carpetBomb;
            }
            else
            {
                attackMode = AirStrikeAttackMode.drop;
            }

            int carPrefab = Random.Range(0, carPrefabs.Length);
            spawnedCar = Instantiate(carPrefabs[carPrefab], carStartPosition, Quaternion.identity) as GameObject;
            SantaStrikeSantaScript plane = spawnedCar.GetComponent<SantaStrikeSantaScript>();
            plane.setPlaneWeaponController(gameObject);
            plane.InitializePlane(target, attackMode);
            coolDownTimer = coolDownTime[currentLevel];
        }
    }

    protected override void Update()
    {
        base.Update();

        // The timer keeps falling below zero while idle, so the next touch spawns at once.
        coolDownTimer -= Time.deltaTime;
    }

    public void SafeRemoveOldPlane()
    {
        spawnedCar = null;
    }
}
