using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Electrotank.Electroserver5.Api;
using System;

public class PhomVC: MonoBehaviour {
	public GameObject goNotify;
	public UILabel lbNotify;
	private List<Player> _arrPlayers ;
	public GameObject[] arrPlayerView;
	private bool isTudongthoat;
	private bool isPlaying;
	public GameObject[] arrKetQuaView;
	public GameObject btnAuto;

	GameObject goSocket;
	GameObject goUserInfor;

	#region ui
	public GameObject mePhom;
	public GameObject _btnDanh;
	public GameObject _btnBatDau;
	public GameObject _btnBoc;
	public GameObject _btnHabai;
	public GameObject _btnAn;
	public GameObject _btnGuiBai;
	public GameObject _btnU;
	public GameObject _btnSapXep;
	public GameObject goKetQuaVIew;
	public GameObject goQuitGame;
	public GameObject title;
	public GameObject hotline;
	public GameObject goChat;
	public GameObject btnchat;
	#endregion
	bool isDanh;
	IEnumerator delayDealCard(int[]arrcard){
		yield return null;
		mePhom.GetComponent<TUPhom>().arrNumberCards=arrcard;
		mePhom.GetComponent<TUPhom>().dealCard();
	}
	public void onClickSettings(){
		PelviRexSetting.instance.setShow (this.gameObject);
	}
	void Start () {
		PelviRexMess.instance.addTo (this.gameObject);
		PelviRexLoadView.instance.addTo (this.gameObject);
		PelviRexNapThe.instance.addTo (this.gameObject);
		if (User.charing.Equals ("0")) {
			btnchat.SetActive (false);
		}
		StartCoroutine (loadElementDelay());
		goKetQuaVIew.transform.localPosition = new Vector3(0,0,0);
		goSocket = GameObject.Find ("PelviRexSocket");
		goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += onPluginMessageEvent;
		goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent += onPrivateMessageEvent;
		goSocket.GetComponent<PelviRexSocket> ().MyPublicMessageEvent += onPublicMessageEvent;
		_arrPlayers = GameInfo.arrPlayer;
		goKetQuaVIew.SetActive (false);

		if (GameInfo.gameName.Equals("Phỏm SoLo")) {
			List<GameObject> arrView = new List<GameObject> ();
			foreach (GameObject item in arrPlayerView) {
				if (item.name.Equals ("Ghe1") || item.name.Equals("Ghe3")) {
					arrView.Add (item);
				} else {
					item.SetActive(false);
				}
			}
			arrPlayerView = arrView.ToArray ();
		}

		fillPosition ();
		_btnDanh.SetActive(false);
		_btnBatDau.SetActive (false);
		_btnU.SetActive(false);
		_btnHabai.SetActive(false);
		_btnGuiBai.SetActive(false);
		_btnAn.SetActive (false);
		_btnSapXep.SetActive(false);
		_btnBoc.SetActive (false);

		for (int i = 0; i < _arrPlayers.Count; i++) {
			Player temp = _arrPlayers[i];
			if (temp.isOwner && temp.uuid.Equals (User.uuid)) {
				_btnBatDau.SetActive (true);
			}
		}
		if (GameInfo.evInforDealCard != null) {
			onGetPoker (GameInfo.evInforDealCard);
		}
		if (GameInfo.evTurnNext != null) {
			OnPlayerHaveIsTurn (GameInfo.evTurnNext, 22);
		}
		if (User.isReconnect) {
			if(GameInfo.evReconnect != null){
				handelePluginReconnect(GameInfo.evReconnect);
			}
			GameInfo.evReconnect = null;
		}
	}
	IEnumerator loadElementDelay(){
		yield return null;
		goChat.transform.parent = this.gameObject.transform;
		goChat.transform.localPosition = new Vector3 (0,0,0);
		goChat.transform.localScale = new Vector3 (1,1,1);
		goChat.SetActive (false);
		goQuitGame.SetActive (false);
		hotline.GetComponent<UILabel> ().text = "HỖ TRỢ : " + User.numberSupport;
		if (GameInfo.gameName.Equals("Phỏm Tự Do")) {
			title.GetComponent<UILabel> ().text = "Phỏm_Tự_Do_" + GameInfo.name_banchoi_select;
		} else {
			title.GetComponent<UILabel>().text = "Phỏm_SoLo_" + GameInfo.name_banchoi_select;
		}
		if (!GameInfo.gameState.Equals (string.Empty)) {
			PelviRexMess.instance.setText (GameInfo.gameState);
		}
		if (User.charing.Equals ("-1")) {
			goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
		}
		PelviRexLoadView.instance.hiddenLoading ();
	}
	IEnumerator delayHandleReconnect(){
		yield return null;
	}
	void handelePluginReconnect(PluginMessageEvent ev){

		if (GameInfo.gameName.Equals("Phỏm Tự Do")) {
			title.GetComponent<UILabel>().text = "Phỏm_Tự_Do_" + ev.Parameters.getInteger("b",0);
		} else {
			title.GetComponent<UILabel>().text = "Phỏm_SoLo_" + ev.Parameters.getInteger("b",0);
		}
		GameInfo.name_banchoi_select = ev.Parameters.getInteger("b",0) + string.Empty;


		EsObject objectMess = ev.Parameters.getEsObject("p");//mesess co infor cua minh
		Util.Log ("thong tin cua minh");
		isPlaying=true;
		if(objectMess!=null){
			User.uuid = objectMess.getString ("5", string.Empty);
			User.userName = objectMess.getString ("u", string.Empty);
		}

		int i = ev.Parameters.getInteger ("16", 0); // gia tri la 1 la ban cho, 2 la ban dang choi, 3 la da ket thuc van
		int[] arrcard = null;
		EsObject[] arrPhom = null;
		EsObject[] infor = ev.Parameters.getEsObjectArray ("18");//list player

		//clear tat ca player
		_arrPlayers.Clear ();
		foreach (var item in arrPlayerView) {
			item.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().dealCardEnable = false;
			item.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().dealCardEnable = false;
			item.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().clearTuPhom ();
			item.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().clearTuPhom ();
		}
		int[] arrDa = null; // mang phom cua minh
		if (infor != null) {
			foreach (var item in infor) {//lap thong tin nguoi choi
				Player player = new Player ();
				player.uuid = item.getString ("5", string.Empty);
				player.userName = item.getString ("u", string.Empty);
				player.money = item.getString ("6", string.Empty);
				player.position = item.getInteger ("9", 4);
				player.isOwner = item.getBoolean ("11", false);
				player.avatar = "sg_avata";
				player.arrCardAn= item.getIntegerArray ("48", null);
				player.arrCardDanh= item.getIntegerArray ("49", null);
				player.arrCardHa= item.getIntegerArray ("52", null);
				player.isLaying = item.getBoolean ("iL", false);

				//chia phom
				if (User.uuid.Equals (player.uuid)) {//thong tin cua minh
					arrDa = item.getIntegerArray ("48", null);
					//chia bai 
					if (player.isLaying) {
						arrcard = item.getIntegerArray ("44", null);
					} else {
						arrcard = item.getIntegerArray ("20", null);
					}
					//chia phom
					arrPhom = item.getEsObjectArray ("46", null);
					if (player.isOwner && i == 3) {
						_btnBatDau.SetActive (true);
					}
				}
				_arrPlayers.Add (player);
			}
		}

		Util.Log ("Danh sach MOI " + _arrPlayers.Count);
		fillPosition ();

		//chia phom
		StartCoroutine(insertDropCatch ());
		isPlaying = true;
		if (arrcard != null) {
			Util.Log ("BAT FAU CHIA BAI ");
			List<int> arrFull = new List<int> ();
			int[] arrPhomInt = GetPhom (arrPhom);
			mePhom.GetComponent<TUPhom> ()._arrPhomKhiAn = arrPhomInt;
			arrFull.AddRange (arrPhomInt);
			List<int> arConTruPhom = new List<int> ();
			foreach (var item in arrcard) {
				arConTruPhom.Add (item);
			}
			if(arrFull.Count>0){
				foreach (var item in arrFull) {
					int numberCard = item;
					int index = arConTruPhom.Find (xx => xx == numberCard);
					arConTruPhom.Remove (index);
				}
			}
			arConTruPhom.Sort ();
			arrFull.AddRange (arConTruPhom);
			mePhom.GetComponent<TUPhom> ().clearTuPhom ();
			mePhom.GetComponent<TUPhom> ().insertNumber (arrFull.ToArray (),true);
			mePhom.GetComponent<TUPhom> ().toMauCardAnReconnect(arrDa);
			_btnSapXep.SetActive (true);
		} 
		EsObject newPlaye = ev.Parameters.getEsObject ("cP");
		if (newPlaye != null) {
			string uuid = newPlaye.getString ("5", string.Empty);
			foreach (var item in arrPlayerView) {
				item.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun=0;
			}
			GameObject ghe = getGheFromName (uuid);
			if (ghe != null) {
				StartCoroutine (drawTime (ghe,  ev.Parameters.getInteger("rmT",0)/1000));
			}
			//state :5 boc bai
			int state = newPlaye.getInteger ("pS", -1);
			if (uuid.Equals (User.uuid)) {
				if (state == 5) {
					_btnBoc.SetActive (true);
					_btnDanh.SetActive (false);
				} else if (state == 6) {
					_btnBoc.SetActive (false);

					if (i != 3) {
						_btnDanh.SetActive (true);
					}
				}
			}
		}
	}
	IEnumerator insertDropCatch(){
		yield return null;
		foreach (var item in _arrPlayers) {
			GameObject gheTemp=getGheFromName (item.uuid);
			if (gheTemp != null) {
				if (item.isLaying) {
					gheTemp.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom> ().insertNumber (item.arrCardHa, true);//gui la chi khi
				} else {
					if (!item.uuid.Equals (User.uuid)) {
						gheTemp.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom> ().insertNumber (item.arrCardAn, true);
					}
				}
				gheTemp.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom> ().arrNumberCards = item.arrCardDanh;
				gheTemp.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom> ().insertNumber (item.arrCardDanh, true);
			}
		}
	}
	IEnumerator drawTime(GameObject gheNGuoiDanh1,int time){
		yield return null;
		gheNGuoiDanh1.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = time;
	}

