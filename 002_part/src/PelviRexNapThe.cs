/*
 * Drives a top-up popup: one lazily created panel whose tabs switch between a rate view, a
 * scratch-card form, store in-app purchases and a gift-code form. Start caches the prefab's
 * children by fixed index, hooks the socket's plugin messages and the platform billing callbacks,
 * and picks the visible tabs from User.charing. Card forms, gift codes and store receipts go to
 * the server through PelviRexSocket. Every reply comes back through onPluginMessageEvent, which
 * routes by plugin name to handlers that update User.money and show messages. Purchases asked for
 * before billing is ready are queued and replayed once the store connects.
 */
using UnityEngine;
using System;
using Electrotank.Electroserver5.Api;
using System.Collections.Generic;

public class PelviRexNapThe : MonoBehaviour {

	/// <summary>
	/// Backing field for the instance getter; once it is set, the getter returns it instead of
	/// instantiating the prefab again.
	/// </summary>
	private static PelviRexNapThe _instance;

	/// <summary>
	/// Root of the instantiated prefab, set only by the instance getter; Start and addTo read it,
	/// so the component has to be created through that getter.
	/// </summary>
	public static GameObject panelNapthe;

	/// <summary>
	/// Content views of the four tabs, taken from fixed child indices of panelNapthe in Start;
	/// reordering the prefab's children breaks these lookups.
	/// </summary>
	private static GameObject viewTyGia;
	private static GameObject viewNapThe;
	private static GameObject viewTinDung;
	private static GameObject viewGiftCode;

	/// <summary>
	/// Provider buttons are children 2 to 4 of the card view, and tab buttons are children 3, 7, 8
	/// and 13 of the panel; the tab methods swap their sprites and label colours to mark the
	/// selected one.
	/// </summary>
	private static GameObject goVietel;
	private static GameObject goVina;
	private static GameObject goMobi;
	private static GameObject goTygia;
	private static GameObject goTindung;
	private static GameObject goGiftCode;
	private static GameObject goNapthe;

	/// <summary>
	/// Guard for iOS receipts: each clickMua sets it false, and the first Purchased or Restored
	/// transaction sets it back to true, so at most one receipt is sent per click.
	/// </summary>
	private bool isOneReceive=true;
	/// <summary>
	/// Product ids requested while the purchase manager was not initialised; OnBillingConnected
	/// replays them on Android and then clears the list, and OnStoreKitInited replays them on iOS.
	/// </summary>
	private List<string> arrChuaMuaDc;
	/// <summary>
	/// Keys of Android purchases already sent, each the signature joined to the original JSON; a
	/// key found here stops a second send of the same purchase.
	/// </summary>
	private List<string> arrSend;

	/// <summary>
	/// Object that owns PelviRexSocket, found by name in Start; the purchase callbacks look it up
	/// again if it is still null.
	/// </summary>
	private GameObject goSocket;
	/// <summary>
	/// Success popup and its label, filled by onNapThanhCong and hidden by clickCloseNapThanhCong
	/// or when the VIP popup opens.
	/// </summary>
	public GameObject goNapThanhCong;
	public UILabel lbNapThanhCong;
	public UIInput tfGiftCode;
	/// <summary>
	/// VIP popup, hidden in Start and shown by OnCallPopVipArchive when a reply carries cmd 303.
	/// </summary>
	public GameObject PopupArchiveVip;

	/// <summary>
	/// Shows the loading view, then buys through the platform store if the purchase manager is
	/// initialised. Otherwise the id is queued once, with duplicates skipped, and initialisation
	/// starts, reloading the store on Android. OnBillingConnected or OnStoreKitInited buys the
	/// queued id later. With an initialised manager on any other platform, nothing is bought.
	/// </summary>
	void buyProduct(string idProduct)
	{
		PelviRexLoadView.instance.showLoading ();
		if (SA_Singleton<UM_InAppPurchaseManager>.instance.IsInited) {
			if (RuntimePlatform.Android == Application.platform) {
				SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase (idProduct, "store_payload");
			} else if (RuntimePlatform.IPhonePlayer == Application.platform) {
				IOSInAppPurchaseManager.instance.buyProduct (idProduct);
			}
		} else {
			if (!arrChuaMuaDc.Contains (idProduct)) {
				arrChuaMuaDc.Add (idProduct);
			}
			SA_Singleton<UM_InAppPurchaseManager>.instance.Init ();
			if (RuntimePlatform.Android == Application.platform) {
				SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore ("YOUR_GOOGLE_PLAY_LICENSE_KEY");
			}
		}
	}

