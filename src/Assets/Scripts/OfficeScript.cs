/*
 * Places the office at globalPosition, indexes its weapon components by weapon type, and moves
 * each scene wall matching one of four names to its configured local position.
 * GetOfficeWeaponByType reads the dictionary filled here, so lookups before Awake return null.
 */
using System.Collections.Generic;
using UnityEngine;

public class OfficeScript : MonoBehaviour {
    public Vector3 globalPosition;
    public Vector3 LeftWallPos;
    public Vector3 RightWallPos;
    public Vector3 TopWallPos;
    public Vector3 BottomWallPos;
    public OfficeWeaponScript[] allOfficeWeapons;
    protected Dictionary<WeaponType, OfficeWeaponScript> allOfficeWeaponsDict = new Dictionary<WeaponType, OfficeWeaponScript>();

    // Use this for initialization
    private void Awake() {
        transform.position = globalPosition;

        for (int i = 0; i < allOfficeWeapons.Length; i++) {
            WeaponType currentWeaponType = allOfficeWeapons[i].weaponType;
            // When two weapons share a type, the later one in the array replaces the earlier.
            allOfficeWeaponsDict[currentWeaponType] = allOfficeWeapons[i];
        }

        // The search covers the whole scene, not only this office's children; walls with any other
        // name keep their position.
        WallScript[] allWalls = FindSceneObjectsOfType(typeof(WallScript)) as WallScript[];
        foreach (WallScript currentWall in allWalls) {
            GameObject currWallGO = currentWall.gameObject;
            if (currWallGO.name == "Bottom Wall") {
                currWallGO.transform.localPosition = BottomWallPos;
            } else if (currWallGO.name == "Top Wall") {
                currWallGO.transform.localPosition = TopWallPos;
            } else if (currWallGO.name == "Left Wall") {
                currWallGO.transform.localPosition = LeftWallPos;
            } else if (currWallGO.name == "Right Wall") {
                currWallGO.transform.localPosition = RightWallPos;
            }
        }
    }

    // Update is called once per frame
    private void Update() {}

    /// <summary>
    /// Returns null when no weapon of that type was registered in Awake.
    /// </summary>
    public OfficeWeaponScript GetOfficeWeaponByType(WeaponType iWeaponType) {
        if (allOfficeWeaponsDict.ContainsKey(iWeaponType)) {
            return allOfficeWeaponsDict[iWeaponType];
        }

        return null;
    }
}
