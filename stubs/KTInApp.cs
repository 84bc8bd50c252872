// Stand-in for the native store plugin, which can't be had here: it keeps the products it is given,
// and every purchase answers unpaid, so nothing is ever bought.
using UnityEngine;

public class KTInApp
{
	static readonly KTInApp sharedController = new KTInApp();

	public string[] productIds = new string[0];

	public static KTInApp SharedController()
	{
		return sharedController;
	}

	public void InitializeInApps(string[] inappIds, string[] names, bool isAmazon, bool isDebug)
	{
		productIds = inappIds;
	}

	public void Purchase(string productId)
	{
		if(System.Array.IndexOf(productIds, productId) < 0)
		{
			Debug.Log("store: no product " + productId);
			return;
		}
		Debug.Log("store: " + productId + " not paid");
	}
}
