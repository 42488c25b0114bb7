// Stand-in for the Android Native plugin's Google Play billing (AndroidInAppPurchaseManager, BillingResult, GooglePurchaseTemplate, GoogleProductTemplate): the store connects and lists the products, nothing is owned, a purchase answers unpaid.
using System;
using System.Collections.Generic;

public class AndroidInAppPurchaseManager {

	public static event Action<BillingResult> ActionBillingSetupFinished = delegate {};
	public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate {};
	public static event Action<BillingResult> ActionProductPurchased = delegate {};
	public static event Action<BillingResult> ActionProductConsumed = delegate {};

	const int OK = 0, NOT_PAID = 1, ITEM_NOT_OWNED = 8;

	public static readonly AndroidInAppPurchaseManager Client = new AndroidInAppPurchaseManager();

	public readonly AndroidInventory Inventory = new AndroidInventory();

	public void AddProduct (string SKU) {
		if (Inventory.Products.Exists(p => p.SKU == SKU)) return;
		Inventory.Products.Add(new GoogleProductTemplate { SKU = SKU, Title = SKU });
	}

	public void Connect () {
		// Reports success at once, inside the call, without reaching Google Play.
		ActionBillingSetupFinished(new BillingResult(OK, "Setup successful.", null));
	}

	public void RetrieveProducDetails () {
		ActionRetrieveProducsFinished(new BillingResult(OK, "Inventory refresh successful.", null));
	}

	/// <summary>
	/// Every purchase answers unpaid (IsSuccess false) and adds nothing to OwnedSkus, so no buy
	/// through this stub ever completes.
	/// </summary>
	public void Purchase (string SKU) {
		ActionProductPurchased(new BillingResult(NOT_PAID, "Purchase not paid.", new GooglePurchaseTemplate { SKU = SKU }));
	}

	public void Consume (string SKU) {
		if (Inventory.OwnedSkus.Remove(SKU)) {
			ActionProductConsumed(new BillingResult(OK, "Successful consume.", new GooglePurchaseTemplate { SKU = SKU }));
		} else {
			ActionProductConsumed(new BillingResult(ITEM_NOT_OWNED, "Item not owned.", new GooglePurchaseTemplate { SKU = SKU }));
		}
	}
}

public class AndroidInventory {

	public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
	// Owned SKUs: only tests fill this.
	public readonly List<string> OwnedSkus = new List<string>();

	public bool IsProductPurchased (string SKU) {
		return OwnedSkus.Contains(SKU);
	}
}

public class BillingResult {

	public readonly int Response;
	public readonly string Message;
	public readonly GooglePurchaseTemplate Purchase;

	public BillingResult (int response, string message, GooglePurchaseTemplate purchase) {
		Response = response;
		Message = message;
		Purchase = purchase;
	}

	public bool IsSuccess {
		get { return Response == 0; }
	}
}

public class GooglePurchaseTemplate {
	public string SKU;
}

public class GoogleProductTemplate {
	public string SKU;
	public string Title;
}