	void onPublicMessageEvent(PublicMessageEvent ev) {
		GameObject ghe = getGheFromName(ev.UserName);
		if (ghe != null) {
			ghe.GetComponent<playView> ().goTapChat.GetComponent<TapChat> ().setText(ev.Message);
		}
	}
	void onPrivateMessageEvent(PrivateMessageEvent ev) {
		Debug.Log("sadasda asda sdas"+ev.Message);
		if (ev.Message.Length > 6 && !ev.Message.Substring(0, 6).Equals("invite")) {
			goNotify.SetActive(true);
			lbNotify.text=ev.Message;
			float distanceTocenter=((UILabel)lbNotify.GetComponent<UILabel>()).width/2+500;
			lbNotify.GetComponent<TweenPosition>().from=new Vector3(distanceTocenter,0,0);
			lbNotify.GetComponent<TweenPosition>().to=new Vector3(-distanceTocenter,0,0);
			lbNotify.GetComponent<TweenPosition>().duration= 10* distanceTocenter /500;


			TuTimer.instance(goNotify).Begin(20);
			goNotify.GetComponent<TuTimer>().onFinish += onFinishNotify;
		}
	}
	void onFinishNotify(float timeDiff, GameObject goParent) {
		goNotify.GetComponent<TuTimer>().onFinish -= onFinishNotify;
		goNotify.SetActive(false);
	}
	public void inItUI(){
	}
	public void clickNapthe(){
				goQuitGame.SetActive (false);
		PelviRexNapThe.instance.setShow ();
	}
	public void clickVQGD(){
		btVqgd.GetComponent<BoxCollider> ().enabled = false;
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getItemLuckyCycle());
	}
	public void clickChat(){
		Util.Log ("clickChat ");
		goChat.SetActive (true);
	}
	public void donothing(){
		
	}
	public void sapXep(){
		mePhom.GetComponent<TUPhom> ().sapXepPhomWhenClickNut ();

	}
	public void batDau(){
		PelviRexLoadView.instance.showLoading ();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.startGame (GameInfo.zoneID,GameInfo.roomID));
	}
	public void danhBai(){//ok
		int[] temp= mePhom.GetComponent<TUPhom> ().getArrCardPush ();
		if (temp.Length > 1|| temp.Length==0) {
			PelviRexMess.instance.setText ("Chọn 1 quân bài để đánh.");
		} else {
			Util.Log ("Nhung con bai danh len "+temp.ToString());
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.danhBaiPhom(temp [0],GameInfo.zoneID,GameInfo.roomID));
		}
	}
	//Boc bai ok
	public void bocBai(){
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.bocBai (GameInfo.roomID,GameInfo.zoneID));
	}
	public void haBai(){
		int[] temp= mePhom.GetComponent<TUPhom> ().getArrCardPush ();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.haBai (GameInfo.roomID,GameInfo.zoneID,temp));
	}
	public void guiBai(){
		#if UNITY_WEBGL
		UI_WEBGL._console.Log("guiBai");
		#else
		Debug.Log("guibai");
		#endif
		int[] temp= mePhom.GetComponent<TUPhom> ().getArrCardPush ();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.guiBai (GameInfo.roomID,GameInfo.zoneID,temp));
	}
	public void U(){
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.uDi (GameInfo.roomID,GameInfo.zoneID));
	}
	public void AnBai(){
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.anBai (GameInfo.roomID,GameInfo.zoneID));
	}
	// bahh ok
	public void boLuot(){
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.boLuot (GameInfo.roomID,GameInfo.zoneID));
	}
	public void quytGame(){
		PelviRexLoadView.instance.showLoading ();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitGame (GameInfo.zoneID,GameInfo.roomID));
	}
	void onPluginMessageEvent (PluginMessageEvent ev){
		Util.Log ("onPluginMessageEvent  "+ev.Parameters.ToString());
		Util.Log ("PluginName  "+ev.PluginName);
		EsObject objectMess = ev.Parameters;
		string pluginName = ev.PluginName;
		int cmd = ev.Parameters.getInteger ("cmd", 7777);
		if (ev.PluginName.Equals ("LaGenteCore")) {
			if (ev.Parameters.getString ("l",null) != null && ev.Parameters.getString ("l").Equals ("ok")) {
				goSocket.GetComponent<PelviRexSocket> ().handleLoginAgain (ev);
				return;
			}
			if (cmd == 5) {
				Application.LoadLevel ("SelectZone");
				return;
			}
		}
		PelviRexLoadView.instance.hiddenLoading ();
		if (pluginName.Equals ("NodePlugin")) {
			handlePhom (ev);
		} else if (pluginName.Contains ("LuckyCyclePlugin")) {
			PelviRexLoadView.instance.hiddenLoading ();
			if (cmd == 706) {
				GameInfo.arrPacks = objectMess.getEsObjectArray ("packs");
				if (GameInfo.arrPacks != null) {
					btVqgd.GetComponent<BoxCollider> ().enabled = true;
					pf_VongQuayGiaiDen.SetActive (true);
				}
			} else if (cmd == 91) {
				if (!User.userName.Equals (ev.Parameters.getString ("u", string.Empty))) {
					goNotify.SetActive(true);
					lbNotify.text=ev.Parameters.getString ("m",string.Empty);
					float distanceTocenter=((UILabel)lbNotify.GetComponent<UILabel>()).width/2+500;
					lbNotify.GetComponent<TweenPosition>().from=new Vector3(distanceTocenter,0,0);
					lbNotify.GetComponent<TweenPosition>().to=new Vector3(-distanceTocenter,0,0);
					lbNotify.GetComponent<TweenPosition>().duration= 10* distanceTocenter /500;
					
					
					TuTimer.instance(goNotify).Begin(20);
					goNotify.GetComponent<TuTimer>().onFinish += onFinishNotify;
				}
			}
		}
	}

	void onGetPoker(PluginMessageEvent ev){
		isPlaying=true;
		_btnBatDau.SetActive (false);
		foreach (var item in arrPlayerView) {
			item.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().clearTuPhom ();
			item.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().clearTuPhom ();
		}
		Util.Log("BAT FAU CHIA BAI ");
		List<int> arrFull = new List<int> ();
		int[] arrPhomInt = GetPhom (ev.Parameters.getEsObjectArray ("46"));
		mePhom.GetComponent<TUPhom> ()._arrPhomKhiAn = arrPhomInt;
		arrFull.AddRange (arrPhomInt);
		int[] temp = ev.Parameters.getIntegerArray ("20");
		List<int> arConTruPhom = new List<int> ();
		foreach (var item in temp) {
			arConTruPhom.Add (item);
		}
		if(arrFull.Count>0){
			foreach (var item in arrFull) {
				int numberCard = item;
				int index = arConTruPhom.Find (xx => xx == numberCard);
				arConTruPhom.Remove (index);
			}
		}
		arConTruPhom.Sort ();
		arrFull.AddRange (arConTruPhom);
		mePhom.GetComponent<TUPhom> ().clearTuPhom ();
		StartCoroutine(delayDealCard(temp));
		if (Save.isSound) {
			playSound (13);
		}
		_btnSapXep.SetActive (true);
	}
	void playSound(int numberCard){
		if (numberCard > 0) {
			StartCoroutine (playSoundCard (numberCard));
		}
	}
	IEnumerator playSoundCard(int numberCard){
		yield return new WaitForSeconds (0.1f);
		title.GetComponent<AudioSource> ().Play ();
		numberCard --;
		playSound(numberCard);
	}
	void handlePhom(PluginMessageEvent ev){//xu ly cac logic danh phom
		int cmd = ev.Parameters.getInteger ("cmd", 7777);
		switch (cmd) {
		case 1://khong the bat dau
			string message =  ev.Parameters.getString ("4", string.Empty);
			if (!message.Equals (string.Empty)) {
				if (message.Equals ("9")) {
					PelviRexMess.instance.setText ("Không phải là chủ phòng !");
				} else if (message.Equals ("19")) {
					PelviRexMess.instance.setText ("Bàn đã đang chơi rồi !");
				} else if (message.Equals ("20")) {
					PelviRexMess.instance.setText ("Số người chơi không đủ bắt đầu !");
				}
			} else {
				onGetPoker (ev);
			}
			break;
		case 2://danh bai khong duoc
			string errorcode = ev.Parameters.getString ("4", string.Empty);
			if (!errorcode.Equals (string.Empty)) {
				if (errorcode.Equals ("3")) {
					PelviRexMess.instance.setText ("Bài đánh không đúng !");
				} else if (errorcode.Equals ("5")) {
					PelviRexMess.instance.setText ("Bài đánh trong phỏm !");
				} else if (errorcode.Equals ("12")) {
					PelviRexMess.instance.setText ("Chưa đến lượt !");
				} else if (errorcode.Equals ("23")) {
					PelviRexMess.instance.setText ("Quân bài đánh không thuộc giải cho phép !");
				}
			}  else {
				danhBaiThanhCong (ev);
			}
		
			break;
		case 3:
		
			string _bocCard =  ev.Parameters.getString ("4", string.Empty);
			if (!_bocCard.Equals (string.Empty)) {
				if (_bocCard.Equals ("7")) {
					PelviRexMess.instance.setText ("Bốc card không hợp lệ");
				}
			} else {
				bocBaiThanhCong (ev);
			}
			break;
		case 4://danh bai khong duoc
			PelviRexLoadView.instance.hiddenLoading ();
			onError (ev);
			break;
		case 5:
			Util.Log ("QUIT GAME");

			onQuitGame (ev);
			break;
		
		case 120://bi out ra
			int zoneID = ev.Parameters.getInteger ("1", 0);
			int roomId = ev.Parameters.getInteger ("2", 0);
			int zoneIDTemp = GameInfo.zoneID;
			int roomIDTemp = GameInfo.roomID;
			StartCoroutine(delayjoinGame(ev));
			break;
		case 121://khong the vao phong phat tiep ruoi len chu
			GameInfo.zoneIDOld = -1;
			GameInfo.roomIDOld = -1;
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1",0),ev.Parameters.getInteger("2",0)));
			break;	
		
		case 14://co nguoi roi phong
			Util.Log ("CO NGUOI ROI PHONG");
			PelviRexLoadView.instance.hiddenLoading ();
			foreach (var item in _arrPlayers) {
				if (item.uuid.Equals (User.uuid)) {
					item.money= User.money ;
					break;
				}
			}
			onPlayerLeaveRoom (ev);
			break;
		case 15://nguoi moi join phong
			Util.Log ("CO NGUOI JOIN PHONG");
			PelviRexLoadView.instance.hiddenLoading ();
			foreach (var item in _arrPlayers) {
				if (item.uuid.Equals (User.uuid)) {
					item.money= User.money ;
					break;
				}
			}
			onPlayerJoinRoom (ev);
			break;	
		
		case 16://kiem tra okko
			int valuc =  ev.Parameters.getInteger ("15");
			if (valuc == 2) {
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong (GameInfo.zoneID,GameInfo.roomID));
			} else if (valuc == 3) {
				//cho minh thanh chu ban neu thoat trong ban cho
				foreach (var item in _arrPlayers) {
					if (item.uuid == User.uuid && item.isOwner) {
						_btnBatDau.SetActive (true);
						_btnHabai.SetActive(false);
					}
				}
			}
			break;	
		case 19://bock card
			Util.Log ("BOC BAI THANH CONG");
			PelviRexLoadView.instance.hiddenLoading ();
			bocBaiThanhCong (ev);
			break;
		
		case 91:
			string un =  ev.Parameters.getString ("u", string.Empty);
			if (!User.userName.Equals (un)) {
				goNotify.SetActive(true);
				lbNotify.text=ev.Parameters.getString ("m",string.Empty);
				float distanceTocenter=((UILabel)lbNotify.GetComponent<UILabel>()).width/2+500;
				lbNotify.GetComponent<TweenPosition>().from=new Vector3(distanceTocenter,0,0);
				lbNotify.GetComponent<TweenPosition>().to=new Vector3(-distanceTocenter,0,0);
				lbNotify.GetComponent<TweenPosition>().duration= 10* distanceTocenter /500;
				
				
				TuTimer.instance(goNotify).Begin(20);
				goNotify.GetComponent<TuTimer>().onFinish += onFinishNotify;
			}
			break;
		
		case 93:
			handelePluginReconnect(ev);
			break;
		case 95:
			string userName = ev.Parameters.getString ("u", string.Empty);
			foreach (var item in _arrPlayers) {
				if (item.userName.Equals (userName)) {
					item.uuid = ev.Parameters.getString ("5",string.Empty); 
					break;
				}
			}
			break;	
		case 20: // chia phom
			Util.Log ("CHIA BAI");
			PelviRexLoadView.instance.hiddenLoading ();
			onGetPoker (ev);
			break;
		case 21://tin ho atao ban yeu cau chu phong set owner
			Util.Log ("CHU PHONG");
			PelviRexLoadView.instance.hiddenLoading ();
			onIsMastOwerRoom(ev);
			break;
			
		case 22://nguoi danh dau tien
			Util.Log ("NGUOI CO LUOT DANh");
			PelviRexLoadView.instance.hiddenLoading ();
			OnPlayerHaveIsTurn(ev,22);
			break;
			
		case 23://danh card
			Util.Log ("DANH BAI THANH CONG");
			danhBaiThanhCong(ev);
			break;	
			
		case 24://nguoi danh sau boc
			Util.Log ("NGUOI CO TURN BOC BAI");
			PelviRexLoadView.instance.hiddenLoading ();
			OnPlayerHaveIsTurn(ev,24);
			break;	
			
		case 27:
			Util.Log ("BAN TIN KET THUC VAN CHOI");
			PelviRexLoadView.instance.hiddenLoading ();
			onMatchEnd(ev);
			break;
		case 29:
			updateRoom(ev,29);
			break;	
		case 31:
			updateRoom(ev,31);
			break;	

		case 32://Ban remove
			Util.Log("XOA BAN");
			updateRoom(ev,32);
			break;
			
		case 46: // tin hieu chat chem
			Util.Log ("CHAT CHEM");
			PelviRexLoadView.instance.hiddenLoading ();
			onChatChem(ev);
			break;	
		case 47: // tin hieu cap nhat so tien  
			Util.Log ("Update Monery");
			if (ev.Parameters.getString ("5", string.Empty).Equals (User.uuid)) {
				User.money = ev.Parameters.getString ("6",string.Empty); ;
			}
			break;	
		case 60://tinh hieu an bai
			Util.Log ("TIN HIEU AN BAI");// 
			PelviRexLoadView.instance.hiddenLoading ();
			_btnDanh.SetActive(false);
			_btnAn.SetActive(true);
			_btnBoc.SetActive(true);
			_btnHabai.SetActive(false);
			break;	
		case 61://tin hieu mows phom
			Util.Log ("TIN HIEU MOM");// 
			PelviRexLoadView.instance.hiddenLoading ();
			break;	
			
		case 62://nguoi chi khi
			Util.Log ("NGUOI CHOI HA BAI");
			PelviRexLoadView.instance.hiddenLoading ();
			haBaiThanhCong(ev);
			break;	
		case 63: // tin bao chiac bai cac ngdi khac
			Util.Log ("AN BAI THANH CONG");
			PelviRexLoadView.instance.hiddenLoading ();
			anBaiThanhCong(ev);
			break;	
		case 64: //tin hieu phom
			Util.Log ("DANH SACH PHOM");
			PelviRexLoadView.instance.hiddenLoading ();
			onMeldPhom(ev);
			break;	
			
		case 65:// phai ha bai do ko ok
			Util.Log ("TÍN HIEU HA BAI");
			PelviRexLoadView.instance.hiddenLoading ();
			cotheHa(ev);
			_btnDanh.SetActive(true);
			_btnAn.SetActive(false);
			_btnBoc.SetActive(false);
			_btnHabai.SetActive(true);
			break;	

		case 67:
			Util.Log ("TÍN HIEU CHUYEN BAI");
			PelviRexLoadView.instance.hiddenLoading ();
			chuyenBai(ev);
			break;
		case 68:
			Util.Log ("TÍN HIEU U");
			PelviRexLoadView.instance.hiddenLoading ();
			cotheU(ev);
			break;
		case 69:
			Util.Log ("TÍN HIEU U");
			PelviRexLoadView.instance.hiddenLoading ();
			uThanhCong(ev);
			break;
		case 70:
			Util.Log ("TÍN Gui");
			PelviRexLoadView.instance.hiddenLoading ();
			cotheGui(ev);
			break;
		case 71:
			Util.Log ("Gui bai thanh cong");
			PelviRexLoadView.instance.hiddenLoading ();
			guiBaiThanhCong(ev);
			break;
		case 204: // an that bai
			string erran = ev.Parameters.getString ("4", string.Empty);
			if (!erran.Equals (string.Empty)) {
				if (erran.Equals("8")) {
					PelviRexMess.instance.setText ("Người ăn card không hợp lệ");
				}else if (erran.Equals ("6")) {
					PelviRexMess.instance.setText ("Ăn card không hợp lệ !");
				}
			} else {
				anBaiThanhCong(ev);
			}
			break;	
		case 205://san bai
			chuyenBai(ev);
			break;	
			// tinh hieu het van choi
		case 6:
			onMatchEnd(ev);		
			break;
		case 7: // ha bai loi
			string drop = ev.Parameters.getString ("4", string.Empty);
			if (!drop.Equals (string.Empty)) {
				if (drop.Equals("11")) {
					PelviRexMess.instance.setText ("Người chơi chưa đến lượt hạ phỏm");
				}else if (drop.Equals ("13")) {
					PelviRexMess.instance.setText ("Phỏm rỗng ,không hợp lệ !");
				} else if (drop.Equals ("14")) {
					PelviRexMess.instance.setText ("ĂPhỏm không hợp lệ !");
				} else if (drop.Equals ("15")) {
					PelviRexMess.instance.setText ("Con bài ăn vẫn ở trên bài !");
				}
			} else {
				haBaiThanhCong(ev);
			}
			break;
		case 10://tin hieu phai danh U
			cotheU (ev);
			break;	
		case 11://tin hieu phai danh Ha Bai
			cotheHa (ev);
			break;
		}
	}
	void updateRoom (PluginMessageEvent ev,int type) {
		if (type == 29) {
			int bettingPerBoard = ev.Parameters.getInteger ("3",0);
			for (int i = 0; i <  GameInfo.listBanTrongPhong.Count; i++) {
				EsObject ev1 =  GameInfo.listBanTrongPhong [i];
				if(ev1.getInteger("3")==bettingPerBoard){
					ev1.setInteger("4",ev.Parameters.getInteger ("4",0));
					GameInfo.listBanTrongPhong[i]=ev1;
					break;
				}
			}
		} else if (type == 32) {
			Util.Log("XOA BAN NHE");
			int bettingPerBoard = ev.Parameters.getInteger ("3");
			for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++) {
				EsObject ev1 = GameInfo.listBanTrongPhong [i];
				if (ev1.getInteger ("3") == bettingPerBoard) {
					GameInfo.listBanTrongPhong.Remove(ev1);
					break;
				}
			}
		}else if(type==31){
			EsObject ev1 =ev.Parameters.getEsObject("data");
			GameInfo.listBanTrongPhong.Add (ev1);
		}
	}
	void pushPhomLeft(int[] arrNumber){
		mePhom.GetComponent<TUPhom> ()._arrPhomKhiAn = arrNumber;
	}
	void fillPosition(){
		int positionIndex = 0;
		foreach (GameObject item in arrPlayerView) {
			item.GetComponent<playView> ().player=null;
		}
		foreach (var item in _arrPlayers) {
			#if UNITY_WEBGL
			UI_WEBGL._console.Log("nguyen "+item.position);
			#else
			Debug.Log ("nguyen "+item.position);
				#endif
			item.positionNew = item.position;
		}
		foreach (var item in _arrPlayers) {
			if (item.uuid.Equals (User.uuid)) {
				positionIndex = item.positionNew;
				break;
			}
		}
		int posInt = 0;
		if (positionIndex != 0) {
			posInt = arrPlayerView.Length - positionIndex;
			foreach (var item in _arrPlayers) {
				int newPosint = item.positionNew + posInt;
				if(newPosint>=arrPlayerView.Length){
					newPosint=newPosint-arrPlayerView.Length;
				}
				item.positionNew = newPosint;
			}
		}
		foreach (var item in _arrPlayers) {
			GameObject go = arrPlayerView [item.positionNew];
			go.GetComponent<playView>().player=item;

		}
	}
	IEnumerator delayjoinGame(PluginMessageEvent ev){
		yield return new WaitForSeconds (0.01f);
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1",0),ev.Parameters.getInteger("2",0)));
	}
	void Update () {
	}
	void onError(PluginMessageEvent ev){
		int error_code = ev.Parameters.getInteger ("ec", 0);
		switch (error_code) {
		case 10:
			PelviRexMess.instance.setText ("Chỉ chủ phòng mới được  thực hiện");
			break;
		case 11:
			PelviRexMess.instance.setText ("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
			break;
		case 12:
			PelviRexMess.instance.setText ("Người thắng không được bỏ lượt.");
			break;
		case 13:
			PelviRexMess.instance.setText ("Không đủ người chơi để bắt đầu");
			break;
		case 14:
			PelviRexMess.instance.setText ("Bàn chơi chưa sẵn sàng để bắt đầu");
			break;
		case 15:
			PelviRexMess.instance.setText ("Chưa đến lượt");
			break;
		case 16:
			PelviRexMess.instance.setText ("Bài đánh không hợp lệ.");
			break;
		case 20:
			PelviRexMess.instance.setText ("Không thể ăn bài.");
			break;
		case 21:
			PelviRexMess.instance.setText ("Hạ bài không hợp lệ..");
			break;
		}
	}
	void onQuitGame(PluginMessageEvent ev){
		Save.isBack = true;
		if (ev.Parameters.getString ("r", string.Empty).Equals("World")) {
			Application.LoadLevel ("SelectZone");
		} else {
			GameInfo.arrPhong = ev.Parameters.getEsObjectArray ("7");
			if (GameInfo.arrPhong != null) {
				if (GameInfo.listBanTrongPhong.Count != 0) {
					GameInfo.listBanTrongPhong.Clear ();
				}
				foreach (var item in GameInfo.arrPhong) {
					GameInfo.listBanTrongPhong.Add (item);}
				StartCoroutine (loadCoroutine ());
			}
		}
	}
	void onIsMastOwerRoom(PluginMessageEvent ev){
		string uuid = ev.Parameters.getString ("5", string.Empty);
		GameObject ghe = getGheFromName(uuid);
		if (ghe != null) {
			ghe.GetComponent<playView>().player.isOwner = true;
			ghe.GetComponent<playView>().imgOwner.SetActive (true);
		}
		if (uuid.Equals(User.uuid)&& !isPlaying) {
			_btnBatDau.SetActive (true);
			_btnHabai.SetActive(false);
		}
	}
	IEnumerator loadCoroutine() {
		level = "SelectRoom";
		Debug.Log ("Loading starts");
		async = Application.LoadLevelAsync (level);
		yield return 0;
		async.allowSceneActivation = true;
	}

	void cotheHaBai(PluginMessageEvent ev){//cho phep ha bai
		//show ui ha bai
		string uuid = ev.Parameters.getString ("9");
		if (uuid.Equals(User.uuid)) {
			mePhom.GetComponent<TUPhom>().pushPhom( ev.Parameters.getIntegerArray ("13"));
			_btnHabai.SetActive (true);
		}
	}
	void haBaiThanhCong(PluginMessageEvent ev){//hien tin hieu ha bai thanh cong

		int[] newArr = null;
		int[] arrTemp = null;
		EsObject objectMess = ev.Parameters;//mesess co infor cu nguoi danh
		string uuid = objectMess.getString ("5", string.Empty);//5 la uuid
		_btnHabai.SetActive (false);
		int[] arrPhom = objectMess.getIntegerArray ("48");//cho biet co phom hay ko

		EsObject[] arrDa = objectMess.getEsObjectArray ("46");//bo phom vua danh ra 38,39
		if (arrDa != null && arrDa.Length > 0) {
			newArr = arrDa [0].getIntegerArray ("47");
			if (arrDa.Length  > 1) {
				arrTemp = arrDa [1].getIntegerArray ("47");
			}
		}
		int newLength = newArr != null ? newArr.Length : 0;
		int[] arrInt = new int[newLength + (arrTemp != null? arrTemp.Length : 0)];
		if (newArr != null) {
			System.Array.Copy (newArr, arrInt, newArr.Length);
		}
		if (arrTemp != null) {
			System.Array.Copy (arrTemp, 0, arrInt, newLength, arrTemp.Length);

		}
		if (uuid.Equals (User.uuid)) {//la tin hieu cua minh
			GameObject ghe=arrPlayerView [0];
			List<GameObject> listcard=mePhom.GetComponent<TUPhom>().convertCardsPush(arrInt);
			foreach (var item in listcard) {
				item.GetComponent<TUCard> ().isDisTouch = true;
				item.GetComponent<UIDragDropItem> ().enabled = false;
			}
			mePhom.GetComponent<TUPhom> ().removeCardsPhom (listcard);
			ghe.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom> ().insertTuCard (listcard, false, false);
		} else {
			GameObject ghe = getGheFromName (uuid);
			if (ghe != null) {//card phom cua nguoi choi khac
				ghe.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom> ().insertNumberFromOther(arrInt, false,ghe.transform.localPosition,true);
				ghe.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom> ().toMauCardAnReconnect(arrPhom);
			}
		}
	}

	void chuyenBai(PluginMessageEvent ev){
		string player1 = ev.Parameters.getString ("54", string.Empty);
		string player2 = ev.Parameters.getString ("55", string.Empty);
		GameObject gheNGuoiDanhtiep = getGheFromName (player1);
		GameObject gheNguoiAn = getGheFromName (player2);
		int[] arrInt = new int[]{ev.Parameters.getInteger ("19", 0)};
		List<GameObject> arrcard =null;
		if (gheNGuoiDanhtiep != null) {
			arrcard = gheNGuoiDanhtiep.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().convertCardsPush (arrInt);
			gheNGuoiDanhtiep.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().removeCardsPush (arrInt);
		}
		if (gheNguoiAn != null) {
			gheNguoiAn.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().insertTuCard(arrcard,true,false);
		}
	}
	void bocBaiThanhCong(PluginMessageEvent ev){//hien thi tin hieu danh bai
		string player = ev.Parameters.getString ("5", string.Empty);//5 la uuid
		if (player.Equals(User.uuid)) {
			_btnDanh.SetActive (true);
			_btnBoc.SetActive(false);
			_btnAn.SetActive(false);
			int[] arrSo = new int[]{ev.Parameters.getInteger ("19", 0)};
			EsObject[] phomPlayer = ev.Parameters.getEsObjectArray ("46");
			#if UNITY_WEBGL
			UI_WEBGL._console.Log("die here");;
			#else
			Debug.Log("die here");
			#endif
			int[] _arrPhom = GetPhom (phomPlayer);
			mePhom.GetComponent<TUPhom> ()._arrPhomKhiAn = _arrPhom;
			mePhom.GetComponent<TUPhom> ().insertNumber(arrSo,true);
		} else {
			GameObject ghe =getGheFromName (player);
			GameObject goTemp=(GameObject)Instantiate(Resources.Load("card"));
			goTemp.GetComponent<TUCard>().nameCard="1b";
			goTemp.GetComponent<UISprite>().spriteName="1b";
			goTemp.GetComponent<TUCard>().distanceCard= 0;
			goTemp.GetComponent<UIButton>().normalSprite="1b";
			goTemp.transform.parent=this.gameObject.transform;
			goTemp.GetComponent<UISprite>().height=70;
			goTemp.GetComponent<UISprite>().width=40;

			goTemp.transform.localPosition=new Vector3(0,0,0);
			goTemp.transform.localScale=new Vector3(1,1,1);

			if (ghe != null) {
				
				TweenPosition.Begin(goTemp,0.2f,ghe.GetComponent<playView>().goPosition.transform.localPosition);
				
			}
			Destroy(goTemp,0.2f);
		}
		foreach (var item in arrPlayerView) {
			item.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun=0;
		}
		GameObject goWaitNGuoiJoin=getGheFromName (player);
		if(goWaitNGuoiJoin!=null){
			goWaitNGuoiJoin.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun=20;
		}
	}
	public int[] GetPhom(EsObject[] arrPhom){
		List<int> listAddAn=new List<int>();
		if (arrPhom != null) {
		foreach (var item in arrPhom) {
			int[] arr=item.getIntegerArray("47");
			foreach (var itemin in arr) {
				listAddAn.Add(itemin);
			}
		}
		}
		return listAddAn.ToArray ();
	}
	public void onMeldPhom(PluginMessageEvent ev){//hien thi danh sach phom
		EsObject[] arrPhom=ev.Parameters.getEsObjectArray("46");
		List<int> arrPhomInt=new List<int>();
		foreach (var item in arrPhom) {
			int[] arr=item.getIntegerArray("47");
			foreach (var itemin in arr) {
				arrPhomInt.Add(itemin);
			}
		}
		List<int> arrPhomListIntNew= new List<int>();
		foreach (var item in arrPhomInt) {
			if(!arrPhomListIntNew.Contains(item)){
				arrPhomListIntNew.Add(item);
			}
		}
		mePhom.GetComponent<TUPhom> ()._arrPhomKhiAn = arrPhomListIntNew.ToArray ();
		
	}
	int[] arrConBaiAn;
	void anBaiThanhCong(PluginMessageEvent ev){//hien thi an bai thanh cong
		_btnAn.SetActive(false);
		_btnBoc.SetActive(false);
		string uuid = ev.Parameters.getString ("5",string.Empty);
		string uuidPlayer = ev.Parameters.getString ("50",string.Empty);
		GameObject gheNGuoiChi = getGheFromName (uuid); //5 la uuid
		GameObject gheNguoiDanh = getGheFromName (uuidPlayer);

		arrConBaiAn = new int[]{ev.Parameters.getInteger ("19", 0)};
		
		if (uuid.Equals(User.uuid)) {
			
			_btnDanh.SetActive(true);
			int[] _arrPhom = GetPhom (ev.Parameters.getEsObjectArray ("46"));
			mePhom.GetComponent<TUPhom> ()._arrPhomKhiAn = _arrPhom;
			List<GameObject> arrcard=gheNguoiDanh.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().convertCardsPush(arrConBaiAn);
			if(arrcard.Count>0){
				gheNguoiDanh.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom> ().removeCardsPush(arrConBaiAn);
				mePhom.GetComponent<TUPhom> ().insertTuCard(arrcard,true,true);
			}else{
				mePhom.GetComponent<TUPhom> ().insertNumberFromOther(arrConBaiAn, true,gheNguoiDanh.GetComponent<playView>().goPosition.transform.localPosition,false);
			}
		
		} else {
			List<GameObject> arrcard=gheNguoiDanh.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom>().convertCardsPush(arrConBaiAn);
			if(arrcard.Count>0){
				gheNguoiDanh.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom> ().removeCardsPush(arrConBaiAn);
				gheNGuoiChi.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom>().insertTuCard(arrcard,false,true);
			}else{
				gheNGuoiChi.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom> ().insertNumberFromOther ( arrConBaiAn,false,gheNguoiDanh.GetComponent<playView>().goPosition.transform.localPosition,false);
			}
		}
	}
	void uThanhCong(PluginMessageEvent ev){//hien thi ha bai thanh cong
		isPlaying = false;
		_btnU.SetActive (false);
		_btnSapXep.SetActive(false);
		_btnBoc.SetActive(false);
		//hien thi phom
		int[] arrPhomDau = ev.Parameters.getIntegerArray("48");
		GameObject gheNguoiChi = getGheFromName(ev.Parameters.getString ("5",string.Empty));
		EsObject[] arrPhom=ev.Parameters.getEsObjectArray ("46");//bo phom vua danh ra 38,39
		int[] newArr = GetPhom (arrPhom);//lay pham moi
		if (ev.Parameters.getString ("5", string.Empty).Equals (User.uuid)) {
			
			List<GameObject> arrcard=mePhom.GetComponent<TUPhom>().convertCardsPush(newArr);
			mePhom.GetComponent<TUPhom> ().removeCardsPush (newArr);
			GameObject ghe=arrPlayerView[0];
			ghe.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom> ().insertTuCard (arrcard, false,false);
		} else {
			gheNguoiChi.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().insertNumberU(newArr,false,gheNguoiChi.transform.localPosition,false);
			gheNguoiChi.GetComponent<playView> ().goPhomCatch.GetComponent<TUPhom> ().toMauCardAnReconnect(arrPhomDau);
		}
	}

	void cotheU(PluginMessageEvent ev){//co the ban U di
		int[] arrPhomListIntNew = GetPhom (ev.Parameters.getEsObjectArray ("46"));
		
		float tieme = 0.5f;
		if (!isDanh) {
			tieme = 1.5f;
		}
		TuTimer.instance(this.gameObject).Begin(tieme);
		arrTemp=arrPhomListIntNew;
		gameObject.GetComponent<TuTimer>().onFinish += onFinishTuTimeU;
	}
	void cotheHa(PluginMessageEvent ev){//co the ban Ha di
		int[] arrPhomListIntNew = GetPhom (ev.Parameters.getEsObjectArray ("46"));
		TuTimer.instance(this.gameObject).Begin(0.5f);
		arrTemp=arrPhomListIntNew;
		gameObject.GetComponent<TuTimer>().onFinish += onFinishTuTime;
	}
	void cotheGui(PluginMessageEvent ev){//co the ban Gui di
		int[] arrPhomListIntNew = ev.Parameters.getIntegerArray ("45");
		if (arrPhomListIntNew != null) {
			arrTemp=arrPhomListIntNew;
			TuTimer.instance(this.gameObject).Begin(0.5f);
			gameObject.GetComponent<TuTimer>().onFinish += onFinishTuTimeGui;
		}
	}

	int[] arrTemp;
	
	void onFinishTuTimeU(float timeDiff, GameObject goParent) {
		gameObject.GetComponent<TuTimer>().onFinish -= onFinishTuTimeU;
		_btnU.SetActive(true);
		_btnDanh.SetActive(true);
		_btnHabai.SetActive(false);
		mePhom.GetComponent<TUPhom>().pushPhom (arrTemp);
	}
	void onFinishTuTimeGui(float timeDiff, GameObject goParent) {
		gameObject.GetComponent<TuTimer>().onFinish -= onFinishTuTimeGui;
		mePhom.GetComponent<TUPhom>().pushPhom (arrTemp);//chon phom trang mau

		_btnGuiBai.SetActive(true);
	}
	void onFinishTuTime(float timeDiff, GameObject goParent) {

		gameObject.GetComponent<TuTimer>().onFinish -= onFinishTuTime;
		_btnHabai.SetActive(true);
		mePhom.GetComponent<TUPhom>().pushPhom (arrTemp);
	}

	void onGuiBaiSauHabai(PluginMessageEvent ev){//cho phep ha bai
		_btnDanh.SetActive(true);
		//show ui ha bai
		int[] arrint = ev.Parameters.getIntegerArray ("19");
		if (arrint != null) {
			_btnHabai.SetActive (true);
			//dua len
			mePhom.GetComponent<TUPhom>().pushPhom (arrint);
		}

	}
	void guiBaiThanhCong(PluginMessageEvent ev){
		EsObject[] arrGui=ev.Parameters.getEsObjectArray ("57");
		foreach (var item in arrGui) {
			string player1=item.getString("54", string.Empty);
			string player2 = item.getString ("55", string.Empty);

			int[] arrInt = new int[1];
			arrInt [0] = item.getInteger ("19", 0);
			GameObject gheNGuoiDanhtiep = getGheFromName (player1);
			GameObject gheNguoiAn = getGheFromName (player2);

			if (player1.Equals(User.uuid)) {//la tin hieu cua minh
				_btnGuiBai.SetActive(false);
			List<GameObject> listcard=mePhom.GetComponent<TUPhom>().convertCardsPush(arrInt);
			mePhom.GetComponent<TUPhom> ().removeCardsPush (arrInt);
				gheNguoiAn.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom> ().insertTuCard (listcard, false, false);
		} else {
				gheNguoiAn.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom> ().insertNumberFromOther(arrInt, false, gheNGuoiDanhtiep.transform.localPosition,false);
			}
		
		}
	}
	void OnPlayerHaveIsTurn(PluginMessageEvent ev, int type){
		EsObject objectMess =ev.Parameters;
		string uuid = objectMess.getString ("5", string.Empty);

		if (!User.uuid.Equals (uuid)) {
			_btnDanh.SetActive (false);
			_btnAn.SetActive (false);
			_btnBoc.SetActive (false);
			_btnHabai.SetActive (false);
			if (type == 22) {
				GameObject gheNguoiChi = getGheFromName (uuid);
				GameObject fromTransform = (GameObject)Instantiate (Resources.Load ("card"));
				fromTransform.GetComponent<TUCard> ().nameCard = "gp_card_up";
				fromTransform.GetComponent<UISprite> ().spriteName = "gp_card_up";
				fromTransform.GetComponent<TUCard> ().distanceCard = 0;
				fromTransform.GetComponent<UIButton> ().normalSprite = "gp_card_up";
				fromTransform.transform.parent = this.gameObject.transform;
				fromTransform.GetComponent <UISprite> ().height = 70;
				fromTransform.GetComponent <UISprite> ().width = 45;
				fromTransform.transform.localPosition = new Vector3 (0, 0, 0);
				fromTransform.transform.localScale = new Vector3 (1, 1, 1);

				TweenPosition.Begin (fromTransform, 0.2f, gheNguoiChi.GetComponent<playView> ().goPosition.transform.localPosition);

				
				Destroy (fromTransform,.12f);
			}
		} else {
			switch (type) {
			case 22:
				_btnDanh.SetActive (true);
				_btnAn.SetActive (false);
				_btnBoc.SetActive (false);
				_btnHabai.SetActive (false);
				break;
			case 24:
				_btnDanh.SetActive (false);
				_btnAn.SetActive (false);
				_btnBoc.SetActive (true);
				_btnHabai.SetActive (false);
				break;
			}
		}

		foreach (var item in arrPlayerView) {
			item.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun=0;
		}
		GameObject goWaitNGuoiJoin=getGheFromName (uuid);
		if(goWaitNGuoiJoin!=null){
			goWaitNGuoiJoin.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun=20;
		}
	}
	void onNguoiDuocDanhDauTien(PluginMessageEvent ev){//nguoi chioi danh dau tien
		string uuid = ev.Parameters.getString ("5",string.Empty);
		if (uuid.Equals (User.uuid)) {
			_btnDanh.SetActive (true);
			_btnAn.SetActive (false);
			_btnBoc.SetActive (false);
			_btnHabai.SetActive (false);
		} else {
			_btnDanh.SetActive (false);
			_btnAn.SetActive (false);
			_btnBoc.SetActive (false);
			_btnHabai.SetActive (false);
		}
		foreach (var item in arrPlayerView) {
			item.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun=0;
		}
		GameObject goWaitNGuoiJoin=getGheFromName (uuid);
		if(goWaitNGuoiJoin!=null){
			goWaitNGuoiJoin.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun=20;
		}
	}
	void onGetMucCuocKhiTaoBan(PluginMessageEvent messEvent){
	}
	void onNguoiDuocDanh(PluginMessageEvent ev){
		EsObject objectMess =ev.Parameters;
		int donghe = objectMess.getInteger ("40");
		string uuid = ev.Parameters.getString ("9");
		if (User.uuid.Equals(uuid)) {
			_btnBoc.SetActive(true);
			if (donghe == 1) {
				_btnAn.SetActive (true);
			} else {
				_btnAn.SetActive (false);
			}
		} else {
			_btnBoc.SetActive(false);
			_btnAn.SetActive(false);
		}
		foreach (var item in arrPlayerView) {
			item.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun=0;
		}
		GameObject goWaitNGuoiJoin=getGheFromName (uuid);
		if(goWaitNGuoiJoin!=null){
			goWaitNGuoiJoin.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun=20;
		}
	}

	
	public void onListPlayerPhom(PluginMessageEvent ev){
 
		EsObject[] infor = ev.Parameters.getEsObjectArray ("18");
		List<Player> _arrPlayerTemp = new List<Player>();
		for (int i = 0; i < infor.Length; i++) {
			EsObject _ObjectTemp=(EsObject) infor[i];
			Player _Player = new Player ();
			_Player.uuid = _ObjectTemp.getString ("5",string.Empty);
			_Player.userName =_ObjectTemp.getString ("u",string.Empty);
			_Player.money = _ObjectTemp.getString ("6",string.Empty);
			_Player.position = _ObjectTemp.getInteger ("9",0);
			_Player.isOwner = _ObjectTemp.getBoolean ("11",false); 
			_Player.avatar = "sg_avata";
			_arrPlayerTemp.Add (_Player);
		}
		_arrPlayers = _arrPlayerTemp;
		fillPosition ();
	}
	bool isNotFour(Player n,Player m){
		return (n!=m);
	}
	void onLeveRoom(LeaveRoomEvent ev){
		Util.Log ("RUN LEVE ROM " + Application.loadedLevelName);
	}
	void onPlayerJoinRoom(PluginMessageEvent ev){//co nguoi join_room
		EsObject objectMess=ev.Parameters;
		Player _Player = new Player ();
		_Player.uuid = objectMess.getString ("5",string.Empty);
		_Player.userName =objectMess.getString ("u",string.Empty);
		_Player.money = objectMess.getString ("6",string.Empty);
		_Player.position = objectMess.getInteger ("9",4);
		_Player.isOwner = objectMess.getBoolean ("11",false);
		_Player.avatar = "sg_avata";
		_arrPlayers.Add (_Player);
		foreach (var item in _arrPlayers) {
			#if UNITY_WEBGL
			UI_WEBGL._console.Log("new:"+item.position+"new:"+item.positionNew);
			#else
			Debug.Log ("new:"+item.position+"new:"+item.positionNew);
				#endif
		}
		fillPosition ();
	}
	void onPlayerLeaveRoom(PluginMessageEvent ev){//co nguoi roi phong
		#if UNITY_WEBGL
		UI_WEBGL._console.Log("co nguoi roi phong");;
		#else
		Util.Log ("co nguoi roi phong");
			#endif
		string uuid = ev.Parameters.getString ("5",string.Empty);
		GameObject ghe = getGheFromName(uuid);
		if (uuid.Equals (User.uuid)) {
			PelviRexLoadView.instance.showLoading ();
		} 
		else {
			if(ghe != null) {
				ghe.GetComponent<playView> ().player = null;
				ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
				ghe.GetComponent<playView>().goPhomCatch.GetComponent<TUPhom> ().clearTuPhom ();
				ghe.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom> ().clearTuPhom ();
				foreach (var item in _arrPlayers) {
					if (item.uuid.Equals(uuid)) {
						_arrPlayers.Remove(item);
						break;}
				}
			}
		}
	}
	void danhBaiThanhCong(PluginMessageEvent ev){//hien thi tin hieu danh bai
		if (Save.isSound) {
			mePhom.GetComponent<AudioSource> ().Play ();
		}
		isDanh = true;
		string uuid = ev.Parameters.getString ("5", string.Empty);//5 la uuid
		GameObject ghe = getGheFromName(uuid);
		if (ghe != null) {
			ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
			int[] arrInt = new int[]{ev.Parameters.getInteger ("19", 0)};
			if (uuid.Equals(User.uuid)) {
				_btnU.SetActive (false);
				_btnGuiBai.SetActive (false);
				_btnDanh.SetActive (false);
				_btnHabai.SetActive (false);
				
				
				List<GameObject> listcard=mePhom.GetComponent<TUPhom>().convertCardsPush(arrInt);
				foreach (var item in listcard) {
					item.GetComponent<TUCard> ().isDisTouch = true;
					item.GetComponent<UIDragDropItem> ().enabled = false;
				}
				mePhom.GetComponent<TUPhom> ().removeCardsPush (arrInt);
				
				GameObject ghes=arrPlayerView[0];
				ghes.GetComponent<playView>().goPhomDrop.GetComponent<TUPhom> ().insertTuCard (listcard, false, false);
			} else {
				ghe.GetComponent<playView> ().goPhomDrop.GetComponent<TUPhom> ().insertNumberFromOther(arrInt, false,ghe.transform.localPosition,false);
			}
		}
	}
	
	GameObject getGheFromName(string uuid){
		foreach (var item in arrPlayerView) {
			if (item.GetComponent<playView> ().player != null) {

				if (item.GetComponent<playView> ().player.uuid.Equals (uuid)) {
					return item;
				}
			}
		}
		return null;
	}

	void onMatchEnd(PluginMessageEvent ev){
			isDanh = false;
		EsObject objectMess = ev.Parameters;
		goKetQuaVIew.SetActive (true);
		_btnDanh.SetActive (false);
		_btnBoc.SetActive(false);
		_btnHabai.SetActive (false);
		_btnAn.SetActive (false);
		_btnGuiBai.SetActive (false);
		_btnU.SetActive (false);
		isPlaying = false;
		foreach (var item in arrPlayerView) {
			item.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun=0;
		}
		int typeValue=objectMess.getInteger("41",1);
		EsObject[] arrCLient = ev.Parameters.getEsObjectArray ("18");
		KetQuaValue[] arrKetQua = new KetQuaValue[arrCLient.Length];
		for (int i =0; i<arrCLient.Length; i++) {
			EsObject _ObjectTemp=(EsObject) arrCLient[i];
			KetQuaValue iKetquaValue=new KetQuaValue();
			iKetquaValue.userName = _ObjectTemp.getString ("u",string.Empty); // ten ng choi
			string valueMonery=_ObjectTemp.getString ("40",string.Empty);
			string playerStatus = string.Empty;
			int last=_ObjectTemp.getInteger("42",1);

			int scores=_ObjectTemp.getInteger("53",100);
			switch (last) {
			case 0:
				if(typeValue!=2&&typeValue!=3&&typeValue!=4){
				playerStatus = "Móm";
				}
				break;
			case 1://nhat cuoc
				if(typeValue==1){
					playerStatus = "Nhất";
				}else if(typeValue==2){
					playerStatus = "Ù";
				}else if(typeValue==3){
					playerStatus = "Ù Đền";
				}else if(typeValue==4){
					playerStatus = "Ù Khan";
				}
				break;
			case 2:
				playerStatus = "Nhì";
				break;
			case 3:
				playerStatus = "Ba";
				break;
			case 4://dut cuoc
				playerStatus = "Bét";
				break;
			}
			iKetquaValue.status = playerStatus;
			if(last!=0&&(typeValue!=2&&typeValue!=3&&typeValue!=4)){
			iKetquaValue.score=scores+" Điểm";
			}
			iKetquaValue.money = Save.convertMoney (valueMonery);
			iKetquaValue.arrCard = _ObjectTemp.getIntegerArray ("44");
			arrKetQua[i]=iKetquaValue;

			Player player= getPlayer( _ObjectTemp.getString ("5",string.Empty));
			if (player!= null) {
				player.uuid = _ObjectTemp.getString ("5",string.Empty);
				player.userName = _ObjectTemp.getString ("u",string.Empty);
				player.money = _ObjectTemp.getString ("6",string.Empty);
				player.isOwner = _ObjectTemp.getBoolean ("11",false);
				GameObject ghe = getGheFromName(player.uuid);
				if (ghe != null) {
					ghe.GetComponent<playView>().player = player;
					string _value=_ObjectTemp.getString ("40", string.Empty);
					ghe.GetComponent<playView> ().setTextChat (_value.Contains("-")? Save.convertMoney(_value) : "+"+Save.convertMoney(_value));
					if (ghe!=null) {
						GameObject goTextChat=ghe.GetComponent<playView> ().textChat;
						if(_value.Contains("-")){
							goTextChat.GetComponent<UILabel>().color=new Color(1,194F/255.0f,0);
						}else{
							goTextChat.GetComponent<UILabel>().color=new Color(1,0,0,1);
						}

						goTextChat.transform.localPosition=new Vector3  (goTextChat.transform.localPosition.x,0,0);
						goTextChat.GetComponent<UILabel>().alpha=0.5F;
						TweenAlpha.Begin(goTextChat,2,1);
						if (_ObjectTemp.getString ("5", string.Empty).Equals(User.uuid)) {
							User.money =_ObjectTemp.getString ("6", string.Empty);
							Vector3 audr = goTextChat.transform.localPosition;
							TweenPosition.Begin(goTextChat,2 , new Vector3(audr.x, 70 , 0));

						} else {
							Vector3 audr = goTextChat.transform.localPosition;
							TweenPosition.Begin(goTextChat,2 , new Vector3(audr.x, 90 , 0));

						}
					}
				}
			}
			
		}
		for (int i = 0; i < arrKetQuaView.Length; i++) {
			GameObject temp=arrKetQuaView[i];
			Util.Log("ket qua "+ temp.name);
			if (i < arrCLient.Length) {
				temp.SetActive(true);
				temp.GetComponent<KetQua>().ketquaValue=arrKetQua[i];
			} else {
				arrKetQuaView[i].SetActive(false);
			}
		}
		isPlaying = false;
		if (isTudongthoat) {
			StartCoroutine (delayAutoOut ());
		}
	}

	IEnumerator delayAutoOut(){
		yield return new WaitForSeconds(2.5F);
		if (!isPlaying) {
			quytGame ();
		}
	}
	Player getPlayer(string uuid){
		Player playerTemp = null;
		foreach (Player item in _arrPlayers) {
			if (item.uuid.Equals(uuid)) {
				playerTemp=item;
				break;	 
			}		
		}
		return playerTemp;
	}
	/*
	 * tu dong thoat cham dut van choi
	 */
	public void autoOut(){
		isTudongthoat = !isTudongthoat;
		if (!isTudongthoat) {
			btnAuto.GetComponent<UIButton>().normalSprite="pp_thoat_auto_off";
		} else {
			btnAuto.GetComponent<UIButton>().normalSprite="pp_thoat_auto_on";
		}
	}
	/**
	 * hien thi cac chay chem 
	 **/
	void onChatChem(PluginMessageEvent ev){
		EsObject objectMess = ev.Parameters;
		string uuidBechat = objectMess.getString ("38", string.Empty);
		string uuidChat = objectMess.getString ("37", string.Empty);
		string valueChat = objectMess.getString ("39", string.Empty);
		string valueBechat = objectMess.getString ("40", string.Empty);
		foreach (Player item in _arrPlayers) {
			if (item.uuid.Equals (uuidChat)) {
				GameObject ghe = getGheFromName (uuidChat);
				if (ghe != null) {
					item.money=(System.Convert.ToInt32(item.money)+System.Convert.ToInt32(valueChat))+"";
					ghe.GetComponent<playView> ().player = item;
					ghe.GetComponent<playView> ().setTextChat ("+" + Save.convertMoney (valueChat));
					if (ghe!=null) {
						GameObject goTextChat=ghe.GetComponent<playView> ().textChat;
						goTextChat.GetComponent<UILabel>().color=new Color(1,0,0,1);
						goTextChat.transform.localPosition=new Vector3  (goTextChat.transform.localPosition.x,0,0);
						goTextChat.GetComponent<UILabel>().alpha=0.5F;
						TweenAlpha.Begin(goTextChat,2,1);
						if (uuidChat.Equals(User.uuid)) {
							User.money = item.money;
							Vector3 audr = goTextChat.transform.localPosition;
							TweenPosition.Begin(goTextChat,2 , new Vector3(audr.x, 70 , 0));
						} else {
							Vector3 audr = goTextChat.transform.localPosition;
							TweenPosition.Begin(goTextChat,2 , new Vector3(audr.x, 90 , 0));
						}
					}
				}
			}
			if (item.uuid.Equals (uuidBechat)) {
				GameObject ghe = getGheFromName (uuidBechat);
				if (ghe != null) {
					item.money=(System.Convert.ToInt32(item.money)-System.Convert.ToInt32(valueBechat))+"";
					ghe.GetComponent<playView> ().player = item;
					ghe.GetComponent<playView> ().setTextChat ("-" + Save.convertMoney (valueBechat));
					if (ghe!=null) {
						GameObject goTextChat=ghe.GetComponent<playView> ().textChat;
						goTextChat.GetComponent<UILabel>().color=new Color(1,194F/255.0f,0);
						goTextChat.transform.localPosition=new Vector3  (goTextChat.transform.localPosition.x,0,0);
						goTextChat.GetComponent<UILabel>().alpha=0.5F;
						TweenAlpha.Begin(goTextChat,2,1);
						if (uuidBechat.Equals(User.uuid)) {
							User.money = item.money;
							Vector3 audr = goTextChat.transform.localPosition;
							TweenPosition.Begin(goTextChat,2 , new Vector3(audr.x, 70 , 0));
						} else {
							Vector3 audr = goTextChat.transform.localPosition;
							TweenPosition.Begin(goTextChat,2 , new Vector3(audr.x, 90 , 0));
						}
					}
				}
			} 
		}
	}
	/*
	 * dam bao ket noi khi thoat game 
	 */
	void OnDestroy(){
		if (goSocket != null) {
			Util.Log("HUY BEN CUA CHU "+Application.loadedLevelName);
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= onPluginMessageEvent;
			goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent -= onPrivateMessageEvent;
			goSocket.GetComponent<PelviRexSocket> ().MyPublicMessageEvent -= onPublicMessageEvent;

		}
	}
	/// <summary>
	/// hàm click thông báo thoát hay không
	/// </summary>
	public void clickThoatHayKo(){
		Util.Log ("clickThoatHayKo ");
		goQuitGame.SetActive (false);
		goThoatHayKo.SetActive (true);
	}
	public void clickQuitGame(){
		Util.Log ("click Quit Game ");
		goQuitGame.SetActive (true);
	}
	//========================= VONG_QUAY_GIAI_DEN =====================
	public GameObject pf_VongQuayGiaiDen;
	public GameObject goPoolCards;
	public GameObject btVqgd;
	public AsyncOperation async;
	public string level;
	public GameObject goThoatHayKo;
}
