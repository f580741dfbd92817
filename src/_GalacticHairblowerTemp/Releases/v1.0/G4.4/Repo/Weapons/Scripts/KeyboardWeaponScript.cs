/*
 * A melee keyboard that reacts to hard hits on boss body parts. A hit whose squared relative speed
 * exceeds 400 deals damage, plays an impact sound and throws out one to three random letter keys,
 * then blocks key bursts for one second. While word bursts are allowed, the squared speeds of
 * these hits add up. Once the total passes 6000, the keyboard spells a word from the list as
 * flying keys, pays coins based on currentLevel, resets the total and blocks word bursts for 15
 * seconds. Both cooldowns are bool flags that coroutines clear.
 */
using UnityEngine;
using System.Collections;

public class KeyboardWeaponScript : MeleeWeaponScript
{
    /// <summary>
    /// Running sum of squared impact speeds. It grows only while canCreateSwearKeys is true and
    /// resets to 0 when a word is spawned.
    /// </summary>
    float currentVelMag; // used for swear words
    /// <summary>
    /// Compared against relativeVelocity.sqrMagnitude, so 400 means a relative speed of 20. The
    /// 6000 limit is a sum of squared speeds: three hits of 2500 total 7500 and trigger a word.
    /// </summary>
    float velToCreateFlyOutKeys = 400f;
    float velToCreateSwearKeys = 6000f;
    /// <summary>
    /// Order matters here, because CreateSwearKeys caps the usable index by level.
    /// </summary>
    string[] allSwearWords = new string[] { "CRAP", "DUMB", "PIG", "LAME", "@$S", "WTF", "F<UK", "$H!T", "FAG", "TARD" };
    public GameObject swearKeyPrefab;

    bool canCreateKeys = true;
    bool canCreateSwearKeys = true;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }

    IEnumerator CanCreateKeysAgain()
    {
        yield return new WaitForSeconds(1.0f);
        canCreateKeys = true;
    }

    IEnumerator CanCreateSwearKeysAgain()
    {
        yield return new WaitForSeconds(15.0f);
        canCreateSwearKeys = true;
    }

    protected override void OnCollisionEnter(Collision collision)
    {
		if (collision.gameObject.tag == "BodyPart")
        {            
            float velMag = collision.relativeVelocity.sqrMagnitude;
            // Keys spawn only when the one-second cooldown is clear; hits during the cooldown deal
            // no damage through this method either.
            if (canCreateKeys && velMag > velToCreateFlyOutKeys)
            {
                SendBossDamage(collision);
                GHUtility.PlaySound(Sound.soundImpact20);
                canCreateKeys = false;
                StartCoroutine(CanCreateKeysAgain());
                
                CreateRandomKeys();

                // Hits during the 15-second word cooldown don't add to the total, so counting
                // starts fresh after it.
                if (canCreateSwearKeys)
                    currentVelMag += velMag;

                if (currentVelMag > velToCreateSwearKeys)
                {
                    canCreateSwearKeys = false;
                    CreateSwearKeys();
                    currentVelMag = 0;
                    StartCoroutine(CanCreateSwearKeysAgain());

                    // Coins grow with level: level 0 gives 4 and level 2 gives 12.
                    new MessageCreateCoins((currentLevel +1) * 4   );

                }
            }
        }        
    }

    
    private void CreateRandomKeys()
    {
        Vector3 explosionPos = transform.position;
        // The integer Range(0, 3) returns 0 to 2 and is re-rolled on every loop test. The first
        // key always spawns, a second with chance 2/3 and a third with chance 1/3, and never more
        // than three.
        for (int i = 0; i <= UnityEngine.Random.Range(0, 3); ++i)
        {
            GameObject keyFlyOut = Instantiate(swearKeyPrefab) as GameObject;
            KeyboardKeyWeaponScript keyScript = keyFlyOut.GetComponent<KeyboardKeyWeaponScript>();
            // Range(65, 91) excludes 91, so the label is an ASCII letter from A to Z.
            keyScript.SetText(((char)UnityEngine.Random.Range(65, 91)).ToString());

            AutoDestroyObject autoDestroy = keyFlyOut.GetComponent<AutoDestroyObject>();
            // Random letter keys get a 2 to 3 second destroy timer; word keys are not given one
            // here.
            autoDestroy.ResetDestroyTimer(UnityEngine.Random.Range(2.0f, 3.0f));
            Vector3 createPos = explosionPos;
            float XYRange = 1.0f;
            createPos.x += (Random.value - 0.5f)*XYRange;
            createPos.y += (Random.value)*XYRange;
            // Keys spawn at a fixed z, within ±0.5 of the weapon in x and 0 to 1 above it in y.
            createPos.z = -0.54f;

            keyFlyOut.transform.position = createPos;
            // The force is between 500 and 1000, pushed outward from the weapon's position with a
            // radius of 2.5.
            keyFlyOut.rigidbody.AddExplosionForce(1000.0f * (Random.value*.5f+.5f), explosionPos, 2.5f);
        }
    }

    private void CreateSwearKeys()
    {
        int randomSwearIndex = UnityEngine.Random.Range(0, allSwearWords.Length);
        // Rerolling applies the level cap. At level 0 only indices 0–3 pass, at level 1 only 0–5,
        // and other levels accept any index.
        while (currentLevel == 0 && randomSwearIndex > 3 ||
            currentLevel == 1 && randomSwearIndex > 5)
        {
            randomSwearIndex = UnityEngine.Random.Range(0, allSwearWords.Length); // Keep rerolling if too high a level word for the difficulty
        }
        string randomSwearWord = allSwearWords[randomSwearIndex];
        
        print("creating swera word:" + randomSwearWord);
        Vector3 explosionPos = transform.position;
        // One key per character, each scaled to 1.1 and labelled with that character.
        for (int i = 0; i < randomSwearWord.Length; ++i)
        {
            GameObject keyFlyOut = Instantiate(swearKeyPrefab) as GameObject;
            keyFlyOut.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

            KeyboardKeyWeaponScript keyScript = keyFlyOut.GetComponent<KeyboardKeyWeaponScript>();
            keyScript.SetText(randomSwearWord[i].ToString());

            Vector3 createPos = explosionPos;
            float XYRange = 1.0f;
            createPos.x += (Random.value-0.5f)*XYRange;
            createPos.y += (Random.value)*XYRange;
            createPos.z = -0.54f;

            keyFlyOut.transform.position = createPos;
            keyFlyOut.rigidbody.AddExplosionForce(1000.0f * (Random.value*.5f+.5f), explosionPos, 2.5f);
        }
    }
}
