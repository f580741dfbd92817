/*
 * Plain holder pairing a list of weapon buttons with one store record.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuitMessage {
	public List<UIButton> weapons;
	public StoreItemRecord boss;
}
