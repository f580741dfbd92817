/*
 * Drives a dancing weapon that spawns lyric projectiles from its head in timed clips with pauses
 * between them, while coroutines animate its limbs, and that removes itself after a lifetime set
 * by its level. Update runs the lyric timers and the lifetime clock. doHoppingDance and
 * doHorseDance each run their whole loop and then start the other, so the dance alternates until
 * Update calls StopAllCoroutines and starts DestroyMe. Every per-level array is indexed by
 * currentLevel, which must be 0 to 2 for the three-entry defaults. DestroyMe sets isDestroying,
 * which halts lyric spawning and keeps Update from starting another DestroyMe.
 */
using UnityEngine;
using System.Collections;

public class PsyWeaponScript : SlashWeaponScript
{

    /// <summary>
    /// Parts that the dance and destroy coroutines tween. All six are used without null checks, so
    /// each must be assigned.
    /// </summary>
    public GameObject head;
    public GameObject leftHand;
    public GameObject leftFoot;
    public GameObject rightHand;
    public GameObject rightFoot;
    public GameObject body;

    public GameObject lyricsWeaponPrefab;
    /// <summary>
    /// Seconds between lyric spawns, per level. At level 0 a lyric appears every 0.3 s.
    /// </summary>
    public float[] lyricsWaitTime = new float[] { 0.3f, 0.25f, 0.2f };
    /// <summary>
    /// Countdown to the next lyric. Start replaces the 0.5 initializer with the level's
    /// lyricsWaitTime.
    /// </summary>
    protected float lyricsTimer = 0.5f;

    /// <summary>
    /// Lyrics per clip, per level. At level 0 the spawns fall at 0.3, 0.6, 0.9, 1.2 and 1.5 s, then
    /// a 1.3 s pause follows, so the cycle repeats every 2.8 s.
    /// </summary>
    public int[] lyricsCount = new int[] { 5, 8, 10 };
    protected int lyricsRemaining = 5;
    protected bool isRElaoding = false;
    public float[] lyricsReloadTime = new float[] { 1.3f, 1.25f, 1.2f };
    /// <summary>
    /// Like lyricsRemaining, this initial value is replaced before use: the timer is set when a
    /// clip empties.
    /// </summary>
    protected float lyricsReloadTimer = 1.5f;

    /// <summary>
    /// Lifetime in seconds, per level, counted by destroyTimer from the first Update. At level 1,
    /// DestroyMe starts after 40 s.
    /// </summary>
    public float[] destroyTime = new float[] { 20.0f, 40.0f, 60.0f };
    protected float destroyTimer = 0.0f;
    protected bool isDestroying = false;

    protected override void Start()
    {

        base.Start();

        lyricsTimer = lyricsWaitTime[currentLevel];
        lyricsRemaining = lyricsCount[currentLevel];

        // Starts the dance chain with eight steps per dance. Only Update's StopAllCoroutines ends
        // this chain.
        StartCoroutine(doHoppingDance(8));

    }

    // Update is called once per frame
    protected override void Update()
    {

        base.Update();

        // The else branch runs while reloading and also once destroying has begun.
        if (isRElaoding == false && isDestroying == false)
        {
            lyricsTimer -= Time.deltaTime;


            if (lyricsTimer <= 0)
            {
                // Lyrics spawn 0.3 below and 0.12 along negative z from the head's world position,
                // with no rotation.
                Vector3 offset = head.transform.position;
                offset.z -= 0.12f;
                offset.y -= 0.3f;

                GameObject instantiatedPrefab = Instantiate(lyricsWeaponPrefab, offset, Quaternion.identity) as GameObject;
                // Both calls fetch PsyLyricsWeaponScript from the new instance, so the prefab must
                // carry that component.
                instantiatedPrefab.GetComponent<PsyLyricsWeaponScript>().currentLevel = currentLevel;
                instantiatedPrefab.GetComponent<PsyLyricsWeaponScript>().setRandomText();

                // The timer resets after every spawn, including the last one in a clip. After a
                // pause, the next lyric therefore still waits a full interval.
                lyricsTimer = lyricsWaitTime[currentLevel];

                lyricsRemaining--;
                if (lyricsRemaining <= 0)
                {
                    isRElaoding = true;
                    lyricsReloadTimer = lyricsReloadTime[currentLevel];
                }
            }
        }
        else
        {   // reloading
            // When the pause ends, the clip is refilled. lyricsTimer was already reset at the last
            // spawn.
            lyricsReloadTimer -= Time.deltaTime;
            if (lyricsReloadTimer <= 0)
            {
                isRElaoding = false;
                lyricsRemaining = lyricsCount[currentLevel];

            }
        }

        // The lifetime clock keeps running during pauses and while destroying.
        destroyTimer += Time.deltaTime;

        if (destroyTimer >= destroyTime[currentLevel] && isDestroying == false)
        {
            // StopAllCoroutines must come before StartCoroutine, or it would stop DestroyMe as
            // well. DestroyMe sets isDestroying before its first yield, so the flag is true by the
            // next frame and this branch does not run again.
            StopAllCoroutines();
            StartCoroutine(DestroyMe());
        }
    }


