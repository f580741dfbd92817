/*
 * When this object is destroyed, spawns onDestroyPrefab at its position and rotation and registers
 * the copy as a projectile weapon.
 */
using UnityEngine;

public class CakePlateSpecialScript : MonoBehaviour {
    public GameObject onDestroyPrefab;

    public void Start()
    {
    
    }

    void OnDestroy() {
        if (onDestroyPrefab != null) {
            GameObject prefabCopy = Instantiate(onDestroyPrefab, transform.position, transform.rotation) as GameObject;

            new MessageAddWeaponToArray(WeaponArray.Projectile, prefabCopy);
        }
    }
}
