using UnityEngine;

// One row of Documents/objectives.
public class ObjRecord 
{
	/// <summary>
	/// Plain fields with no checks: a new record holds 0, 0, null and false.
	/// </summary>
	public	int setIndex;
	public	int objIndex;
	public	string description;
	public	bool isCompleted;
}
