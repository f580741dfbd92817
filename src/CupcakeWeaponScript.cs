/*
 * Cupcake variant of the dessert weapon that tints its cup and icing sprites with two distinct
 * random colours at start, then reuses those colours on every remain it leaves. Its
 * ShowFruitRemains replaces the dessert version without calling it, so the rare special head
 * remain is drawn here alongside a normal remain.
 */
using UnityEngine;

public class CupcakeWeaponScript : DessertWeaponScript 
{

	public Color[] cupcakeColours;
    int firstColour = -1;
	int secondColour = -1;
	
	//---------------------------------------------
	// INIT
	//---------------------------------------------
	protected override void Start()
	{
		// At least two colours are needed, or the loop below could never find a second index;
		// otherwise both indices stay -1 and the sprites keep their colours.
		if(cupcakeColours != null && cupcakeColours.Length > 1)
		{
			firstColour = Random.Range(0, cupcakeColours.Length);
			secondColour = firstColour;
			// Re-rolls until the icing colour differs from the cup colour.
			while(secondColour == firstColour)
			{
				secondColour = Random.Range(0, cupcakeColours.Length);
			}
			
			tk2dSprite[] sprs = GetComponentsInChildren<tk2dSprite>() as tk2dSprite[];
			foreach(tk2dSprite spr in sprs)
			{
				if(spr.gameObject.name == "cupcakeCupAndStars")
				{
					spr.color = cupcakeColours[firstColour];
				}else if(spr.gameObject.name == "cupcakeIcing")
				{
					spr.color = cupcakeColours[secondColour];
				}
			}
		}
		
		base.Start();
	}
	
	//----------------------------------------------
	// RETURN A DESSERT FRUIT FOR SCORING
	//----------------------------------------------
	protected override void ShowFruitRemains(GameObject[] iFruitRemains, 
                                             Vector3  iPos, 
                                             GameObject iObjectToAttach,
                                             float randomScale,
                                             float randomPos)
    {

        if (iObjectToAttach.name == "head" && remainsOnHeadSpecialPrefab != null && Random.value < chanceSPecialByLevel[currentLevel])
        {
            if (iFruitRemains == null || iFruitRemains.Length == 0)
                return;
           
            float yPosOffset = randomPos;

            // Jitters the position by up to randomPos in x and y; z is fixed at -1.002.
            Vector3 pos = new Vector3(Random.Range(iPos.x - yPosOffset, iPos.x + yPosOffset),
                                      Random.Range(iPos.y - yPosOffset, iPos.y + yPosOffset),
                                      -1.002f);
            // Scales a 0-1 roll to an index, e.g. 3 remains and a roll of 0.5 give index 1.
            int rand = (int)(iFruitRemains.Length * Random.value);
            GameController.instance.CreateFruitRemains(iFruitRemains[rand], iObjectToAttach.transform, pos, 1, cupcakeColours[secondColour]);

            // The special remain goes 0.3 lower in z than the normal one, to -1.302, and takes the
            // cup colour while the normal remain takes the icing colour.
            pos.z -= 0.3f;
            GameController.instance.CreateFruitRemains(remainsOnHeadSpecialPrefab, iObjectToAttach.transform, pos, 1, cupcakeColours[firstColour]);
        }
        else
        {
        if (iFruitRemains == null || iFruitRemains.Length == 0)
            return;
        
        float yPosOffset = randomPos;

        Vector3 pos = new Vector3(Random.Range(iPos.x - yPosOffset, iPos.x + yPosOffset),
                                  Random.Range(iPos.y - yPosOffset, iPos.y + yPosOffset),
                                  -1.002f);
        int rand = (int)(iFruitRemains.Length * Random.value);
        GameController.instance.CreateFruitRemains(iFruitRemains[rand], iObjectToAttach.transform, pos, randomScale, cupcakeColours[secondColour]);
        }
    }
}
