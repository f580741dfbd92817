using UnityEngine;
using System.Collections;

// The hood of the salon chair. When dragged while the boss sits in the chair, it shakes over his
// head for a while and leaves him with an afro (SalonChairWeaponScript).
public class salonChairTopScript : MonoBehaviour
{
    public float animationTime = 2f;
    public Vector3 shakeMagnitude = new Vector3(0f, 0f, 5f);
    
    private bool isAnimating;
    private float originalZ;
    
    void Awake ()
    {
        originalZ = transform.position.z;
    }
    
    public bool isTopAnimating()
    {
        return isAnimating;
    }
    
    // In front of the boss while he sits in the chair, back to its place when he leaves.
    public void setTopPartZ(bool iInFront)
    {
        Vector3 pos = transform.position;
        pos.z = iInFront ? GHConst.WEAPON_FRONT_Z : originalZ;
        transform.position = pos;
    }
    
    public void startAnimation(BodyPartHead iHead)
    {
        if(!isAnimating)
        {
            StartCoroutine(AnimateIEnum(iHead));
        }
    }
    
    IEnumerator AnimateIEnum(BodyPartHead iHead)
    {
        isAnimating = true;
        GHUtility.Shake(gameObject, shakeMagnitude, 10f, animationTime, 0f);
        yield return new WaitForSeconds(animationTime);
        if(iHead != null)
        {
            iHead.SetHairStyle(HairStyle.Afro);
        }
        isAnimating = false;
    }
}
