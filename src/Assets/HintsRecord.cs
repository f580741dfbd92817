/*
 * Plain data pairing a hint index with an array of hint descriptions.
 */
using UnityEngine;

public class HintsRecord 
{
	public	int hintIndex;
	
	public	string[] hintDescription;
}
