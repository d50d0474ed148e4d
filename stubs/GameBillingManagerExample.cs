// Stand-in for the in-app billing plug-in (GameBillingManagerExample): a store, not rebuilt here.
// The store it stands for answers unpaid: no purchase completes and nothing is credited.
using UnityEngine;

public static class GameBillingManagerExample
{
	static bool storeAnswersPaid;

	public static void init() { }

	public static void purchase(string sku)
	{
		if (!storeAnswersPaid)
		{
			Debug.Log("purchase of " + sku + " was not completed");
			return;
		}
		if (sku.EndsWith(".pack1"))
			ShopLoader.purchasedPack1();
		else if (sku.EndsWith(".pack2"))
			ShopLoader.purchasedPack2();
		else if (sku.EndsWith(".pack3"))
			ShopLoader.purchasedPack3();
	}
}
