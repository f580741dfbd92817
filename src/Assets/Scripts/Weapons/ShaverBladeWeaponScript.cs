/*
 * Jitters its object back and forth every updateTime seconds of fixed time while shakeFlag is set.
 * Start shifts it by half the shake, so each shake alternates between half offsets on either side
 * of where it began. With 0.2 the offset goes +0.1, then -0.1, then +0.1 again.
 */
using UnityEngine;

[AddComponentMenu("GalaxyHair2D/Weapon/ShaverBladeWeapon")]
public class ShaverBladeWeaponScript : MonoBehaviour
{
    private double timestamp;
    public double updateTime = 0.6;
    public float shake_x = 0.2f;
    public float shake_y = 0.2f;
    public bool shakeFlag = true;
    private int bladeshifts;

    void Start()
    {
        this.transform.Translate(shake_x / 2, shake_y / 2, 0);
    }

    void Update()
    {
        if (Time.fixedTime - timestamp > updateTime)
        {
            if (this.shakeFlag)
            {
                this.shakeObject();
            }

          timestamp = Time.fixedTime;
        }
    }

    public void shakeObject()
    {
        if (this.bladeshifts < 1)
        {
            this.transform.Translate(-shake_x, -shake_y, 0);
            this.bladeshifts++;
        }
        else
        {
            this.transform.Translate(shake_x, shake_y, 0);
            this.bladeshifts++;
        }

        if (this.bladeshifts > 1)
        {
            this.bladeshifts = 0;
        }
    }
}
