/*
 * Hides a weapon off screen when it is selected and restores the local position recorded at Start
 * when it is deselected. The isSelected flag makes repeated calls to either action do nothing.
 */
using UnityEngine;

public class OfficeWeaponScript : MonoBehaviour {
    public WeaponType weaponType = WeaponType.None;
    protected bool isSelected;
    protected Vector3 initialPosition;

    // Use this for initialization
    protected virtual void Start() {
        initialPosition = transform.localPosition;
    }

    // Update is called once per frame
    private void Update() {}

    public virtual void OfficeWeaponAction() {
        if (!isSelected) {
            gameObject.transform.localPosition = GHConst.OFF_SCREEN_VECTOR3;
            isSelected = true;
        }
    }

    public virtual void OfficeWeaponDeselectAction() {
        if (isSelected) {
            transform.localPosition = initialPosition;
            isSelected = false;
        }
    }
}
