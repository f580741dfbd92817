/*
 * Tracks the puppet pieces of a Russian-doll set and pairs them up: ActivateDolls wakes the last
 * two registered pieces and sets their jump targets. Each regroup report counts recovered pieces,
 * and every second piece replaces the current doll with the next smaller prefab, until the
 * smallest, when the controller destroys itself.
 */
using UnityEngine;
using System.Collections;

public class DollMasterControllerScript : MonoBehaviour 
{
	GameObject lastDoll;
	public GameObject[] dollWeapons;
	public ArrayList dollPieces = new ArrayList();
	public int dollpieces;
	public GameObject DollActivatePS;
	int recoveredPieces;

	
	public void AddDollPiece(GameObject iDollPiece)
	{
		dollPieces.Add(iDollPiece);
		dollpieces += 1;
	}
	
	public void ActivateDolls()
	{
		// Reads from the end using the dollpieces counter, which drops by two each call while the
		// list keeps its entries, so each call wakes the next pair back.
		GameObject firstDoll = dollPieces[dollpieces-1] as GameObject;
		DollPuppetControllerScript DPCS = firstDoll.GetComponent<DollPuppetControllerScript>();
		DPCS.isAliveFlag = true;
		GameObject secondDoll;
		DollPuppetControllerScript DPCS2;
		
		
		if (dollpieces != 1)
		{
			secondDoll = dollPieces[dollpieces-2] as GameObject;
			DPCS2 = secondDoll.GetComponent<DollPuppetControllerScript>();
			DPCS2.isAliveFlag = true;
		}
		else
		{
			secondDoll = gameObject;	
			DPCS2 = secondDoll.GetComponent<DollPuppetControllerScript>();
			DPCS2.isAliveFlag = true;
		}
		
		
	 	// Without a current doll the pair jump at each other; otherwise both jump to it.
	 	if (lastDoll == null)
		{
			DPCS.jumpTarget = secondDoll;
			DPCS2.jumpTarget = firstDoll;
		}
		else
		{
			DPCS.jumpTarget = lastDoll;
			DPCS2.jumpTarget = lastDoll;
		}
		
		dollpieces-=2;
	}
	
	public void AddLastPiece(GameObject DollPiece)
	{
		lastDoll = DollPiece.gameObject;
	}
	
 	public void updateRegroup (GameObject iDollPiece)
	{
		recoveredPieces+=1;
		print("recovered: " + recoveredPieces);
		if (recoveredPieces == 2)
		{
			int currentlevel = 4;
			GameObject destoryLastDoll = lastDoll.gameObject;
			lastDoll = null;
			Destroy(destoryLastDoll.gameObject);
			
			// The second recovery spawns dollWeapons[3]; at 4, 6 and 8 recoveries the level
			// becomes 3, 2 and 1, choosing indices 2, 1 and 0.
			GameObject currentDoll = dollWeapons[currentlevel-1];
			lastDoll = Instantiate(currentDoll, iDollPiece.transform.position, Quaternion.identity) as GameObject;
			ActivateDolls();
		}
		else if (recoveredPieces == 4 || recoveredPieces == 6 ||recoveredPieces == 8)
		{
			int currentlevel = 5 - recoveredPieces/2;
			GameObject destoryLastDoll = lastDoll.gameObject;
			lastDoll = null;
			Destroy(destoryLastDoll.gameObject);
	
				GameObject currentDoll = dollWeapons[currentlevel-1];
				lastDoll = Instantiate(currentDoll, iDollPiece.transform.position, Quaternion.identity) as GameObject; 
				if (currentlevel != 1)
				{
					
					lastDoll.GetComponent<DollPrefabCreateScript>().DollMaster = this.gameObject;
					ActivateDolls();
				}
				else
				{
					Destroy(gameObject);	
				}
		}
	}
}
