/*
 * Fruit weapon variant that, when remains land on the boss's head, sometimes swaps them for a
 * special prefab using a per-level chance. Every other case falls through to the fruit behaviour.
 */
using UnityEngine;

public class DessertWeaponScript : FruitWeaponScript
{

	public GameObject remainsOnHeadSpecialPrefab;
	/// <summary>
	/// Indexed by currentLevel, so it needs an entry per level; the default is a 1% chance at each
	/// of three levels.
	/// </summary>
	public float[] chanceSPecialByLevel = new float[]{ 0.01f, 0.01f, 0.01f };
	public bool specialHasRandomPosition = false;

    //----------------------------------------------
    // RETURN A DESSERT FRUIT FOR SCORING
    //----------------------------------------------
    protected override void ShowFruitRemains(GameObject[] iFruitRemains, 
                                             Vector3  iPos, 
                                             GameObject iObjectToAttach,
                                             float randomScale,
                                             float randomPos)
    {
        if (iObjectToAttach.name == "head")
        {
            if (remainsOnHeadSpecialPrefab != null && Random.value < chanceSPecialByLevel[currentLevel])
            {
                // The special remain sits at the head's own position rather than at the hit point,
                // at scale 1.
                Vector3 pos = new Vector3(iObjectToAttach.transform.position.x, iObjectToAttach.transform.position.y, -1.002f);

                GameController.instance.CreateFruitRemains(remainsOnHeadSpecialPrefab, iObjectToAttach.transform, pos, 1);
            }
            else
                base.ShowFruitRemains(iFruitRemains, iPos, iObjectToAttach, randomScale, randomPos);
        }
        else
            base.ShowFruitRemains(iFruitRemains, iPos, iObjectToAttach, randomScale, randomPos);
    }

}
