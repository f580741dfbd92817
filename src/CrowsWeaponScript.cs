/*
 * Crow weapon that, on start, hits everything within explosionRadius with torque, explosion force
 * and an attack pass that damages only boss body parts. After that, each touch moves it to the
 * touch's x at a fixed low y, shoves the boss sideways and pushes its head down. InitialLaunch is
 * emptied, so only WeaponAction positions it.
 */
using UnityEngine;

public class CrowsWeaponScript : WeaponScript 
{
    public Vector2 dragOffset = new Vector2();

    public GameObject crowPS;

    public float[] COOL_DOWN_RAPID_CLICK = new float[] { 0.4f, 0.35f, 0.3f };

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        // The third argument grows with level: 0.333, 0.666 and about 1.0 for levels 0 to 2.
        GHUtility.PlaySound(creationSounds, transform.position, 0.333f * (currentLevel + 1));
        Collider[] cols = Physics.OverlapSphere(transform.position, explosionRadius);

        foreach (Collider col in cols)
        {
            if (col.rigidbody != null)
            {
                // Torque and explosion force are applied only to colliders with a rigidbody and
                // only above 0.1, while AttackObject still runs for every collider found.
                if (torqueToOthers > 0.1f)
                    col.rigidbody.AddTorque(0, 0, torqueToOthers);

                if (explosionForce > 0.1f)
                {
                    col.rigidbody.AddExplosionForce(explosionForce, transform.position, explosionRadius, explosionUpwardMult);
                }
            }

            AttackObject(col.gameObject);
        }
    }

    public void AttackObject(GameObject attachToObject)
    {
        if (attachToObject == null)
            return;

        if (attachToObject.tag == "BodyPart" &&
            attachToObject.GetComponent<BodyPart>().bodyPartType == BodyPartType.Body)
        {
            SendBossDamage(attachToObject.GetComponent<BodyPart>());

            Vector3 pos = attachToObject.transform.position;
            pos.z = -0.7f;
            GameObject po = (GameObject)Instantiate(prefabExplosion, pos, Quaternion.identity);

            Sound crowSound = Sound.soundCrow1;
            float value = UnityEngine.Random.value;
            // Roughly even odds: below 0.33 picks crow2, below 0.66 crow3, otherwise crow1.
            if(value < 0.33f)
                crowSound = Sound.soundCrow2;
            else if(value < 0.66f)
                crowSound = Sound.soundCrow3;

            GHUtility.PlaySound(crowSound, pos);
        }
    }

    public virtual void WeaponAction(Vector3 iTouchEndedPosition, TouchType iTouchType)
    {
        Vector3 pos = iTouchEndedPosition;
        Vector3 worldPos = GameController.instance.ghTool.GetWorldPos(pos);
        
        worldPos.x += dragOffset.x;
        worldPos.y = -2.1f;//bottom of screen
        worldPos.y += dragOffset.y;        
        worldPos.z = -0.54f;
    
        transform.position = worldPos;
        

        //move boss - x axis only, one side or away from it
        BossController boss = GameController.instance.currentBossRef;
        Vector3 bossDir = worldPos - boss.body.transform.position;
        // Keeps the push at least 0.5 in magnitude, so a touch 0.2 right of the boss pushes as if
        // it were 0.5; an exact 0 stays 0.
        if(bossDir.x > 0 && bossDir.x < 0.5f)
            bossDir.x = 0.5f;
        else if(bossDir.x < 0 && bossDir.x > -0.5)
            bossDir.x = -0.5f;

        // Scaling by mass gives the same acceleration whatever the body's mass, e.g. an x of 1.5
        // pushes with 1200 per unit of mass.
        float strength = 800 * boss.body.rigidbody.mass;
        boss.body.rigidbody.AddForce(bossDir.x * strength, 0, 0);

        //head force down
        strength = 800 * boss.head.rigidbody.mass;
        // A random downward force from zero up to 800 times the head's mass.
        boss.head.rigidbody.AddForce(0, 
                                     UnityEngine.Random.Range(-strength, 0), 
                                     0);

        if(iTouchType == TouchType.Rapid)
        {
            //show noise every tap only if rapid click
            GHUtility.PlaySound(Sound.soundWind1, transform.position);
            
        }
        else //if not, only 50% of the time play sound
        {
            if(UnityEngine.Random.value < 0.5f) 
            {
                    GHUtility.PlaySound(Sound.soundWind1, transform.position);
            }

        }


    }

    public override void InitialLaunch(Vector3 aimPosition, float force)
    {
        //don't do anything!
    }
}
