/*
 * Drives a top-up screen that sends card, gift-code and store-receipt requests over a shared
 * socket object and shows the server's replies. Start looks up the PelviRexSocket object,
 * subscribes to its plugin messages and to platform billing events, then picks the visible tabs
 * from User.charing; later sends reuse that socket reference, so Start must run first. A store
 * purchase runs through buyProduct, a billing callback, then a receipt send gated by isOneReceive,
 * with Android receipts also checked against arrSend. Server replies enter onPluginMessageEvent,
 * which routes them by plugin name and separately checks for a VIP-level command.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Top-up screen with four tabs: rate table (viewTyGia), scratch card (viewNapThe), in-app purchase
/// (viewTinDung) and gift code. Results arrive as plugin messages from the PelviRexSocket object.
/// </summary>
public class NapVangVC : MonoBehaviour {

	public GameObject viewTyGia;
	public GameObject viewNapThe;
	public GameObject viewTinDung;
	public GameObject viewGiftCode;
	public GameObject goTygia;
	public GameObject goTindung;
	public GameObject goGiftCode;
	public GameObject goNapthe;
	
	/// <summary>
	/// Product ids requested while the purchase manager was not yet initialised; each id is added
	/// at most once. It is created in Start, so buyProduct must not run before Start.
	/// </summary>
	List<string> arrChuaMuaDc;
	/// <summary>
	/// Signature plus original JSON of every Android receipt handled here, used to avoid sending
	/// the same receipt to the server twice.
	/// </summary>
	List<string> arrSend;
	/// <summary>
	/// Socket object found by name in Start; sendGiftCode and SendNapThe use it without a null
	/// check.
	/// </summary>
	GameObject goSocket;
	public GameObject goNapThanhCong;
	public UILabel lbNapThanhCong;

	public UIInput tfGiftCode;


	public GameObject PopupArchiveVip;

	/// <summary>
	/// Value of the selected card-type button; 0 matches the default provider code set in Start, so
	/// fillButton highlights that button first.
	/// </summary>
	private int btValue = 0;
	
	/// <summary>
	/// Starts true so receipts that arrive without a purchase begun on this screen are ignored.
	/// buyProduct sets it false and the next receipt send sets it back, allowing one send per
	/// purchase.
	/// </summary>
	private bool isOneReceive = true;

	public List<GameObject> arrBtnTypeCard;

	/// <summary>
	/// Shows the spinner and starts a platform purchase when the manager is initialised. Otherwise
	/// it records the id, initialises the manager and, on Android, loads the store; no purchase is
	/// issued, so the player must tap again. The flag stays false in that case.
	/// </summary>
	void buyProduct(string idProduct)
	{
		PelviRexLoadView.instance.showLoading();
		isOneReceive = false;
		//kiemtratruoc
		if(SA_Singleton<UM_InAppPurchaseManager>.instance.IsInited) {
			switch(Application.platform) {
			case RuntimePlatform.Android:
				SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(idProduct,"devpayload");
				break;
			case RuntimePlatform.IPhonePlayer:
				IOSInAppPurchaseManager.instance.buyProduct(idProduct);
				break;
			}
			
		} else {
			if(!arrChuaMuaDc.Contains(idProduct))
			{
				arrChuaMuaDc.Add(idProduct);
			}

				// On Android the spinner shown above is hidden by OnBillingConnected once billing
				// setup reports back.
				SA_Singleton<UM_InAppPurchaseManager>.instance.Init ();

				if(Application.platform == RuntimePlatform.Android)
					SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore("YOUR_GOOGLE_PLAY_LICENSE_KEY");
			
		}

	}


	void Start () 
	{

		Util.Log ("START NAP THE");

		PelviRexLoadView.instance.addTo(this.gameObject);
		PelviRexLoadView.instance.hiddenLoading();
		PelviRexMess.instance.addTo(this.gameObject);

		PopupArchiveVip.SetActive(false);

		// A missing object here makes the next line throw and stops the rest of Start.
		goSocket = GameObject.Find("PelviRexSocket");
		goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;


		goNapThanhCong.SetActive(false);
		arrChuaMuaDc = new List<string>();
		arrSend =  new List<string>();
		// iOS registers StoreKit listeners, while Android initialises the manager and loads the
		// store here, so purchases can usually go straight through buyProduct.
		switch(Application.platform) {
		case RuntimePlatform.IPhonePlayer:

			IOSInAppPurchaseManager.instance.addEventListener("verification_response", onVerificationResponse);
			IOSInAppPurchaseManager.instance.OnTransactionComplete += OnTransactionComplete;
			IOSInAppPurchaseManager.instance.OnStoreKitInitComplete += OnStoreKitInited;
			break;
		case RuntimePlatform.Android:
			SA_Singleton<UM_InAppPurchaseManager>.instance.Init ();
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
			SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore("YOUR_GOOGLE_PLAY_LICENSE_KEY");
			break;
		}

		Util.Log("charing on nap the " + User.charing);

		// "0" shows only the credit tab. "2" shows the card, rate and gift-code tabs and hides the
		// credit tab. Any other value shows all four tabs with the card view open and leaves the
		// button sprites as they are.
		if(User.charing.Equals("0")) {
			// The "0" branch does not change viewGiftCode's state.
			viewTyGia.SetActive(false);
			viewNapThe.SetActive(false);
			viewTinDung.SetActive(true);
			goTygia.SetActive(false);
			goNapthe.SetActive(false);
			goGiftCode.SetActive(false);
			goTindung.SetActive(true);
			goNapthe.GetComponent<UIButton>().normalSprite = "pp_bt7";
			goTindung.GetComponent<UIButton>().normalSprite = "lg_bt2";
			goTygia.GetComponent<UIButton>().normalSprite = "pp_bt7";
			goGiftCode.GetComponent<UIButton>().normalSprite = "pp_bt7";
			goNapthe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
			goTindung.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100,61,15,255);
			goTygia.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
			goGiftCode.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);

		} else if (User.charing.Equals("2")) {
			viewTyGia.SetActive(false);
			viewNapThe.SetActive(true);
			viewTinDung.SetActive(false);
			viewGiftCode.SetActive(false);
			goTygia.SetActive(true);
			goNapthe.SetActive(true);
			goGiftCode.SetActive(true);
			goTindung.SetActive(false);
			goNapthe.GetComponent<UIButton>().normalSprite = "lg_bt2";
			goTindung.GetComponent<UIButton>().normalSprite = "pp_bt7";
			goTygia.GetComponent<UIButton>().normalSprite = "pp_bt7";
			goGiftCode.GetComponent<UIButton>().normalSprite = "pp_bt7";
			goNapthe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100,61,15,255);
			goTindung.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
			goTygia.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
			goGiftCode.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);

		} else {
			viewTyGia.SetActive(false);
			viewNapThe.SetActive(true);
			viewTinDung.SetActive(false);
			viewGiftCode.SetActive(false);
			goTygia.SetActive(true);
			goNapthe.SetActive(true);
			goGiftCode.SetActive(true);
			goTindung.SetActive(true);
			goNapthe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100,61,15,255);
			goTindung.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
			goTygia.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
			goGiftCode.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
		}


		// Provider code and placeholders start on the first card type so they agree with btValue
		// 0.
		Save.provider = "VTT";
		btValue = 0;

		// Child 4 of viewNapThe is the serial input and child 3 is the card-code input throughout
		// this class; reordering those children breaks every read and reset.
		viewNapThe.transform.GetChild(4).GetComponent<UIInput>().defaultText = "Serial Viettel";
		viewNapThe.transform.GetChild(3).GetComponent<UIInput>().defaultText = "Mã thẻ Viettel";
		
		fillButton ();

		// Every card-type button shares clickSelectProvider, which identifies the pressed button
		// through UIButton.current.
		foreach(GameObject goBtn in arrBtnTypeCard) {
			
			EventDelegate.Add(goBtn.GetComponent<UIButton>().onClick,clickSelectProvider);
		}



	}

	// The socket and the billing events outlive this screen, so its handlers go with it.
	void OnDestroy() {
		if(goSocket != null) {
			goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
		}
		AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
	}

	#region test IOS
	/// <summary>
	/// Runs when StoreKit initialisation finishes and only hides the spinner and logs the product
	/// count or the error.
	/// </summary>
	void OnStoreKitInited  (ISN_Result result) {

		PelviRexLoadView.instance.hiddenLoading();

		if(result.IsSucceeded) {
			Util.Log("StoreKit Init Succeeded Available products count: " + IOSInAppPurchaseManager.instance.products.Count);
		} else {
			Util.Log("StoreKit Init Failed Error code: " + result.error.code + "\n" + "Error description:" + result.error.description);
		}
	}

	/// <summary>
	/// Sends an iOS receipt only once per purchase. An empty or null receipt still consumes the
	/// flag, but nothing is sent and no spinner is shown.
	/// </summary>
	void iOSSendReceiptToServer(string receipt) {

		if(!isOneReceive) {
			isOneReceive = true;

			if(!string.IsNullOrEmpty(receipt)) {
			
				PelviRexLoadView.instance.showLoading();

				// If the reference was lost, it finds the socket again and subscribes directly on
				// the engine's PluginMessageEvent rather than on MyEventPluginMessage.
				if(goSocket == null) {
					goSocket = GameObject.Find("PelviRexSocket");		
					goSocket.GetComponent<PelviRexSocket>().eser.Engine.PluginMessageEvent += new Electrotank.Electroserver5.Core.EsEngine.EsDelegate<Electrotank.Electroserver5.Api.PluginMessageEvent>(onPluginMessageEvent);
					goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.muaApple(receipt));
				} else {
					goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.muaApple(receipt));
				}


			}
		}

	}

	/// <summary>
	/// Android variant of the one-send rule. It also skips the send when the same signature and
	/// JSON were seen before. The pair is appended after every pass, so the list may hold repeats.
	/// </summary>
	void androidSendReceiptToServer(string receipt,string data) {

		if(!isOneReceive) {
			isOneReceive = true;
			if(goSocket == null) {
				goSocket = GameObject.Find("PelviRexSocket");		
				goSocket.GetComponent<PelviRexSocket>().eser.Engine.PluginMessageEvent += new Electrotank.Electroserver5.Core.EsEngine.EsDelegate<Electrotank.Electroserver5.Api.PluginMessageEvent>(onPluginMessageEvent);
				if(!arrSend.Contains(receipt+data)) {
					goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.muaAndroi(receipt,data));
				}
			} else if(!arrSend.Contains(receipt+data)) {
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.muaAndroi(receipt,data));
			}			
		
			arrSend.Add(receipt+data);
		}

	}


	/// <summary>
	/// Hides the spinner for every state. Purchased and Restored both forward the receipt, Deferred
	/// does nothing, and Failed replaces any open native alert with the error code and description.
	/// </summary>
	void OnTransactionComplete (IOSStoreKitResponse response) {
		Util.Log("OnTransactionComplete: " + response.productIdentifier);			
		Util.Log("OnTransactionComplete: state: " + response.state);	

		PelviRexLoadView.instance.hiddenLoading();

		switch(response.state) {
		case InAppPurchaseState.Purchased:
			iOSSendReceiptToServer(response.receipt);
			break; 
			
		case InAppPurchaseState.Restored:
			iOSSendReceiptToServer(response.receipt);
			break;  
			
		case InAppPurchaseState.Deferred:
			break;
			
		case InAppPurchaseState.Failed:
			Util.Log("Transaction failed with error, code: " + response.error.code);
			Util.Log("Transaction failed with error, description: " + response.error.description);
			IOSNativePopUpManager.dismissCurrentAlert();
			IOSNativePopUpManager.showMessage("Transaction Failed", "Error code: " + response.error.code + "\n" + "Error description:" + response.error.description);
			
			break;
		}

	}

	/// <summary>
	/// Only hides the spinner and logs the verification JSON; no credit is granted here.
	/// </summary>
	void onVerificationResponse(CEvent e) {
		PelviRexLoadView.instance.hiddenLoading();
		IOSStoreKitVerificationResponse response = e.data as IOSStoreKitVerificationResponse;
		
		Util.Log("ORIGINAL JSON: " + response.originalJSON);

	}
#endregion

	#region test android
	/// <summary>
	/// Android purchase callback. Success forwards signature and JSON as the receipt pair. A
	/// failure with response 7 consumes the SKU so it can be bought again.
	/// </summary>
	void OnProductPurchased(BillingResult result) {
		PelviRexLoadView.instance.hiddenLoading();

		if(result.isSuccess) {
			// The purchase callback hides the spinner and then shows it again when the receipt
			// goes out, so it stays visible until the server answers.
			if(!isOneReceive && !arrSend.Contains(result.purchase.signature+result.purchase.originalJson)) PelviRexLoadView.instance.showLoading();
			// When the pair was already sent, the spinner is not shown again and no second send
			// happens.
			androidSendReceiptToServer(result.purchase.signature,result.purchase.originalJson);
		} else {
			if(result.response == 7) {
				SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(result.purchase.SKU);
			}
		}
		Util.Log(result.purchase.originalJson);
	}

	void OnBillingConnected(BillingResult result) {
		PelviRexLoadView.instance.hiddenLoading();
		Util.Log ("Connection Responce " + result.response.ToString() + " " + result.message);
	}

	#endregion
	#region function


	/// <summary>
	/// Highlights the button whose btValue equals the selected one. It is fully opaque with a white
	/// tint, and its child 2 is shown. Others get alpha 0.49019608, which is 125/255, matching the
	/// tint alpha of 125, and have child 2 hidden.
	/// </summary>
	void fillButton() {

		foreach(GameObject goBtn in arrBtnTypeCard) {
			int btValue1 = goBtn.GetComponent<ButtonControllerVC>().btValue;
			if(btValue1 == btValue) {
				goBtn.GetComponent<UISprite>().alpha = 1;
				goBtn.GetComponent<UIButton>().defaultColor = new Color32(255,255,255,255);
				goBtn.GetComponent<UIButton>().pressed = new Color32(255,255,255,255);
				goBtn.GetComponent<UIButton>().hover = new Color32(255,255,255,255);
				goBtn.transform.GetChild(2).gameObject.SetActive(true);
			} else {
				goBtn.GetComponent<UISprite>().alpha = 0.49019608f;
				goBtn.GetComponent<UIButton>().defaultColor = new Color32(255,255,255,125);
				goBtn.GetComponent<UIButton>().pressed = new Color32(255,255,255,125);
				goBtn.GetComponent<UIButton>().hover = new Color32(255,255,255,125);
				goBtn.transform.GetChild(2).gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// Values 0 to 7 each set a provider code and the two input placeholders. Any other value keeps
	/// the previous code and placeholders but still highlights the button. The card view is then
	/// shown, while viewGiftCode and the tab sprites are left unchanged.
	/// </summary>
	public void clickSelectProvider() {
		Util.Log ("CLICK VO SELECT PROVIDER");
		btValue = UIButton.current.gameObject.GetComponent<ButtonControllerVC>().btValue;
		fillButton();
		switch (btValue) {
		case 0:
			Util.Log ("CLICK VO VIETTEL  ");
			Save.provider = "VTT";
			viewNapThe.transform.GetChild(4).GetComponent<UIInput>().defaultText = "Serial Viettel";
			viewNapThe.transform.GetChild(3).GetComponent<UIInput>().defaultText = "Mã thẻ Viettel";
			break;
		case 1:
			Util.Log ("CLICK VO VMS  ");
			Save.provider = "VMS";
			viewNapThe.transform.GetChild(4).GetComponent<UIInput>().defaultText = "Serial Mobi";
			viewNapThe.transform.GetChild(3).GetComponent<UIInput>().defaultText = "Mã thẻ Mobi";
			break;
		case 2:
			Util.Log ("CLICK VO VNP   ");
			Save.provider = "VNP";
			Util.Log ("2");
			viewNapThe.transform.GetChild(4).GetComponent<UIInput>().defaultText = "Serial Vina";
			viewNapThe.transform.GetChild(3).GetComponent<UIInput>().defaultText = "Mã thẻ Vina";
			break;

		case 3:
			Util.Log ("CLICK FPT ");
			Save.provider = "GATE";
			viewNapThe.transform.GetChild(4).GetComponent<UIInput>().defaultText = "Serial GATE";
			viewNapThe.transform.GetChild(3).GetComponent<UIInput>().defaultText = "Mã thẻ GATE";
			break;
		case 4:
			Util.Log ("CLICK FPT ");
			Save.provider = "VCOIN";
			viewNapThe.transform.GetChild(4).GetComponent<UIInput>().defaultText = "Serial VCCoin";
			viewNapThe.transform.GetChild(3).GetComponent<UIInput>().defaultText = "Mã thẻ VCCoin";
			break;
		case 5:
			Util.Log ("CLICK FPT ");
			Save.provider = "BIT";
			viewNapThe.transform.GetChild(4).GetComponent<UIInput>().defaultText = "Serial BIT";
			viewNapThe.transform.GetChild(3).GetComponent<UIInput>().defaultText = "Mã thẻ BIT";
			break;
		case 6:
			Util.Log ("CLICK FPT ");
			Save.provider = "ZING";
			viewNapThe.transform.GetChild(4).GetComponent<UIInput>().defaultText = "Serial ZING";
			viewNapThe.transform.GetChild(3).GetComponent<UIInput>().defaultText = "Mã thẻ ZING";
			break;
		case 7:
			Util.Log ("CLICK FPT ");
			Save.provider = "GM";
			viewNapThe.transform.GetChild(4).GetComponent<UIInput>().defaultText = "Serial GVMSE";
			viewNapThe.transform.GetChild(3).GetComponent<UIInput>().defaultText = "Mã thẻ GVMSE";
			break;
		default:
			break;
		}
		viewTyGia.SetActive(false);
		viewNapThe.SetActive(true);
		viewTinDung.SetActive(false);

	}

	/// <summary>
	/// Each tab handler activates one view and gives its tab button sprite "lg_bt2" and label
	/// colour (100,61,15), setting the others to "pp_bt7" and grey (91,91,91).
	/// </summary>
	public void clickTyGia() {
		Util.Log("clickTyGia");
		viewTyGia.SetActive(true);
		viewNapThe.SetActive(false);
		viewTinDung.SetActive(false);
		viewGiftCode.SetActive(false);
		goGiftCode.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goNapthe.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goTindung.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goTygia.GetComponent<UIButton>().normalSprite = "lg_bt2";
		goNapthe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
		goTindung.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
		goGiftCode.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
		goTygia.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100,61,15,255);

	}
	/// <summary>
	/// Each clickMua handler passes a fixed store product id to buyProduct.
	/// </summary>
	public void clickMua1() {
		buyProduct("com.vuabailuca.doithuong.gold1");
	}
	public void clickMua2() {
		buyProduct("com.vuabailuca.doithuong.gold2");
	}
	public void clickMua3() {
		buyProduct("com.vuabailuca.doithuong.gold3");
	}
	public void clickMua4() {
		buyProduct("com.vuabailuca.doithuong.gold4");
	}
	public void clickMua5() {
		buyProduct("com.vuabailuca.doithuong.gold5");
	}
	public void clickMua6() {
		buyProduct("com.vuabailuca.doithuong.gold6");
	}

	public void clickTinDung() {

		Util.Log("clickTinDung");
		viewTyGia.SetActive(false);
		viewNapThe.SetActive(false);
		viewTinDung.SetActive(true);
		viewGiftCode.SetActive(false);
		goNapthe.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goTindung.GetComponent<UIButton>().normalSprite = "lg_bt2";
		goTygia.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goGiftCode.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goNapthe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
		goTindung.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100,61,15,255);
		goTygia.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
		goGiftCode.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);

	}

	public void clickNapThe() {
		Util.Log("clickNapThe");
		viewTyGia.SetActive(false);
		viewNapThe.SetActive(true);
		viewTinDung.SetActive(false);
		viewGiftCode.SetActive(false);
		goNapthe.GetComponent<UIButton>().normalSprite = "lg_bt2";
		goTindung.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goTygia.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goGiftCode.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goNapthe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100,61,15,255);
		goTindung.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
		goTygia.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
		goGiftCode.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
	}

	public void clickGiftCode() {
		
		Util.Log("clickNTyGia");
		viewTyGia.SetActive(false);
		viewNapThe.SetActive(false);
		viewTinDung.SetActive(false);
		viewGiftCode.SetActive(true);
		goGiftCode.GetComponent<UIButton>().normalSprite = "lg_bt2";
		goNapthe.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goTindung.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goTygia.GetComponent<UIButton>().normalSprite = "pp_bt7";
		goGiftCode.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100,61,15,255);
		goTindung.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
		goNapthe.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
		goTygia.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91,91,91,255);
	}

	/// <summary>
	/// An empty field only shows a prompt. Otherwise it shows the spinner until
	/// onPluginMessageEvent hides it when the reply arrives.
	/// </summary>
	public void sendGiftCode() {
		
		if(tfGiftCode.GetComponent<UIInput>().value.Equals(string.Empty)) {
			PelviRexMess.instance.setText("Mời bạn nhập mã giftcode!");
		} else {
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getGiftCode(tfGiftCode.GetComponent<UIInput>().value));
		}
	}

	public void SendNapThe() {
		Util.Log ("CLICK SendNapThe ");
		string serial = viewNapThe.transform.GetChild (4).GetComponent<UIInput> ().value;
		string mathe = viewNapThe.transform.GetChild(3).GetComponent<UIInput>().value;
		// Both fields must be non-empty. Strings of spaces pass this check, and the provider code
		// sent is whatever clickSelectProvider last stored.
		if (!serial.Equals (string.Empty) & !mathe.Equals (string.Empty)) {
				PelviRexLoadView.instance.showLoading();
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.napTienWithSerial(serial,mathe,Save.provider));
		} else {
			PelviRexMess.instance.setText ("Hãy nhập Serial và Mã thẻ");
		}

	}

	/// <summary>
	/// Hides the spinner for any reply, then routes by substring of the plugin name; the first
	/// match wins. Cmd 303 is checked afterwards for every plugin, so a VIP popup can follow any
	/// handler's message.
	/// </summary>
	void onPluginMessageEvent(Electrotank.Electroserver5.Api.PluginMessageEvent ev) {
		PelviRexLoadView.instance.hiddenLoading();

		if (ev.PluginName.Contains ("GBVCharging")) {
			Util.Log("PELVIREX NAP THE onPluginMessageEvent " + ev.Parameters.ToString());
			Util.Log("PELVIREX NAP THE  PLUGIN NAME " + ev.PluginName);
			OnCharging(ev);
		} else if (ev.PluginName.Contains ("GiftCodePlugin")) {
			PelviRexLoadView.instance.hiddenLoading();
			OnGiftCode(ev);
		} else if (ev.PluginName.Contains ("IAPPlugin")) {
			OnTinDung(ev);
		}

		Electrotank.Electroserver5.Api.EsObject parObj = ev.Parameters;
		int cmd = parObj.getInteger("cmd", 0);

		if(cmd == 303) {
			Util.Log("====> " + parObj.getInteger("95",0));
			// The value under key "95" is shown in the popup and stored as the user's VIP level.
			int vipArchive = parObj.getInteger("95",0);
			OnCallPopVipArchive(vipArchive);
			User.vip = vipArchive;
		}
	}

	/// <summary>
	/// Closes the top-up success popup first so the VIP popup is not stacked with it.
	/// </summary>
	void OnCallPopVipArchive(int vipArchive) {
		
		goNapThanhCong.SetActive(false);
		PopupArchiveVip.SetActive(true);
		PopupArchiveVip.GetComponent<PopArchiveVip>().setShow ( vipArchive);
		
	}

	/// <summary>
	/// Cmd 4 is reported through onError. Cmd 601 shows the amount from key "81" and stores key "6"
	/// as the balance. Other commands are ignored.
	/// </summary>
	public void OnGiftCode(Electrotank.Electroserver5.Api.PluginMessageEvent ev) {
		PelviRexLoadView.instance.hiddenLoading();
		Electrotank.Electroserver5.Api.EsObject parObj = ev.Parameters;
		int cmd = parObj.getInteger("cmd", 0);
		switch (cmd) {
		case 4:
			onError(ev);
			break;
		case 601:
			string moneyExchange = parObj.getString("81",string.Empty);
			User.money = parObj.getString("6",string.Empty);
			PelviRexMess.instance.setText("Chúc mừng bạn đã nhận được "+moneyExchange+" V từ GIFTCODE");
			break;
		}

	}
	
	/// <summary>
	/// Cmd 4 goes to onError and cmd 666 to onNapThanhCong; any other command only hides the
	/// spinner.
	/// </summary>
	public void OnCharging(Electrotank.Electroserver5.Api.PluginMessageEvent ev) {
		Util.Log("RUN ON OnCharging 1");
		PelviRexLoadView.instance.hiddenLoading();
		Electrotank.Electroserver5.Api.EsObject parObj = ev.Parameters;
		int cmd = parObj.getInteger("cmd", 0);
		switch (cmd) {
		case 4:
			onError(ev);
			break;
		case 666:
			onNapThanhCong(ev);
			break;
		}
	}

	public void OnTinDung(Electrotank.Electroserver5.Api.PluginMessageEvent ev) {
		Util.Log("RUN ON OnCharging 1");
		PelviRexLoadView.instance.hiddenLoading();
		Electrotank.Electroserver5.Api.EsObject parObj = ev.Parameters;
		int cmd = parObj.getInteger("cmd", 0);
		// The default of 1000 means a reply without "ec" counts as success. On Android, failures
		// show nothing.
		int ec = parObj.getInteger("ec", 1000);
		if (ec == 1000) {
			onNapTinDung(ev);
		} else if (Application.platform != RuntimePlatform.Android) {
			onError(ev);
		}
	}

	/// <summary>
	/// Maps the "ec" value to a message; unlisted codes get the generic failure text. A reply
	/// without "ec" reads 0 and shows the first message.
	/// </summary>
	public void onError(Electrotank.Electroserver5.Api.PluginMessageEvent ev) {
		Util.Log("BỊ LOI NHE ");
		Electrotank.Electroserver5.Api.EsObject parObj = ev.Parameters;
		int val = parObj.getInteger("ec", 0);
		string msg = string.Empty;
		switch (val) {
		case 0:
			msg = "Mã số nạp tiền không tồn tại hoặc đã được sử dụng";
			break;
		case 3:
			msg = "Thẻ đã được sử dụng.";
			break;
		case 4:
			msg = "Thẻ đã bị khóa.";
			break;
		case 5:
			msg = "Thẻ đã hết hạn sử dụng.";
			break;
		case 6:
			msg = "Thẻ chưa được kích hoạt.";
			break;
		case -10:
			msg = "Mã thẻ chưa chính xác.";
			break;
		case 23:
			msg = "Serial thẻ không hợp lệ.";
			break;
		case -12:
			msg = "Thẻ không tồn tại";
			break;
		case 13:
			msg = "Hệ thống đang bận";
			break;
		case 50:
			msg = "Thẻ đã sử dụng hoặc không tồn tại.";
			break;
		case 51:
			msg = "Serial không hợp lệ";
			break;
		case 21:
			msg = "Mã giao dịch không hợp lệ (> 0 và < 30 ký tự)";
			break;
		case 72:
			msg = "Có lỗi xảy ra. xin vui lòng thử lại";
			break;
		case 73:
			msg = "Có lỗi xảy ra. xin vui lòng thử lại";
			break;
		case 74:
			msg = "Có lỗi xảy ra. xin vui lòng thử lại";
			break;
		case 75:
			msg = "Có lỗi xảy ra. xin vui lòng thử lại";
			break;
		case 76:
			msg = "Có lỗi xảy ra. xin vui lòng thử lại";
			break;
		
		
		case 69:
			msg = "Lỗi khi kích hoạt giftcode.";
			break;
		case 70:
			msg = "Giftcode đã sử dụng hoặc không kích hoạt được.";
			break;
		case 71:
			msg = "Người chơi chỉ được dùng một giftcode cho sự kiện này.";
			break;
		default:
			msg = "Giao dịch không thành công, vui lòng thử lại.";
			break;
		}
		Util.Log("Bị lôi nhe s "+msg);
		PelviRexMess.instance.setText(msg);
	}

	/// <summary>
	/// Shows the amount from key "moneyExchange" and stores key "6" as the new balance.
	/// </summary>
	public void onNapTinDung(Electrotank.Electroserver5.Api.PluginMessageEvent ev) {
		Util.Log("NAP THNAH CONG ");
		Electrotank.Electroserver5.Api.EsObject parObj = ev.Parameters;
		PelviRexMess.instance.setText("Bạn đã nạp thêm " +parObj.getString("moneyExchange",string.Empty) +" trong tài khoản");
		User.money = parObj.getString("6",string.Empty);
	}

	/// <summary>
	/// Shows the success popup with the text under key "4", or a default text. It stores key "3" as
	/// the balance and clears both card inputs. An exception is only logged, and the popup may
	/// already be visible.
	/// </summary>
	public void onNapThanhCong(Electrotank.Electroserver5.Api.PluginMessageEvent ev) {
		Util.Log("NAP THNAH CONG ");
		Electrotank.Electroserver5.Api.EsObject parObj = ev.Parameters;
		try {
			string message = parObj.getString("4", "Chúc mừng bạn đã nạp xu thành công !");
			goNapThanhCong.SetActive(true);
			lbNapThanhCong.text = message;

			User.money = parObj.getString("3",string.Empty);
			viewNapThe.transform.GetChild(4).GetComponent<UIInput>().value = string.Empty;
			viewNapThe.transform.GetChild(3).GetComponent<UIInput>().value = string.Empty;
		} catch(System.Exception e) {
			Util.Log("CATCH LOI  NAP THE "+e.Message);
		}
		
	}

	public void clickCloseNapThanhCong() {
		goNapThanhCong.SetActive(false);
	}

	#endregion
	
	#region function
	public void setShow() {
		this.gameObject.SetActive (true);
	}

	public void hidden() {
	}
	#endregion

	void Update () {
	
	}

	public void back() {
		Util.Log ("RUN BACK ");
		// Returns to the scene name stored in Save.lastScene.
		Application.LoadLevel (Save.lastScene);
	}

	public void onClickSettings()
	{
		PelviRexSetting.instance.setShow(this.gameObject);
	}

	/// <summary>
	/// Clears the serial and card-code inputs, using the same child indices as SendNapThe.
	/// </summary>
	public void onClickHuy() {
		viewNapThe.transform.GetChild(4).GetComponent<UIInput>().value = string.Empty;
		viewNapThe.transform.GetChild(3).GetComponent<UIInput>().value = string.Empty;

	}

	/// <summary>
	/// Clears the gift-code field and restores its placeholder text.
	/// </summary>
	public void onClickHuyGift() {
		tfGiftCode.GetComponent<UIInput>().value = string.Empty;
		tfGiftCode.GetComponent<UIInput>().defaultText = "Mã Giftcode";
	}
}
