/*
 * Gives a spawned plant a lifetime: after destroyTime seconds it tells FlowerHead's bite script to
 * detach the boss, spawns the PSemmiter effect here and destroys itself. ResetDestroyTimer
 * restarts the countdown, optionally with a new duration.
 */
using UnityEngine;
using System.Collections;

public class MarioPlantReferenceScript : MonoBehaviour {
    public GameObject FlowerHead;
    public GameObject PSemmiter;
    public float destroyTime;
    // Use this for initialization
    void Start()
    {
        // Started by name so that StopCoroutine with the same name can cancel it on reset.
        StartCoroutine("destoryObject");
    }
    private IEnumerator destoryObject()
    {
        yield return new WaitForSeconds(destroyTime);
        FlowerHead.GetComponent<MarioPlantBiteWeaponScript>().detatchBoss();
        GameObject emmiter = Instantiate(PSemmiter, transform.position, Quaternion.identity) as GameObject;
        Destroy(gameObject);
    }
    /// <summary>
    /// The full new duration counts from the call: calling with 3 two seconds into a 5 s timer
    /// destroys the plant 3 s later.
    /// </summary>
    public void ResetDestroyTimer(float newDestroyTime)
    {
        destroyTime = newDestroyTime;
        StopCoroutine("destoryObject");
        StartCoroutine("destoryObject");
    }
    public void ResetDestroyTimer()
    {
        StopCoroutine("destoryObject");
        StartCoroutine("destoryObject");
    }

}
