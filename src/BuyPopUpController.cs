using UnityEngine;

/// <summary>
/// Buys the unlock-all product; only a paid purchase is applied and logged.
/// </summary>
public class BuyPopUpController : MonoBehaviour
{
	// The product's price in cents, as the business event takes it.
	public int priceInCents = 99;

	public void purchasePackage()
	{
		if (Store.Purchase(StoreManager.UNLOCK_ALL))
		{
			SingeltonBase<StoreManager>.Instance.ProvideContent(StoreManager.UNLOCK_ALL);
			SingeltonBase<GAManager>.Instance.LogBusinessEvent("Purchase:" + StoreManager.UNLOCK_ALL, "USD", priceInCents);
		}
	}
}
