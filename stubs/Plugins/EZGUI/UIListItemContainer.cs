// Stand-in for EZ GUI's UIListItemContainer, a scroll-list item holding other controls (plug-in not available here).
using System.Collections.Generic;
using UnityEngine;

public class UIListItemContainer : AutoSpriteControlBase, IUIListObject
{
	List<GameObject> childObjects = new List<GameObject>();

	public void AddChild(GameObject go)
	{
		if (go != null && !childObjects.Contains(go))
			childObjects.Add(go);
	}

	public void MakeChild(GameObject go)
	{
		if (go == null)
			return;
		go.transform.parent = transform;
		AddChild(go);
	}

	public void RemoveChild(GameObject go)
	{
		childObjects.Remove(go);
	}
}
