// Stand-in for the Google IAB billing plugin: there is no store here, so every purchase is answered
// unpaid. The success event is raised only by RaisePurchaseSucceeded, which a test calls itself.
using System;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB: init");
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB: " + sku + " was not paid for");
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB: consumeProduct " + sku);
	}
}

public static class GoogleIABManager
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;

	public static void RaisePurchaseSucceeded(GooglePurchase purchase)
	{
		purchaseSucceededEvent?.Invoke(purchase);
	}
}
