/*
 * Maps between the StoreItem and IAPItem enums by matching member names, falling back to Coin1
 * when the other enum has no member of that name; the purchase and cost methods convert their item
 * first.
 */
using UnityEngine;

public class IAP_Android : MonoBehaviour {
	
	private bool HUD_IAPSetted = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public StoreItem ConvertIAPItemToStoreItem(IAPItem iIapItem)
	{
		// An item whose name exists in both enums maps to its namesake; a null result from GetEnum
		// selects Coin1 instead.
		System.Object storeItem = GHUtility.GetEnum(typeof(StoreItem), iIapItem.ToString());
		if (storeItem != null)
			return (StoreItem) storeItem;
		else
			return StoreItem.Coin1;
	}
	
	public IAPItem ConvertStoreItemToIAPItem(StoreItem iStoreItem)
	{
		System.Object iapItem = GHUtility.GetEnum(typeof(IAPItem), iStoreItem.ToString());
		if (iapItem != null)
			return (IAPItem) iapItem;
		else
			return IAPItem.Coin1;
	}
	
	public string PurchaseIAP(StoreItem iStoreItem)
	{
		IAPItem iapItem = ConvertStoreItemToIAPItem(iStoreItem);
		return null;
	}
	
	public string GetIAPCost(StoreItem iStoreItem)
	{
		IAPItem iapItem = ConvertStoreItemToIAPItem(iStoreItem);
		return "Need Internet";
	}
}