    protected IEnumerator DestroyMe()
    {


        isDestroying = true;
        // The same 0.15 s serves as the first delay and as the length of the arm tweens.
        float moveIntoTime = 0.15f;

        yield return new WaitForSeconds(moveIntoTime);

        // The destroy effect spawns 0.1 units along world forward from the weapon's position.
        Instantiate(prefabDestroyAnimation, transform.position + Vector3.forward * 0.1f, Quaternion.identity);

        // The arms turn to the fixed targets (0, 0, 40) and (0, 0, 320), replacing whatever angle
        // the dance left.
        GHUtility.RotateTo(rightHand, Vector3.forward * 40, moveIntoTime);
        GHUtility.RotateTo(leftHand, Vector3.forward * 320, moveIntoTime);
        // move the arms a little bit inward

        Vector3 rightHandTargetLocalPos = new Vector3(0.44f, 0.29f, 0.03f);
        Vector3 leftHandTargetLocalPos = new Vector3(-0.44f, 0.29f, 0.05f);
        // Each move is the target minus the current local position, so the relative move ends on
        // the fixed pose even when a dance step was cut off halfway.
        GHUtility.MoveBy(rightHand, rightHandTargetLocalPos - rightHand.transform.localPosition, moveIntoTime);
        GHUtility.MoveBy(leftHand, leftHandTargetLocalPos - leftHand.transform.localPosition, moveIntoTime);

        // An upward push combined with a trigger collider lets the figure rise without solid
        // collisions as it leaves.
        rigidbody.AddForce(Vector3.up * 250, ForceMode.Acceleration);
        collider.isTrigger = true;

        // stop music
        AudioRepeat music = gameObject.GetComponent<AudioRepeat>();
        // AudioRepeat is optional on this object. Without it, the music step is skipped.
        if (music != null)
        {
            music.isEnabled = false;
        }

        // Two seconds for the rise and the effect before the object is removed.
        yield return new WaitForSeconds(2.0f);

        Destroy(this.gameObject);
    }

