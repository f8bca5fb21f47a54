// Stand-in of Stan's Assets' in-app purchase managers (a billing service): the store opens, and a
// purchase answers unpaid (BillingResult.isSuccess false); only a test's own call (paidPurchaseForTest)
// makes one pay. Nothing is ever charged.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppPurchaseManager
{
	public bool IsInited { get; private set; }

	public void Init()
	{
		IsInited = true;
		Debug.Log("billing stand-in: in-app purchases initialised");
	}

	/// <summary>
	/// Always uses the Android manager with an empty payload; the plug-in picks the running
	/// platform's store.
	/// </summary>
	public void Purchase(string productId)
	{
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(productId, "");
	}
}

public class GooglePurchaseTemplate
{
	public string SKU = "";
	public string signature = "";
	public string originalJson = "";
}

public class BillingResult
{
	public bool isSuccess;
	public int response;
	public string message = "";
	public GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
}

public class AndroidInAppPurchaseManager
{
	public static event Action<BillingResult> ActionProductPurchased = delegate { };
	public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };

	/// <summary>Set only by a test's own call: the next purchase answers paid with this purchase.</summary>
	public GooglePurchaseTemplate paidPurchaseForTest;

	public void loadStore(string base64Key)
	{
		// The key is ignored and setup reports success at once, without contacting Google Play.
		ActionBillingSetupFinished(new BillingResult { isSuccess = true, message = "billing stand-in" });
	}

	/// <summary>Answers unpaid: response 1, the user did not pay.</summary>
	public void purchase(string sku, string payload)
	{
		if (paidPurchaseForTest != null) {
			GooglePurchaseTemplate paid = paidPurchaseForTest;
			paidPurchaseForTest = null;
			paid.SKU = sku;
			ActionProductPurchased(new BillingResult { isSuccess = true, response = 0, purchase = paid });
			return;
		}
		Debug.Log("billing stand-in: purchase of " + sku + " answered unpaid");
		ActionProductPurchased(new BillingResult { isSuccess = false, response = 1, message = "unpaid", purchase = new GooglePurchaseTemplate { SKU = sku } });
	}

	/// <summary>
	/// Empty: nothing is consumed and no result is reported, unlike the plug-in.
	/// </summary>
	public void consume(string sku) { }
}

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class IOSStoreKitError
{
	public int code;
	public string description = "";
}

public class IOSStoreKitResponse
{
	public string productIdentifier = "";
	public InAppPurchaseState state;
	public string receipt;
	public IOSStoreKitError error = new IOSStoreKitError();
}

public class IOSStoreKitVerificationResponse
{
	public string originalJSON = "";
}

public class ISN_Result
{
	public bool IsSucceeded;
	public IOSStoreKitError error = new IOSStoreKitError();
}

public class IOSInAppPurchaseManager : EventDispatcher
{
	public static IOSInAppPurchaseManager instance { get { return SA_Singleton<IOSInAppPurchaseManager>.instance; } }
	public event Action<IOSStoreKitResponse> OnTransactionComplete = delegate { };
	public event Action<ISN_Result> OnStoreKitInitComplete = delegate { };
	public List<string> products = new List<string>();

	public void addProductId(string productId) { products.Add(productId); }

	public void loadStore()
	{
		// The product list is ignored and initialisation succeeds at once without contacting the
		// App Store.
		OnStoreKitInitComplete(new ISN_Result { IsSucceeded = true });
		dispatch("store_kit_initialized");
	}

	/// <summary>Answers unpaid: the transaction fails.</summary>
	public void buyProduct(string productId)
	{
		OnTransactionComplete(new IOSStoreKitResponse { productIdentifier = productId, state = InAppPurchaseState.Failed,
			error = new IOSStoreKitError { code = 2, description = "unpaid (billing stand-in)" } });
	}
}

public static class IOSNativePopUpManager
{
	public static void dismissCurrentAlert() { }
	public static void showMessage(string title, string message) { Console.WriteLine("[iOS dialog] " + title + ": " + message); }
}
