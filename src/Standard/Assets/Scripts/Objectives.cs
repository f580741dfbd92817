/*
 * Loads objective records from a comma-separated text resource into a dictionary keyed by set
 * number, answers queries about a set's descriptions and completion, and marks objectives complete
 * in memory. The query methods return null, false or an empty string when the set is missing,
 * while UnlockObjective indexes directly and needs the set to exist.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class Objectives : MonoBehaviour {
	
	/// <summary>
	/// The loader gives each set an array of length three, so objective indexes run from 0 to 2,
	/// and a slot with no matching line stays null.
	/// </summary>
	private Dictionary<int, ObjRecord[]> objectives = new Dictionary<int, ObjRecord[]>();
	public int currentObjSet { get; set; }

	/*
		Use to create all the objectives again when everything has changed
	*/
	private void CreateAllObjectivesInfo()
	{
		string path="Documents/objectives";
		StringReader reader = null;
		
		TextAsset binAsset = (TextAsset) Resources.Load(path, typeof(TextAsset));
		if (binAsset != null)
			reader = new StringReader(binAsset.text);
    	
		if (reader == null)
		{
			Debug.Log("objectives.txt not found or not readable");
		}
		else
		{
			// read file contents
			string line;
		    // Each non-blank line reads "set,index,description,completed". For example, "2,1,Find
		    // the key,false" stores an incomplete record in slot 1 of set 2's array.
		    while ((line = reader.ReadLine()) != null)
			{
				if (line.Trim() == string.Empty)
				{
					//empty line, skip
				}
				else
				{
					// A description containing a comma would shift the completed flag into the
					// wrong token.
					string[] tokens = line.Split(new char[]{','});
		
		
					int objSet = Convert.ToInt32(tokens[0]);
					ObjRecord objRecord;
					objRecord = new ObjRecord();
					objRecord.setIndex = Convert.ToInt32(tokens[0]);
					objRecord.objIndex = Convert.ToInt32(tokens[1]);
					objRecord.description = tokens[2];
					objRecord.isCompleted = Convert.ToBoolean(tokens[3]);

					
					if (!objectives.ContainsKey(objSet))
					{
						// The first line seen for a set creates its array. Later lines for that
						// set fill other slots, or overwrite the same slot if the index repeats.
						ObjRecord[] objRecordArray = new ObjRecord[3];
						objRecordArray[objRecord.objIndex] = objRecord;
						objectives.Add(objSet, objRecordArray);
					}
					else
					{
						ObjRecord[] objRecordArray;
						objRecordArray = objectives[objSet];
						objRecordArray[objRecord.objIndex] = objRecord;
					}
						
				}
			}
					
		}	
	}
	


	
	/*
		Get object set details
	*/
	public ObjRecord[] getObjRecords(int objSet)
	{
		ObjRecord[] objRecords;
		objectives.TryGetValue(objSet, out objRecords);
		if (objRecords == null || objRecords.Length == 0)
		{
			print("Does NOT contain objective set");
			return null;
		}
		
		return objectives[objSet];
	}
	
	/*
		Check if an objective set has completed
	*/ 
	public bool isObjSetCompleted(int objSet)
	{
		ObjRecord[] objRecords;
		objectives.TryGetValue(objSet, out objRecords);
		if (objRecords == null || objRecords.Length == 0)
		{
			print("Does NOT contain objective set");
			return false;
		}
		
		
		//Check to see if it is already completed
		foreach (ObjRecord objRecord in objRecords) {
			// One incomplete objective is enough to make the whole set incomplete.
			if (!objRecord.isCompleted)
			{
				return false;
			}
		}
		

		return true;
	}
	
	/*
		Check if an objective set's objective has completed
	*/
	public bool isObjCompleted(int objSet, int objIndex)
	{
		ObjRecord[] objRecords;
		objectives.TryGetValue(objSet, out objRecords);
		if (objRecords == null || objRecords.Length == 0 || objIndex >=objRecords.Length)
		{
			print("Does NOT contain objective set");
			return false;
		}
		
		return objRecords[objIndex].isCompleted;
	}
	
	
	/*
		Return description of the objective
	*/
	public string objDescription(int objSet, int objIndex)
	{
		ObjRecord[] objRecords;
		objectives.TryGetValue(objSet, out objRecords);
		if (objRecords == null || objRecords.Length == 0 || objIndex >= objRecords.Length)
		{
			print("Does NOT contain objective set");
			return string.Empty;
		}
		
		return objRecords[objIndex].description;
		
	}
	
	/*
		Stores that an objective has been completed 
	*/
	public void UnlockObjective(int objIndex)
	{
		// The set used is currentObjSet, so it must be assigned before this overload is called.
		UnlockObjective(currentObjSet, objIndex);
	}
	
	public void UnlockObjective(int objSet, int objIndex)
	{
		// Unlike the queries, a missing set here throws KeyNotFoundException instead of returning
		// quietly.
		ObjRecord[] objRecords = objectives[objSet];
		objRecords[objIndex].isCompleted = true;
	}
	
}
