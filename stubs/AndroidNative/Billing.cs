// Stand-in for the Android native plugin's in-app billing: the store is never reachable, so every request fails.
using System;

public class GooglePurchaseTemplate { public string SKU; }

public class BillingResult {
	public bool isSuccess;
	public GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();

	public BillingResult(bool isSuccess, string sku) {
		this.isSuccess = isSuccess;
		purchase.SKU = sku;
	}
}

public class AndroidInAppPurchaseManager {
	public static Action<BillingResult> ActionProductPurchased;
	public static Action<BillingResult> ActionBillingSetupFinished;
	public static Action<BillingResult> ActionRetrieveProducsFinished;
	private static AndroidInAppPurchaseManager single;

	public static AndroidInAppPurchaseManager instance {
		get { return single ?? (single = new AndroidInAppPurchaseManager()); }
	}

	public void loadStore() {
		Fail(ActionBillingSetupFinished, null);
	}

	public void retrieveProducDetails() {
		Fail(ActionRetrieveProducsFinished, null);
	}

	public void purchase(string sku) {
		Fail(ActionProductPurchased, sku);
	}

	private static void Fail(Action<BillingResult> handler, string sku) {
		if(handler != null) {
			handler(new BillingResult(false, sku));
		}
	}
}
