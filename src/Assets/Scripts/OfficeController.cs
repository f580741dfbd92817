/*
 * Loads and swaps the office scene prefab, choosing an iPad or standard prefab path by device
 * type. Start instantiates a default Joe office when none is assigned and finds the background
 * sprite by tag. ChangeOffice maps store items to offices, destroys the previous instance, spawns
 * the new one and records it in the save file. The weapon methods forward hide and deselect
 * actions to the matching weapon of the current office.
 */
using UnityEngine;

public class OfficeController : MonoBehaviour {
    /// <summary>
    /// Set only by a successful ChangeOffice, so after Start alone GetCurrentOfficeID returns the
    /// enum default even though a Joe office may be on screen.
    /// </summary>
    private Office office;

    public OfficeScript currentOffice;

    private tk2dSprite officeSprite;

    /// <summary>
    /// Lets the first ChangeOffice call load even when the requested office equals the current
    /// field value.
    /// </summary>
    private bool firstLoad = true;

    // Use this for initialization
    private void Start() {
        // load default office
        if (currentOffice == null) {
            GameObject go;
            if (GameController.instance.deviceType == DeviceType.iPad) {
                go = Resources.Load("Prefabs/Office_IPAD/" + Office.Joe.ToString() + "OfficePrefab_IPAD") as GameObject;
            } else {
                go = Resources.Load("Prefabs/Office/" + Office.Joe.ToString() + "OfficePrefab") as GameObject;
            }
            // If the prefab is missing, currentOffice stays null and both weapon methods do
            // nothing.
            if (go != null) {
                GameObject instanceGO = Instantiate(go) as GameObject;
                currentOffice = instanceGO.GetComponent<OfficeScript>();
            }
        }

        // Throws if no object tagged BackgroundGO exists or it lacks a tk2dSprite.
        officeSprite = GameObject.FindGameObjectWithTag("BackgroundGO").GetComponent<tk2dSprite>();
        print("office sprite:" + officeSprite);
    }

    // Update is called once per frame
    private void Update() {}

    /// <summary>
    /// Does nothing when there is no office or it has no weapon of this type.
    /// </summary>
    public void CheckAndHideWeapon(WeaponType iWeaponType) {
        if (currentOffice != null) {
            OfficeWeaponScript officeWeapon = currentOffice.GetOfficeWeaponByType(iWeaponType);
            if (officeWeapon != null) {
                officeWeapon.OfficeWeaponAction();
            }
        }
    }

    public void DeselectOfficeWeapon(WeaponType iWeaponType) {
        if (currentOffice != null) {
            OfficeWeaponScript officeWeapon = currentOffice.GetOfficeWeaponByType(iWeaponType);
            if (officeWeapon != null) {
                officeWeapon.OfficeWeaponDeselectAction();
            }
        }
    }

    public Office GetCurrentOfficeID() {
        return office;
    }

    /// <summary>
    /// A spawn message for the current boss costume is created at the origin before any office
    /// switch, even for non-office items.
    /// </summary>
    public void ChangeOffice(StoreItem iStoreItem) {
        if (GameController.instance.currentBossRef != null) {
            new MessageSpawnBoss(GameController.instance.currentBossRef.costumeType, Vector3.zero);
        }
        print("StoreItem: " + iStoreItem);
        if (iStoreItem == StoreItem.OfficeJoe) {
            print("Office joe called");
            ChangeOffice(Office.Joe, true);
        } else if (iStoreItem == StoreItem.OfficeDmitry) {
            ChangeOffice(Office.Dmitry, true);
        } else if (iStoreItem == StoreItem.OfficeDavid) {
            ChangeOffice(Office.Sato, true);
        } else if (iStoreItem == StoreItem.OfficeRosenberg) {
            ChangeOffice(Office.Rosenberg, true);
        } else if (iStoreItem == StoreItem.OfficeAmber) {
            ChangeOffice(Office.Amber, true);
        } else if (iStoreItem == StoreItem.OfficeAmberModern) {
            ChangeOffice(Office.AmberModern, true);
        } else {
            print("StoreItem: " + iStoreItem + " is not an office");
        }
    }

    public void ChangeOffice(Office iOffice, bool iWithBrightLight) {
        // After the first load, a request for the office already loaded returns early without the
        // bright light or a reload.
        if (!firstLoad && office == iOffice) {
            print("office == iOffice");
            return;
        }

        firstLoad = false;

        if (iWithBrightLight) {
            GameController.instance.ShowBrightLight(0.9f, 0.1f, 0.1f, 0.5f);
        }

        if (currentOffice != null) {
            print("Destroying office");
            // The old office is destroyed before the new prefab loads, so a failed load leaves no
            // office while office and the save file keep the old value.
            Destroy(currentOffice.gameObject);
        }
        GameObject go;
        if (GameController.instance.deviceType == DeviceType.iPad) {
            go = Resources.Load("Prefabs/Office_IPAD/" + iOffice.ToString() + "OfficePrefab_IPAD") as GameObject;
        } else {
            go = Resources.Load("Prefabs/Office/" + iOffice.ToString() + "OfficePrefab") as GameObject;
        }
        if (go != null) {
            GameObject instanceGO = Instantiate(go) as GameObject;
            currentOffice = instanceGO.GetComponent<OfficeScript>();
            office = iOffice;
            GameController.instance.saveFile.lastUsedOffice = iOffice;
        }
    }
}
