/*
 * Loads hint records from the text asset at Resources path Documents/hints, one record per
 * non-blank line, keeping the integer before the first comma as each record's index in a fixed
 * 999-slot array filled in file order.
 */
using UnityEngine;
using System.IO;
using System;

public class Hints : MonoBehaviour {
	private HintsRecord[] hints;
	
	private  int hintCount = 0;
	public int currentHintSet { get; set; }

	private void CreateAllHintsInfo()
	{
		hints = new HintsRecord[999];
		string path="Documents/hints";
		StringReader reader = null;
		
		TextAsset binAsset = (TextAsset) Resources.Load(path, typeof(TextAsset));
		if (binAsset != null)
			reader = new StringReader(binAsset.text);
    	
		if (reader == null)
		{
			Debug.Log("hints.txt not found or not readable");
		}
		else
		{
			// read file contents
			string line;
		    while ((line = reader.ReadLine()) != null)
			{
				if (line.Trim() == string.Empty)
				{
					//empty line, skip
				}
				else
				{
					string[] tokens = line.Split(new char[]{','});
					print("hi");

					HintsRecord record = new HintsRecord();
					// Convert.ToInt32 throws on a first field that is not an integer, so one
					// malformed line stops the load.
					record.hintIndex = Convert.ToInt32(tokens[0]);
					
					hints[hintCount] = record;					
					hintCount++;
				}
			}
		}
	}
	
	public string getHintDescription()
	{
		return hints[0].hintDescription[0];
	}

}