    /// <summary>
    /// Each iteration is one step. A foot rises, the body tilts and lifts, and the head and arms
    /// shift sideways; after a wait, the opposite offsets are applied with CubicIn easing, so each
    /// part returns to where the step began. One step takes 2 × (0.01 + 0.22) = 0.46 s, so eight
    /// steps take about 3.7 s after the 0.16 s setup.
    /// </summary>
    protected IEnumerator doHoppingDance(int iterations)
    {

        // move the arms up a bit

        float moveIntoTime = 0.15f;


        // The arms first swing to the hop pose, at (0, 0, 220) and (0, 0, 135).
        GHUtility.RotateTo(rightHand, Vector3.forward * (180 + 40), moveIntoTime);
        GHUtility.RotateTo(leftHand, Vector3.forward * (180 - 45), moveIntoTime);
        // move the arms initially up a bit

        Vector3 rightHandTargetLocalPos = new Vector3(0.14f, 0.02f, -0.03f);
        Vector3 leftHandTargetLocalPos = new Vector3(-0.14f, 0.02f, -0.05f);
        // As in DestroyMe, each offset is computed from the current local position, so the pose is
        // exact whatever the previous dance left.
        GHUtility.MoveBy(rightHand, rightHandTargetLocalPos - rightHand.transform.localPosition, moveIntoTime);
        GHUtility.MoveBy(leftHand, leftHandTargetLocalPos - leftHand.transform.localPosition, moveIntoTime);

        // wait
        yield return new WaitForSeconds(0.01f + moveIntoTime);


        float moveTime = 0.22f;
        float armMoveAmount = 0.15f;
        float armRotateAmount = 30;

        float bodyRotateAmount = 5;
        float bodyUpAmount = 0.05f;
        float bodySideAmount = 0.02f;

        for (int i = 0; i < iterations; i++)
        {
            // A random sideways push of 75, left or right with equal odds, on every step.
            rigidbody.AddForce(Vector3.right * (Random.value < 0.5f ? -1 : 1) * 75, ForceMode.Acceleration);

            // Within each block of eight steps, i % 8 of 0, 2, 3 or 5 lifts the left foot and 1,
            // 4, 6 or 7 lifts the right, giving L R L L R L R R.
            if (i % 8 == 0 || i % 8 == 2 || i % 8 == 3 || i % 8 == 5)
            {
                // up left foot

                GHUtility.MoveBy(leftFoot, Vector3.up * 0.1f + Vector3.back * 0.2f, moveTime);
                GHUtility.RotateBy(body, Vector3.forward * -bodyRotateAmount, moveTime);
                GHUtility.MoveBy(body, Vector3.up * bodyUpAmount + Vector3.right * bodySideAmount, moveTime);
                GHUtility.MoveBy(head, Vector3.right * bodySideAmount, moveTime);
                GHUtility.MoveBy(rightHand, Vector3.up * armMoveAmount + Vector3.right * bodySideAmount, moveTime);
                GHUtility.MoveBy(leftHand, Vector3.up * armMoveAmount + Vector3.right * bodySideAmount, moveTime);
            }
            else
            {
                // up right foot
                GHUtility.MoveBy(rightFoot, Vector3.up * 0.1f + Vector3.back * 0.2f, moveTime);
                GHUtility.RotateBy(body, Vector3.forward * bodyRotateAmount, moveTime);
                GHUtility.MoveBy(body, Vector3.up * bodyUpAmount + Vector3.right * -bodySideAmount, moveTime);
                GHUtility.MoveBy(head, Vector3.right * -bodySideAmount, moveTime);
                GHUtility.MoveBy(rightHand, Vector3.up * armMoveAmount + Vector3.right * -bodySideAmount, moveTime);
                GHUtility.MoveBy(leftHand, Vector3.up * armMoveAmount + Vector3.right * -bodySideAmount, moveTime);
            }

            // Both arms rotate by (-30, 0, 0) on the way up and by (30, 0, 0) on the way down.
            GHUtility.RotateBy(rightHand, Vector3.left * armRotateAmount, moveTime);
            GHUtility.RotateBy(leftHand, Vector3.left * armRotateAmount, moveTime);
            yield return new WaitForSeconds(0.01f + moveTime);



            // This must test the same condition as the lift above, so each down move undoes the
            // matching up move. Otherwise limbs would drift a little each step.
            if (i % 8 == 0 || i % 8 == 2 || i % 8 == 3 || i % 8 == 5)
            {
                // back down left foot

                GHUtility.MoveBy(leftFoot, Vector3.up * -0.1f + Vector3.back * -0.2f, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.RotateBy(body, Vector3.forward * bodyRotateAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(body, Vector3.up * -bodyUpAmount + Vector3.right * -bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(head, Vector3.right * -bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(rightHand, Vector3.up * -armMoveAmount + Vector3.right * -bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(leftHand, Vector3.up * -armMoveAmount + Vector3.right * -bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
            }
            else
            {
                // back down right foot

                GHUtility.MoveBy(rightFoot, Vector3.up * -0.1f + Vector3.back * -0.2f, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.RotateBy(body, Vector3.forward * -bodyRotateAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(body, Vector3.up * -bodyUpAmount + Vector3.right * bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(head, Vector3.right * bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(rightHand, Vector3.up * -armMoveAmount + Vector3.right * bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(leftHand, Vector3.up * -armMoveAmount + Vector3.right * bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
            }

            GHUtility.RotateBy(rightHand, Vector3.left * -armRotateAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
            GHUtility.RotateBy(leftHand, Vector3.left * -armRotateAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
            yield return new WaitForSeconds(0.01f + moveTime);
        }

        // Hands over to the horse dance with the same count. The two coroutines keep starting each
        // other until StopAllCoroutines.
        StartCoroutine(doHorseDance(iterations));
    }

    /// <summary>
    /// Uses the hop's timing, foot pattern and body moves, but a different arm pose. The right hand
    /// rises only 0.3 × 0.15 = 0.045, while the left hand drops 0.15 and turns 40 degrees about z;
    /// both are reversed on the way down.
    /// </summary>
    protected IEnumerator doHorseDance(int iterations)
    {

        // move the arms up a bit

        float moveIntoTime = 0.15f;


        GHUtility.RotateTo(rightHand, Vector3.forward * (180 + 10), moveIntoTime);
        GHUtility.RotateTo(leftHand, Vector3.forward * (180 + 110), moveIntoTime);
        // move the arms initially up a bit

        Vector3 rightHandTargetLocalPos = new Vector3(0.14f, 0.11f, -0.1f);
        Vector3 leftHandTargetLocalPos = new Vector3(-0.52f, 0.6f, -0.1f);
        GHUtility.MoveBy(rightHand, rightHandTargetLocalPos - rightHand.transform.localPosition, moveIntoTime);
        GHUtility.MoveBy(leftHand, leftHandTargetLocalPos - leftHand.transform.localPosition, moveIntoTime);

        // wait
        yield return new WaitForSeconds(0.01f + moveIntoTime);


        float moveTime = 0.22f;
        float armMoveAmount = 0.15f;
        float armRotateAmount = 40;

        float bodyRotateAmount = 5;
        float bodyUpAmount = 0.05f;
        float bodySideAmount = 0.02f;

        for (int i = 0; i < iterations; i++)
        {

            rigidbody.AddForce(Vector3.right * (Random.value < 0.5f ? -1 : 1) * 75, ForceMode.Acceleration);


            if (i % 8 == 0 || i % 8 == 2 || i % 8 == 3 || i % 8 == 5)
            {
                // up left foot

                GHUtility.MoveBy(leftFoot, Vector3.up * 0.1f + Vector3.back * 0.2f, moveTime);
                GHUtility.RotateBy(body, Vector3.forward * -bodyRotateAmount, moveTime);
                GHUtility.MoveBy(body, Vector3.up * bodyUpAmount + Vector3.right * bodySideAmount, moveTime);
                GHUtility.MoveBy(head, Vector3.right * bodySideAmount, moveTime);
                GHUtility.MoveBy(rightHand, Vector3.up * armMoveAmount * 0.3f + Vector3.right * bodySideAmount, moveTime);
                GHUtility.MoveBy(leftHand, Vector3.up * -armMoveAmount + Vector3.right * bodySideAmount, moveTime);
            }
            else
            {
                // up right foot
                GHUtility.MoveBy(rightFoot, Vector3.up * 0.1f + Vector3.back * 0.2f, moveTime);
                GHUtility.RotateBy(body, Vector3.forward * bodyRotateAmount, moveTime);
                GHUtility.MoveBy(body, Vector3.up * bodyUpAmount + Vector3.right * -bodySideAmount, moveTime);
                GHUtility.MoveBy(head, Vector3.right * -bodySideAmount, moveTime);
                GHUtility.MoveBy(rightHand, Vector3.up * armMoveAmount * 0.3f + Vector3.right * -bodySideAmount, moveTime);
                GHUtility.MoveBy(leftHand, Vector3.up * -armMoveAmount + Vector3.right * -bodySideAmount, moveTime);
            }

            // Only the left hand rotates in this dance.
            GHUtility.RotateBy(leftHand, Vector3.forward * armRotateAmount, moveTime);
            yield return new WaitForSeconds(0.01f + moveTime);



            // Must mirror the lift condition above so every offset cancels within the step.
            if (i % 8 == 0 || i % 8 == 2 || i % 8 == 3 || i % 8 == 5)
            {
                // back down left foot

                GHUtility.MoveBy(leftFoot, Vector3.up * -0.1f + Vector3.back * -0.2f, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.RotateBy(body, Vector3.forward * bodyRotateAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(body, Vector3.up * -bodyUpAmount + Vector3.right * -bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(head, Vector3.right * -bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(rightHand, Vector3.up * -armMoveAmount * 0.3f + Vector3.right * -bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(leftHand, Vector3.up * armMoveAmount + Vector3.right * -bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
            }
            else
            {
                // back down right foot

                GHUtility.MoveBy(rightFoot, Vector3.up * -0.1f + Vector3.back * -0.2f, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.RotateBy(body, Vector3.forward * -bodyRotateAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(body, Vector3.up * -bodyUpAmount + Vector3.right * bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(head, Vector3.right * bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(rightHand, Vector3.up * -armMoveAmount * 0.3f + Vector3.right * bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
                GHUtility.MoveBy(leftHand, Vector3.up * armMoveAmount + Vector3.right * bodySideAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
            }

            GHUtility.RotateBy(leftHand, Vector3.forward * -armRotateAmount, moveTime, 0.0f, EZAnimation.EASING_TYPE.CubicIn);
            yield return new WaitForSeconds(0.01f + moveTime);
        }


        // Returns to the hopping dance, closing the loop.
        StartCoroutine(doHoppingDance(iterations));
    }




}
