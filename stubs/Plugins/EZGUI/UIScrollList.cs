// Stand-in for EZ GUI's UIScrollList, a list of items (plug-in not available here; no scrolling or layout).
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	List<IUIListObject> items = new List<IUIListObject>();

	public int Count
	{
		get { return items.Count; }
	}

	public IUIListObject GetItem(int index)
	{
		if (index < 0 || index >= items.Count)
			return null;
		return items[index];
	}

	public void AddItem(IUIListObject item)
	{
		InsertItem(item, items.Count);
	}

	// A blank placeholder object (missing prefab) is given a blank list item, as the placeholder rule does for components.
	public void AddItem(GameObject itemGO)
	{
		if (itemGO == null)
			return;
		IUIListObject item = (IUIListObject)itemGO.GetComponent(typeof(IUIListObject));
		if (item == null && itemGO.isPlaceholder)
			item = itemGO.AddComponent<UIListItemContainer>();
		if (item == null)
		{
			Debug.LogWarning("UIScrollList " + name + ": " + itemGO.name + " is not a list item");
			return;
		}
		AddItem(item);
	}

	public void InsertItem(IUIListObject item, int position)
	{
		InsertItem(item, position, false);
	}

	public void InsertItem(IUIListObject item, int position, bool doEasing)
	{
		if (item == null)
			return;
		if (position < 0)
			position = 0;
		if (position > items.Count)
			position = items.Count;
		items.Insert(position, item);
		item.transform.parent = transform;
	}

	public void RemoveItem(IUIListObject item, bool destroy)
	{
		RemoveItem(items.IndexOf(item), destroy, false);
	}

	public void RemoveItem(IUIListObject item, bool destroy, bool doEasing)
	{
		RemoveItem(items.IndexOf(item), destroy, doEasing);
	}

	public void RemoveItem(int index, bool destroy, bool doEasing)
	{
		if (index < 0 || index >= items.Count)
			return;
		IUIListObject item = items[index];
		items.RemoveAt(index);
		if (destroy)
			Destroy(item.gameObject);
		else
			item.transform.parent = null;
	}

	public void UpdateCamera()
	{
	}
}