	/// <summary>
	/// Runs when the panel is first activated, after the instance getter has set panelNapthe and
	/// deactivated it. The children are cached before any tab is toggled, and btValue is assigned
	/// before clickSelectProvider can read it.
	/// </summary>
	void Start()
	{
		Util.Log ("START NAP THE");
		PelviRexLoadView.instance.addTo (this.gameObject);
		PelviRexLoadView.instance.hiddenLoading ();
		PopupArchiveVip.SetActive (false);
		// Finding by name needs the socket object to exist already; OnDestroy removes this
		// subscription again.
		this.goSocket = GameObject.Find ("PelviRexSocket");
		this.goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
		viewNapThe = panelNapthe.transform.GetChild (4).gameObject;
		viewTyGia = panelNapthe.transform.GetChild (5).gameObject;
		viewTinDung = panelNapthe.transform.GetChild (9).gameObject;
		viewGiftCode = panelNapthe.transform.GetChild (14).gameObject;

		goTygia = panelNapthe.transform.GetChild (3).gameObject;
		goTindung = panelNapthe.transform.GetChild (8).gameObject;
		goNapthe = panelNapthe.transform.GetChild (7).gameObject;
		goGiftCode = panelNapthe.transform.GetChild (13).gameObject;

		goNapThanhCong.SetActive (false);

		// clickSelectProvider switches on these values: 0, 1 and 2 select the provider codes VTT,
		// VNP and VMS.
		viewNapThe.transform.GetChild (2).GetComponent<ButtonControllerVC> ().btValue = 0;
		viewNapThe.transform.GetChild (3).GetComponent<ButtonControllerVC> ().btValue = 1;
		viewNapThe.transform.GetChild (4).GetComponent<ButtonControllerVC> ().btValue = 2;

		goVietel = viewNapThe.transform.GetChild (2).gameObject;
		goVina = viewNapThe.transform.GetChild (3).gameObject;
		goMobi = viewNapThe.transform.GetChild (4).gameObject;

		EventDelegate.Add (viewNapThe.transform.GetChild (2).GetComponent<UIButton> ().onClick, clickSelectProvider);
		EventDelegate.Add (viewNapThe.transform.GetChild (3).GetComponent<UIButton> ().onClick, clickSelectProvider);
		EventDelegate.Add (viewNapThe.transform.GetChild (4).GetComponent<UIButton> ().onClick, clickSelectProvider);

		// The lists are created here rather than at declaration, so buyProduct and the billing
		// callbacks depend on Start having run.
		arrChuaMuaDc = new List<string> ();
		arrSend = new List<string> ();
		// iOS registers the six product ids before loadStore, and its store_kit_initialized
		// listener replays queued purchases. Android subscribes the purchase and setup callbacks
		// before loadStore, and the setup result arrives through OnBillingConnected.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			IOSInAppPurchaseManager.instance.addProductId ("com.gamebaivip.gamebai.vang1");
			IOSInAppPurchaseManager.instance.addProductId ("com.gamebaivip.gamebai.vang2");
			IOSInAppPurchaseManager.instance.addProductId ("com.gamebaivip.gamebai.vang3");
			IOSInAppPurchaseManager.instance.addProductId ("com.gamebaivip.gamebai.vang4");
			IOSInAppPurchaseManager.instance.addProductId ("com.gamebaivip.gamebai.vang5");
			IOSInAppPurchaseManager.instance.addProductId ("com.gamebaivip.gamebai.vang6");
			IOSInAppPurchaseManager.instance.addEventListener ("store_kit_initialized", OnStoreKitInited);
			IOSInAppPurchaseManager.instance.addEventListener ("verification_response", onVerificationResponse);
			IOSInAppPurchaseManager.instance.OnTransactionComplete += OnTransactionComplete;
			IOSInAppPurchaseManager.instance.loadStore ();
			SA_Singleton<UM_InAppPurchaseManager>.instance.Init ();
		} else if (Application.platform == RuntimePlatform.Android) {
			SA_Singleton<UM_InAppPurchaseManager>.instance.Init ();
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore ("YOUR_GOOGLE_PLAY_LICENSE_KEY");
		}
		Util.Log ("charing on nap the " + User.charing);
		// User.charing picks the tabs. "0" shows only the credit tab with its view open. "2" shows
		// the rate, card and gift-code tabs but hides the credit tab. Any other value shows all
		// four tabs. Both non-"0" cases open the card view.
		if (User.charing.Equals ("0")) {
			viewTyGia.SetActive (false);
			viewNapThe.SetActive (false);
			viewTinDung.SetActive (true);

			goTygia.SetActive (false);
			goNapthe.SetActive (false);
			goGiftCode.SetActive (false);
			goTindung.SetActive (true);

			// pp_bt5 marks the selected tab and pp_bt4 the others; in the same way, the label
			// colour (56, 31, 68) marks the selected tab against white.
			goNapthe.GetComponent<UIButton> ().normalSprite = "pp_bt4";
			goTindung.GetComponent<UIButton> ().normalSprite = "pp_bt5";
			goTygia.GetComponent<UIButton> ().normalSprite = "pp_bt4";
			goGiftCode.GetComponent<UIButton> ().normalSprite = "pp_bt4";

			goNapthe.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
			goTindung.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (56, 31, 68, 255);
			goTygia.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
			goGiftCode.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		} else if (User.charing.Equals ("2")) {
			viewTyGia.SetActive (false);
			viewNapThe.SetActive (true);
			viewTinDung.SetActive (false);
			viewGiftCode.SetActive (false);

			goTygia.SetActive (true);
			goNapthe.SetActive (true);
			goGiftCode.SetActive (true);
			goTindung.SetActive (false);

			goNapthe.GetComponent<UIButton> ().normalSprite = "pp_bt5";
			goTindung.GetComponent<UIButton> ().normalSprite = "pp_bt4";
			goTygia.GetComponent<UIButton> ().normalSprite = "pp_bt4";
			goGiftCode.GetComponent<UIButton> ().normalSprite = "pp_bt4";

			goNapthe.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (56, 31, 68, 255);
			goTindung.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
			goTygia.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
			goGiftCode.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		} else {
			viewTyGia.SetActive (false);
			viewNapThe.SetActive (true);
			viewTinDung.SetActive (false);
			viewGiftCode.SetActive (false);

			goTygia.SetActive (true);
			goNapthe.SetActive (true);
			goGiftCode.SetActive (true);
			goTindung.SetActive (true);

			goNapthe.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (56, 31, 68, 255);
			goTindung.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
			goTygia.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
			goGiftCode.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		}
	}

	// The socket and the billing events outlive the screen this popup is on, so its handlers go
	// with it.
	void OnDestroy()
	{
		if (goSocket != null) {
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
		}
		AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
	}

	/// <summary>
	/// StoreKit is ready: every queued id is bought through the unified manager, then this listener
	/// removes itself so later store events do not replay the queue.
	/// </summary>
	void OnStoreKitInited()
	{
		if (arrChuaMuaDc.Count > 0) {
			foreach (string productId in arrChuaMuaDc) {
				SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase (productId);
			}
		}
		IOSInAppPurchaseManager.instance.removeEventListener ("store_kit_initialized", OnStoreKitInited);
	}

	/// <summary>
	/// Only logs the given id.
	/// </summary>
	void UnlockProducts(string productIdentifier) {
		Debug.Log ("producit id" + productIdentifier);
	}

	/// <summary>
	/// Hides the loading view for every state. For Purchased and Restored it sends the receipt as a
	/// muaApple message, but only if a clickMua call reset isOneReceive and the receipt is present;
	/// the loading view shows again while the server answers. Deferred does nothing. Failed logs
	/// the error and shows it in a native alert after closing any open one.
	/// </summary>
	void OnTransactionComplete (IOSStoreKitResponse response) {
		Debug.Log("OnTransactionComplete: " + response.productIdentifier);
		Debug.Log("OnTransactionComplete: state: " + response.state);
		PelviRexLoadView.instance.hiddenLoading ();
		switch(response.state) {
		case InAppPurchaseState.Purchased:
			if (!isOneReceive) {
				isOneReceive = true;
				if (response.receipt != null) {
					PelviRexLoadView.instance.showLoading ();
					// If Start did not find the socket, it is found here and its engine's plugin
					// events are wired to onPluginMessageEvent before sending.
					if (goSocket == null) {
						goSocket = GameObject.Find ("PelviRexSocket");
						goSocket.GetComponent<PelviRexSocket> ().eser.Engine.PluginMessageEvent += new Electrotank.Electroserver5.Core.EsEngine.EsDelegate<Electrotank.Electroserver5.Api.PluginMessageEvent> (onPluginMessageEvent);
						goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.muaApple (response.receipt));
					} else {
						goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.muaApple (response.receipt));
					}
				}
			}
			break;
		case InAppPurchaseState.Restored:
			if (!isOneReceive) {
				isOneReceive = true;
				if (response.receipt != null) {
					PelviRexLoadView.instance.showLoading ();
					if (goSocket == null) {
						goSocket = GameObject.Find ("PelviRexSocket");
						goSocket.GetComponent<PelviRexSocket> ().eser.Engine.PluginMessageEvent += new Electrotank.Electroserver5.Core.EsEngine.EsDelegate<Electrotank.Electroserver5.Api.PluginMessageEvent> (onPluginMessageEvent);
						goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.muaApple (response.receipt));
					} else {
						goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.muaApple (response.receipt));
					}
				}
			}
			break;
		case InAppPurchaseState.Deferred:
			break;
		case InAppPurchaseState.Failed:
			Debug.Log ("Transaction failed with error, code: " + response.error.code);
			Debug.Log ("Transaction failed with error, description: " + response.error.description);
			IOSNativePopUpManager.dismissCurrentAlert ();
			IOSNativePopUpManager.showMessage ("Transaction Failed", "Error code: " + response.error.code + "\nError description:" + response.error.description);
			break;
		}
	}

	/// <summary>
	/// Only logs the JSON of the StoreKit verification response.
	/// </summary>
	void onVerificationResponse(CEvent e) {
		IOSStoreKitVerificationResponse response = e.data as IOSStoreKitVerificationResponse;
		Debug.Log ("ORIGINAL JSON: " + response.originalJSON);
	}

	/// <summary>
	/// Android purchase result. On success the purchase is sent as a muaAndroi message unless its
	/// signature+JSON key is already in arrSend, and the key is recorded afterwards. A callback
	/// repeated for the same purchase therefore shows no loading view and sends nothing. A failed
	/// result with response code 7 consumes the SKU. The original JSON is logged in every case.
	/// </summary>
	void OnProductPurchased(BillingResult result) {
		PelviRexLoadView.instance.hiddenLoading ();
		if (result.isSuccess) {
			// The loading view waits for the server's answer, so it is shown only when the receipt
			// goes out.
			if(!arrSend.Contains(result.purchase.signature+result.purchase.originalJson)) PelviRexLoadView.instance.showLoading ();
			// With no socket from Start, it is found here and the engine's plugin events are
			// routed to onPluginMessageEvent before sending.
			if (goSocket == null) {
				goSocket = GameObject.Find ("PelviRexSocket");
				goSocket.GetComponent<PelviRexSocket> ().eser.Engine.PluginMessageEvent += new Electrotank.Electroserver5.Core.EsEngine.EsDelegate<Electrotank.Electroserver5.Api.PluginMessageEvent> (onPluginMessageEvent);
				if(!arrSend.Contains(result.purchase.signature+result.purchase.originalJson)){
					goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.muaAndroi (result.purchase.signature, result.purchase.originalJson));
				}
			} else {
				if(!arrSend.Contains(result.purchase.signature+result.purchase.originalJson)){
					goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.muaAndroi (result.purchase.signature, result.purchase.originalJson));
				}
			}
			arrSend.Add (result.purchase.signature+result.purchase.originalJson);
		} else if (result.response == 7) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.consume (result.purchase.SKU);
		}
		Debug.Log (result.purchase.originalJson);
	}

	/// <summary>
	/// Billing setup result on Android; a failed setup leaves the queue as it is, so the next
	/// successful connection still replays it.
	/// </summary>
	void OnBillingConnected(BillingResult result) {
		if (result.isSuccess) {
			// Replays the queued products once billing connects, then empties the queue.
			foreach (string productId in arrChuaMuaDc) {
				SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase (productId, "store_payload");
			}
			arrChuaMuaDc.Clear ();
		}
	}

	/********* ACTION NAP THE *************/
	public void clickSelectProvider(){
		Util.Log ("CLICK VO SELECT PROVIDER");
		int value = UIButton.current.gameObject.GetComponent<ButtonControllerVC> ().btValue;
		switch (value) {
		case 0:
			Util.Log ("CLICK VO VIETTEL  ");
			Save.provider = "VTT";

			goVietel.GetComponent<UIButton> ().normalSprite = "pp_bt_1";
			goVina.GetComponent<UIButton> ().normalSprite = "pp_bt_3";
			goMobi.GetComponent<UIButton> ().normalSprite = "pp_bt_3";

			viewNapThe.transform.GetChild (0).GetComponent<UIInput> ().defaultText = "Serial Viettel";
			viewNapThe.transform.GetChild (1).GetComponent<UIInput> ().defaultText = "Mã thẻ Viettel";
			break;
		case 1:
			Util.Log ("CLICK VO VINA   ");
			Save.provider = "VNP";

			goVietel.GetComponent<UIButton> ().normalSprite = "pp_bt_3";
			goVina.GetComponent<UIButton> ().normalSprite = "pp_bt_1";
			goMobi.GetComponent<UIButton> ().normalSprite = "pp_bt_3";

			viewNapThe.transform.GetChild (0).GetComponent<UIInput> ().defaultText = "Serial Vina";
			viewNapThe.transform.GetChild (1).GetComponent<UIInput> ().defaultText = "Mã thẻ Vina";
			break;
		case 2:
			Util.Log ("CLICK VO MOBI  ");
			Save.provider = "VMS";

			goVietel.GetComponent<UIButton> ().normalSprite = "pp_bt_3";
			goVina.GetComponent<UIButton> ().normalSprite = "pp_bt_3";
			goMobi.GetComponent<UIButton> ().normalSprite = "pp_bt_1";

			viewNapThe.transform.GetChild (0).GetComponent<UIInput> ().defaultText = "Serial Mobi";
			viewNapThe.transform.GetChild (1).GetComponent<UIInput> ().defaultText = "Mã thẻ Mobi";
			break;
		default:
			break;
		}
		viewTyGia.SetActive (false);
		viewNapThe.SetActive (true);
		viewTinDung.SetActive (false);
	}

	/// <summary>
	/// Each tab method shows its own view, hides the other three, and restyles the four tab buttons
	/// the way Start does.
	/// </summary>
	public void clickTyGia(){
		Util.Log ("clickTyGia");
		viewTyGia.SetActive (true);
		viewNapThe.SetActive (false);
		viewTinDung.SetActive (false);
		viewGiftCode.SetActive (false);

		goGiftCode.GetComponent<UIButton> ().normalSprite = "pp_bt4";
		goNapthe.GetComponent<UIButton> ().normalSprite = "pp_bt4";
		goTindung.GetComponent<UIButton> ().normalSprite = "pp_bt4";
		goTygia.GetComponent<UIButton> ().normalSprite = "pp_bt5";

		goNapthe.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		goTindung.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		goGiftCode.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		goTygia.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (56, 31, 68, 255);
	}

	/// <summary>
	/// Each clickMua resets isOneReceive so the next iOS transaction's receipt is sent, then buys
	/// the product whose id ends in the same digit.
	/// </summary>
	public void clickMua1(){
		Debug.Log("1");
		isOneReceive = false;
		buyProduct ("com.gamebaivip.gamebai.vang1");
	}

	public void clickMua2(){
		Debug.Log("2");
		isOneReceive = false;
		buyProduct ("com.gamebaivip.gamebai.vang2");
	}

	public void clickMua3(){
		Debug.Log("3");
		isOneReceive = false;
		buyProduct ("com.gamebaivip.gamebai.vang3");
	}

	public void clickMua4(){
		Debug.Log("4");
		isOneReceive = false;
		buyProduct ("com.gamebaivip.gamebai.vang4");
	}

	public void clickMua5(){
		Debug.Log("5");
		isOneReceive = false;
		buyProduct ("com.gamebaivip.gamebai.vang5");
	}

	public void clickMua6(){
		Debug.Log("6");
		isOneReceive = false;
		buyProduct ("com.gamebaivip.gamebai.vang6");
	}

	public void clickTinDung(){
		Util.Log ("clickTinDung");
		viewTyGia.SetActive (false);
		viewNapThe.SetActive (false);
		viewTinDung.SetActive (true);
		viewGiftCode.SetActive (false);

		goNapthe.GetComponent<UIButton> ().normalSprite = "pp_bt4";
		goTindung.GetComponent<UIButton> ().normalSprite = "pp_bt5";
		goTygia.GetComponent<UIButton> ().normalSprite = "pp_bt4";
		goGiftCode.GetComponent<UIButton> ().normalSprite = "pp_bt4";

		goNapthe.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		goTindung.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (56, 31, 68, 255);
		goTygia.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		goGiftCode.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
	}

	public void clickNapThe(){
		Util.Log ("clickNapThe");
		viewTyGia.SetActive (false);
		viewNapThe.SetActive (true);
		viewTinDung.SetActive (false);
		viewGiftCode.SetActive (false);

		goNapthe.GetComponent<UIButton> ().normalSprite = "pp_bt5";
		goTindung.GetComponent<UIButton> ().normalSprite = "pp_bt4";
		goTygia.GetComponent<UIButton> ().normalSprite = "pp_bt4";
		goGiftCode.GetComponent<UIButton> ().normalSprite = "pp_bt4";

		goNapthe.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (56, 31, 68, 255);
		goTindung.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		goTygia.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		goGiftCode.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
	}

	public void clickGiftCode(){
		Util.Log ("clickNTyGia");
		viewTyGia.SetActive (false);
		viewNapThe.SetActive (false);
		viewTinDung.SetActive (false);
		viewGiftCode.SetActive (true);

		goGiftCode.GetComponent<UIButton> ().normalSprite = "pp_bt5";
		goNapthe.GetComponent<UIButton> ().normalSprite = "pp_bt4";
		goTindung.GetComponent<UIButton> ().normalSprite = "pp_bt4";
		goTygia.GetComponent<UIButton> ().normalSprite = "pp_bt4";

		goGiftCode.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (56, 31, 68, 255);
		goTindung.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		goNapthe.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
		goTygia.transform.GetChild (0).GetComponent<UILabel> ().color = new Color32 (255, 255, 255, 255);
	}

	/// <summary>
	/// An empty gift code only gets a prompt; otherwise the loading view shows and getGiftCode is
	/// sent, with the answer coming back through onPluginMessageEvent to OnGiftCode.
	/// </summary>
	public void sendGiftCode(){
		if (tfGiftCode.GetComponent<UIInput> ().value.Equals (string.Empty)) {
			PelviRexMess.instance.setText ("Mời bạn nhập mã giftcode!");
		} else {
			PelviRexLoadView.instance.showLoading ();
			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getGiftCode (tfGiftCode.GetComponent<UIInput> ().value));
		}
	}

	/// <summary>
	/// Sends the serial, the card code and the provider code last chosen in clickSelectProvider; if
	/// either field is empty, only a prompt appears and nothing is sent.
	/// </summary>
	public void SendNapThe()
	{
		Util.Log ("CLICK SendNapThe ");

		string sseri = viewNapThe.transform.GetChild (0).GetComponent<UIInput> ().value;
		string scardCode = viewNapThe.transform.GetChild (1).GetComponent<UIInput> ().value;
		if (!sseri.Equals (string.Empty) && !scardCode.Equals (string.Empty)) {
			PelviRexLoadView.instance.showLoading ();
			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.napTienWithSerial (sseri, scardCode, Save.provider));
		} else {
			PelviRexMess.instance.setText ("Hãy nhập Serial và Mã thẻ");
		}


	}

	/// <summary>
	/// Handles every plugin reply from the socket. It hides the loading view and routes by
	/// plugin-name substring: GBVCharging to OnCharging, GiftCodePlugin to OnGiftCode, IAPPlugin to
	/// OnTinDung. Then it checks cmd for any plugin, so a reply from another plugin only hides the
	/// loading view unless it carries cmd 303.
	/// </summary>
	void onPluginMessageEvent(Electrotank.Electroserver5.Api.PluginMessageEvent ev){
		PelviRexLoadView.instance.hiddenLoading ();
		if (ev.PluginName.Contains ("GBVCharging")) {
			Util.Log ("PELVIREX NAP THE onPluginMessageEvent " + ev.Parameters.ToString ());
			Util.Log ("PELVIREX NAP THE  PLUGIN NAME " + ev.PluginName);
			OnCharging (ev);
		} else if (ev.PluginName.Contains ("GiftCodePlugin")) {
			PelviRexLoadView.instance.hiddenLoading ();
			OnGiftCode (ev);
		} else if (ev.PluginName.Contains ("IAPPlugin")) {
			OnTinDung (ev);
		}

		EsObject Rsob = ev.Parameters;
		// A missing cmd reads as 0. cmd 303, from any plugin, carries key "95", which opens the
		// VIP popup and is stored in User.vip.
		int cmd = Rsob.getInteger ("cmd", 0);
		if (cmd == 303) {
			Debug.Log ("====> " + Rsob.getInteger ("95", 0));
			int vip = Rsob.getInteger ("95", 0);
			OnCallPopVipArchive (vip);

			User.vip = vip;
		}
	}

	/// <summary>
	/// Hides the success popup, then shows the VIP popup with the given level through
	/// PopArchiveVip.
	/// </summary>
	void OnCallPopVipArchive(int vipArchive){
		goNapThanhCong.SetActive(false);
		PopupArchiveVip.SetActive (true);
		PopupArchiveVip.GetComponent<PopArchiveVip> ().setShow (vipArchive);
	}

	/// <summary>
	/// cmd 4 goes to onError. cmd 601 reads the amount from key "81" and the new balance from key
	/// "6" into User.money. Other commands are ignored.
	/// </summary>
	public void OnGiftCode(Electrotank.Electroserver5.Api.PluginMessageEvent ev){
		PelviRexLoadView.instance.hiddenLoading ();
		EsObject Rsob = ev.Parameters;
		int cmd = Rsob.getInteger ("cmd", 0);
		switch (cmd) {
		case 4:
			onError (ev);
			break;
		case 601:
			string moneyReceived = Rsob.getString ("81", string.Empty);
			User.money = Rsob.getString ("6", string.Empty);
			PelviRexMess.instance.setText ("Chúc mừng bạn đã nhận được " + moneyReceived + " V từ GIFTCODE");
			break;
		}
	}

	/// <summary>
	/// cmd 4 goes to onError and cmd 666 to onNapThanhCong; any other command, including a missing
	/// one read as 0, is ignored.
	/// </summary>
	public void OnCharging(Electrotank.Electroserver5.Api.PluginMessageEvent ev){
		Util.Log ("RUN ON OnCharging 1");
		PelviRexLoadView.instance.hiddenLoading ();
		EsObject Rsob = ev.Parameters;
		int cmd = Rsob.getInteger ("cmd", 0);
		switch (cmd) {
		case 4:
			onError (ev);
			break;
		case 666:
			onNapThanhCong (ev);
			break;
		}
	}

	/// <summary>
	/// A missing ec defaults to 1000 and so counts as success, going to onNapTinDung; any other
	/// code shows an error only when not running on Android.
	/// </summary>
	public void OnTinDung(Electrotank.Electroserver5.Api.PluginMessageEvent ev){
		Util.Log ("RUN ON OnCharging 1");
		PelviRexLoadView.instance.hiddenLoading ();
		EsObject Rsob = ev.Parameters;
		int cmd = Rsob.getInteger ("cmd", 0);
		int ec = Rsob.getInteger ("ec", 1000);
		if (ec == 1000) {
			onNapTinDung (ev);
		} else {
			if (Application.platform != RuntimePlatform.Android) {
			    onError (ev);
			}
		}
	}

	/// <summary>
	/// Turns ec into a message shown through PelviRexMess. A missing ec reads as 0 and, like any
	/// unlisted code, gets the generic failure text. Codes 72 to 76 share one retry message: ec 74
	/// shows the same text as ec 72.
	/// </summary>
	public void onError(Electrotank.Electroserver5.Api.PluginMessageEvent ev){
		Util.Log ("BỊ LOI NHE ");
		EsObject Rsob = ev.Parameters;
		int ec = Rsob.getInteger ("ec", 0);
		string sLoi = string.Empty;
		switch (ec) {
		case -1:
			sLoi = "Thẻ đã được sử dụng.";
			break;
		case -2:
			sLoi = "Thẻ đã bị khóa.";
			break;
		case -3:
			sLoi = "Thẻ đã hết hạn sử dụng.";
			break;
		case -4:
			sLoi = "Thẻ chưa được kích hoạt.";
			break;
		case -10:
			sLoi = "Mã thẻ chưa chính xác.";
			break;
		case -12:
			sLoi = "Thẻ không tồn tại";
			break;
		case 13:
			sLoi = "Hệ thống đang bận";
			break;
		case 50:
			sLoi = "Thẻ đã sử dụng hoặc không tồn tại.";
			break;
		case 51:
			sLoi = "Serial không hợp lệ";
			break;
		case 4:
			sLoi = "Mã thẻ chưa chính xác";
			break;
		case 72:
			sLoi = "Có lỗi xảy ra. xin vui lòng thử lại";
			break;
		case 73:
			sLoi = "Có lỗi xảy ra. xin vui lòng thử lại";
			break;
		case 74:
			sLoi = "Có lỗi xảy ra. xin vui lòng thử lại";
			break;
		case 75:
			sLoi = "Có lỗi xảy ra. xin vui lòng thử lại";
			break;
		case 76:
			sLoi = "Có lỗi xảy ra. xin vui lòng thử lại";
			break;
		case 69:
			sLoi = "Lỗi khi kích hoạt giftcode.";
			break;
		case 70:
			sLoi = "Giftcode đã sử dụng hoặc không kích hoạt được.";
			break;
		case 71:
			sLoi = "Người chơi chỉ được dùng một giftcode cho sự kiện này.";
			break;
		default:
			sLoi = "Giao dịch không thành công, vui lòng thử lại.";
			break;
		}
		Util.Log ("Bị lôi nhe s " + sLoi);
		PelviRexMess.instance.setText (sLoi);
	}

	/// <summary>
	/// Shows the amount from key moneyExchange and stores key "6" as the new balance in User.money.
	/// </summary>
	public void onNapTinDung(Electrotank.Electroserver5.Api.PluginMessageEvent ev){
		Util.Log ("NAP THNAH CONG ");
		EsObject Rsob = ev.Parameters;
		PelviRexMess.instance.setText ("Bạn đã nạp thêm " + Rsob.getString ("moneyExchange", string.Empty) + " trong tài khoản");
		User.money = Rsob.getString ("6", string.Empty);
	}

	/// <summary>
	/// Reads the message from key "4", with a default text, and the balance from key "3", unlike
	/// the gift-code and credit replies, which use key "6". It opens the success popup and clears
	/// both card inputs; an exception is logged instead of leaving this method.
	/// </summary>
	public void onNapThanhCong(Electrotank.Electroserver5.Api.PluginMessageEvent ev){
		Util.Log ("NAP THNAH CONG ");
		EsObject Rsob = ev.Parameters;
        try{
			string sMess = Rsob.getString ("4", "Chúc mừng bạn đã nạp xu thành công !");
			goNapThanhCong.SetActive (true);
			lbNapThanhCong.text = sMess;
			User.money = Rsob.getString ("3", string.Empty);
			viewNapThe.transform.GetChild (0).GetComponent<UIInput> ().value = string.Empty;
			viewNapThe.transform.GetChild (1).GetComponent<UIInput> ().value = string.Empty;
		}catch(Exception e){
			Util.Log ("CATCH LOI  NAP THE " + e.Message);
		}
	}

	public void clickCloseNapThanhCong(){
		goNapThanhCong.SetActive (false);
	}

	/// <summary>
	/// this.gameObject is panelNapthe, so the first activation here is also what runs Start.
	/// </summary>
	public void setShow(){
		this.gameObject.SetActive (true);
	}

	/// <summary>
	/// Only deactivates the panel; the selected tab, inputs and lists stay as they were for the
	/// next setShow.
	/// </summary>
	public void hidden()
	{
		this.gameObject.SetActive (false);
	}

	void Update()
	{

	}

	/// <summary>
	/// Reparents the shared panel under goPa with local position zero and scale one, so it sits at
	/// the parent's origin at the parent's scale.
	/// </summary>
	public void addTo(GameObject goPa)
	{
		panelNapthe.transform.parent = goPa.transform;
		panelNapthe.transform.localPosition = new Vector3 (0, 0, 0);
		panelNapthe.transform.localScale = new Vector3 (1, 1, 1);
	}

	/// <summary>
	/// Lazily instantiates the pf_napthe prefab from Resources, keeps it across scene loads, takes
	/// its PelviRexNapThe component and deactivates it, so Start waits until setShow. If the panel
	/// is destroyed, Unity's null check on _instance becomes true and the next access creates a new
	/// panel.
	/// </summary>
	public static PelviRexNapThe instance {
		get {
			if (_instance == null) {
				panelNapthe = (GameObject)GameObject.Instantiate (Resources.Load ("pf_napthe"));
				DontDestroyOnLoad (panelNapthe);
				_instance = panelNapthe.GetComponent<PelviRexNapThe> ();
				panelNapthe.SetActive (false);
			}

			return _instance;
		}
	}
}
