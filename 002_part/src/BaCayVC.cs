/*
 * Drives the table screen for a three-card game: it reads server messages from the PelviRexSocket
 * component, keeps the list of people at the table, shows them in seat views and deals or reveals
 * cards through TUPhom components. Start subscribes three socket events, and OnDestroy removes the
 * same three. Plugin messages pass through onPluginMessageEvent into handleBaCay, which switches
 * on the "cmd" integer and hands each case to a handler. Handlers that change membership rebuild
 * or edit _arrPlayers and then call fillPosition. That order matters, because getGheFromName finds
 * a seat only through the player already assigned to a seat view. Static GameInfo and User fields
 * carry the player list, room ids, table list and local identity between this screen and others.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Electrotank.Electroserver5.Api;



public class BaCayVC : MonoBehaviour {
	string banker = string.Empty;
	/// <summary>
	/// People shown at the table, players and watchers alike. After Start, a reconnect or cmd 901
	/// it is the same List object as GameInfo.arrPlayer, so adding or removing entries here also
	/// changes that static list.
	/// </summary>
	List<Player> _arrPlayers ;
	/// <summary>
	/// Seat views, each with a playView component. After fillPosition, index 0 holds the local
	/// player whenever the local uuid is in _arrPlayers.
	/// </summary>
	public GameObject[] arrPlayerView;
	/// <summary>
	/// Bet amount stepped by giamTien and tangTien in multiples of _betBaseMoney (1x, 2x, 3x, 5x).
	/// Start and onMatchEnd reset it to the base.
	/// </summary>
	long moneyBet;
	/// <summary>
	/// Toggled by autoOut. When set, onMatchEnd quits after a delay and onResetMatch quits at once.
	/// </summary>
	bool isTudongthoat = false;
	/// <summary>
	/// Set when cards are dealt and cleared at match end or reset. delayAutoOut checks it, so a
	/// round that starts during the 2.5 s wait cancels the automatic quit.
	/// </summary>
	bool isPlaying = false;
	public GameObject btnAuto;
	GameObject goSocket;
	public GameObject goNotify;
	public UILabel lbNotify;
	public GameObject goQuitGame,goUserInfor, mePhom, goKetQuaVIew,btn_LatBai;
	public long _betBaseMoney;
	long moneyMin;
	public GameObject goClock;
	public UILabel lblClock;
	bool isEnbleKCVsDD = false;
	/// <summary>
	/// Server seat number of the local user. fillPosition leaves the previous value in place when
	/// the local uuid is not in the list.
	/// </summary>
	int myPositon;
	/// <summary>
	/// Countdown driven by Update: timeClock holds whole seconds left and intevalTime the seconds
	/// until the next tick.
	/// </summary>
	bool isActiveClock;
	float timeClock;
	List<Player> arrPlayer;
	float intevalTime = 1f;

	public void onClickSettings()
	{
		PelviRexSetting.instance.setShow(gameObject);
	}

	/// <summary>
	/// Collects the parameters of onDiDemSuccess messages whose type is 0. Start creates it.
	/// </summary>
	List<EsObject> listDiDem;
	public GameObject title, hotline, gameState, _btnchat;

	void Start () {
		// All setup and socket subscription run only when no level is loading. The
		// reconnect-or-timer branch below runs either way.
		if(!Application.isLoadingLevel) {
			PelviRexMess.instance.addTo(gameObject);
			PelviRexLoadView.instance.hiddenLoading();
			PelviRexNapThe.instance.addTo(gameObject);
			listDiDem = new List<EsObject>();
			_betBaseMoney = GameInfo.minbet;
			Debug.Log("so tien la "+ _betBaseMoney);
			if(User.charing.Equals("0")) {
				_btnchat.SetActive(false);
			}
			goUserInfor.transform.localPosition = new Vector3(0,0,0);
			goUserInfor.SetActive(false);
			goQuitGame.SetActive(false);
			goSocket = GameObject.Find("PelviRexSocket");
    		// Each handler added here is removed in OnDestroy with an equal delegate (same target
    		// and method), which is what lets the -= succeed.
    		goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
	      	goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);
	      	goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent += new PelviRexSocket.DelegatePublicMessageEvent(onPublicMessageEvent);
			  // The player list must be in place before fillPosition, which maps every entry to a
			  // seat view.
			  _arrPlayers = GameInfo.arrPlayer;
			fillPosition();
			inItUI();
			btn_LatBai.SetActive(false);
			moneyBet = _betBaseMoney;
			foreach (GameObject itemView in arrPlayerView )
			{
				itemView.GetComponent<playView>().goMoneyBet.SetActive(false);
				itemView.GetComponent<playView>().rankOfHand.SetActive(false);
			}

		}

		Util.Log("GAME STATE TRONG GAME LA " + GameInfo.gameState);
		// On reconnect, the saved event is replayed once and then cleared, so a later scene load
		// does not replay it again.
		if(User.isReconnect) {
			if(GameInfo.evReconnect != null) {
				handelePluginReconnect(GameInfo.evReconnect);
			}
			GameInfo.evReconnect = null;
		}


		else {
			// Otherwise a one-second TuTimer is started on this object, and onFinishChiaBai is
			// hooked to its finish event to deal cards to seats already in a round.
			TuTimer.instance(gameObject).Begin(1f);
			gameObject.GetComponent<TuTimer>().onFinish += new TuTimer.Finish(onFinishChiaBai);
		}
	}

	public void clickNapthe() {
		goQuitGame.SetActive(false);
		PelviRexNapThe.instance.setShow();
	}

	/// <summary>
	/// Rebuilds the whole table from a reconnect message (also reached through cmd 93). Entries
	/// from "pP" and then "wP" go into one new list, which becomes GameInfo.arrPlayer and
	/// _arrPlayers. Seats are then refilled, the local hand comes back from "p"."20", and every
	/// other seat gets three cards.
	/// </summary>
	void handelePluginReconnect(PluginMessageEvent ev ) {
		int [] cardsCuaTao = null;
		int roomid = ev.Parameters.getInteger("16",0);
		title.GetComponent<UILabel>().text = "Ba_Cây_"+ev.Parameters.getInteger("b",0).ToString();
		GameInfo.name_banchoi_select =ev.Parameters.getInteger("b",0).ToString();
		EsObject itemPromaster = ev.Parameters.getEsObject("p",null);
		if(itemPromaster != null) {
			// The local identity is restored before fillPosition, so the seat rotation uses the
			// uuid from this message.
			User.uuid = itemPromaster.getString("5",string.Empty);
			User.userName = itemPromaster.getString("u",string.Empty);
			cardsCuaTao = itemPromaster.getIntegerArray("20",null);
		}
		

		EsObject[] arrPlayers = ev.Parameters.getEsObjectArray("pP",null);
		arrPlayer = new List<Player>();
		if(arrPlayers != null) {
			for(int i = 0; i < arrPlayers.Length; i++) {
				EsObject itemPromes = arrPlayers[i];
				Player objNguoiChoi = new Player();
				objNguoiChoi.uuid = itemPromes.getString("5",string.Empty);
				objNguoiChoi.userName = itemPromes.getString("u",string.Empty);
				objNguoiChoi.money = itemPromes.getString("6",string.Empty);
				objNguoiChoi.position = itemPromes.getInteger("9",0);
				objNguoiChoi.currentBet = itemPromes.getString("cB",string.Empty);
				objNguoiChoi.isOwner = itemPromes.getBoolean("11",false);
				arrPlayer.Add(objNguoiChoi);
			}
		}
		// Watchers are parsed with the same keys and appended to the same list, so fillPosition
		// gives them seats too.
		EsObject[] arrWatcher = ev.Parameters.getEsObjectArray("wP",null);
		if(arrWatcher != null) {
			for(int i = 0; i < arrWatcher.Length; i++) {
				EsObject itemPromes = arrWatcher[i];
				Player objNguoiChoi = new Player();
				objNguoiChoi.uuid = itemPromes.getString("5",string.Empty);
				objNguoiChoi.userName = itemPromes.getString("u",string.Empty);
				objNguoiChoi.money = itemPromes.getString("6",string.Empty);
				objNguoiChoi.position = itemPromes.getInteger("9",0);
				objNguoiChoi.currentBet = itemPromes.getString("cB",string.Empty);
				objNguoiChoi.isOwner = itemPromes.getBoolean("11",false);
				arrPlayer.Add(objNguoiChoi);
			}
		}
		GameInfo.arrPlayer = arrPlayer;
		_arrPlayers = GameInfo.arrPlayer;
		fillPosition();
		if(cardsCuaTao != null) {
			// With dealing turned off, the cards are placed through insertNumber instead of the
			// dealCard call used by a normal deal.
			mePhom.GetComponent<TUPhom>().dealCardEnable = false;
			mePhom.GetComponent<TUPhom>().clearTuPhom();
			mePhom.GetComponent<TUPhom>()._isBaCay = true;
			mePhom.GetComponent<TUPhom>().arrNumberCards = cardsCuaTao;
			mePhom.GetComponent<TUPhom>().arrCardNuberBaCay = cardsCuaTao;
			mePhom.GetComponent<TUPhom>().insertNumber(cardsCuaTao,true);
		}
		foreach (Player item in _arrPlayers) {
			if(!item.uuid.Equals(User.uuid)) {
				GameObject Ghe = getGheFromName(item.uuid);
				if(Ghe == null) continue;
				// Only the local hand is read from the message. Each other seat is given the fixed
				// array {1,2,3}.
				int [] mangBaqui = new int[]{1,2,3};
				Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCardEnable = false;
				Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = mangBaqui;
				Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
				Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = true;
				Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().insertNumber(mangBaqui,false);
			}
		}
	}
	
	/// <summary>
	/// Runs once after the one-second timer from Start. It deals three cards to every other player
	/// flagged isPlayingPlayer, and only when GameInfo.gameState equals one of the two in-progress
	/// status texts.
	/// </summary>
	void onFinishChiaBai( float timeDiff, GameObject goParent) {
		// The handler removes itself first, so later finishes of the same timer do not deal again.
		gameObject.GetComponent<TuTimer>().onFinish -= new TuTimer.Finish(onFinishChiaBai);
		if(GameInfo.gameState.Equals("Bàn đang chơi.")
		   |GameInfo.gameState.Equals("Bàn chơi đang kết thúc."))
		{
			Util.Log("RUN CHIA BAI DA CO CHO THANG KHAC ");
			foreach (Player item in _arrPlayers) {
				if(!item.uuid.Equals(User.uuid))
				{
					if(item.isPlayingPlayer) {
						GameObject userview = getGheFromName(item.uuid);
						if(userview != null) {
							GameObject Ghe = getGheFromName(item.uuid);
							int [] cards = new int[]{1,2,3};
							Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = cards;
							Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
							Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = true;
							userview.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().isMauBinh = true;
							Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCard();
							if(Ghe != null) {
								Ghe.GetComponent<playView>().hideRankOfHand();
							}
						}
					}
				}
			}
		}

		else {
			Util.Log("KHONG CHIA BAI NHE");
		}
	}

	/// <summary>
	/// Prepares the table UI. The chat panel is moved under this object at the origin with unit
	/// scale and hidden, and the title and hotline labels are filled from GameInfo and User. The
	/// first child of the quit panel is hidden when User.charing is "-1".
	/// </summary>
	public void inItUI() {
		PelviRexMess.instance.addTo(gameObject);
		PelviRexLoadView.instance.addTo(gameObject);
		goClock.SetActive(false);
		goChat.transform.parent = gameObject.transform;
		goChat.transform.localPosition = new Vector3(0, 0, 0);
		goChat.transform.localScale = new Vector3(1, 1, 1);
		goChat.SetActive(false);
		title.GetComponent<UILabel>().text = ("Ba_Cây_"+GameInfo.name_banchoi_select);
		hotline.GetComponent<UILabel>().text = "HỖ TRỢ : " + User.numberSupport;
		gameState.GetComponent<UILabel>().text = string.Empty;
		if(User.charing.Equals("-1")) {
			goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only shows the loading overlay. onPluginMessageEvent hides it when the next plugin message
	/// arrives.
	/// </summary>
	public void cuocLoL() {
		PelviRexLoadView.instance.showLoading();
	}

	public void didem() {
	}

	public void kecua() {
	}
	public void batDau() {
		PelviRexLoadView.instance.showLoading();
	}
	
	/// <summary>
	/// Hides the reveal button and turns over the local cards.
	/// </summary>
	public void latBai() {
		btn_LatBai.SetActive(false);
		mePhom.GetComponent<TUPhom>().latbaiAll();
	}

	public void danhBai () {
		int [] arrCard = mePhom.GetComponent<TUPhom>().getArrCardPush();
		Debug.Log("Nhung con bai danh len " + arrCard);
	}

	/// <summary>
	/// Steps the bet down by one base unit, skipping 4x and never going below the base. With a base
	/// of 100: 500 gives 400, which becomes 300; 100 gives 0, which is clamped to 100.
	/// </summary>
	public void giamTien () {
		moneyBet = moneyBet - _betBaseMoney;
		if(moneyBet == 4 * _betBaseMoney) {
			moneyBet = 3 * _betBaseMoney;
		}
		if(moneyBet < _betBaseMoney) {
			moneyBet = _betBaseMoney ;
		}
	}


	/// <summary>
	/// Steps the bet up by one base unit, skipping 4x and capping at 5x. With a base of 100: 300
	/// gives 400, which becomes 500; 500 gives 600, which is capped at 500.
	/// </summary>
	public void tangTien () {
		moneyBet = moneyBet + _betBaseMoney;
		if(moneyBet == 4 * _betBaseMoney) {
			moneyBet = 5 * _betBaseMoney;
		}
		if(moneyBet > _betBaseMoney*5) {
			moneyBet = _betBaseMoney * 5;
		}
	}

	public void boLuot () {
	}

	/// <summary>
	/// Sends a quit request for the current GameInfo zone and room. The loading overlay stays up
	/// until the next plugin message hides it.
	/// </summary>
	public void quytGame() {
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitGame(GameInfo.zoneID, GameInfo.roomID));
	}



	/// <summary>
	/// Shows a private message in the scrolling banner when it is longer than six characters and
	/// does not start with "invite"; shorter messages are ignored. Worked example: a label 1000
	/// wide gives width 1000, so the text moves from x=1000 to x=-1000 over 10*1000/500 = 20 s.
	/// onFinishNotify hides the banner after a fixed 20 s.
	/// </summary>
	void onPrivateMessageEvent ( PrivateMessageEvent ev) {
		Debug.Log("sadasda asda sdas" + ev.Message);
		if(ev.Message.Length > 6 && !ev.Message.Substring(0,6).Equals("invite")) {
			goNotify.SetActive(true);
			lbNotify.text = ev.Message;
			float width = lbNotify.GetComponent<UILabel>().width / 2 + 500;
			lbNotify.GetComponent<TweenPosition>().from = new Vector3( width, 0,0);
			lbNotify.GetComponent<TweenPosition>().to = new Vector3( -width, 0,0);
			lbNotify.GetComponent<TweenPosition>().duration  =  10 * width / 500;
			StartCoroutine(onFinishNotify());
		}
	}

	/// <summary>
	/// Stores the joined zone and room ids that quytGame and the ping message read from GameInfo.
	/// </summary>
	void onJoinRoomEvent(JoinRoomEvent ev) {
		Util.Log("onJoinRoomEvent  zoneId " + ev.ZoneId+"roomd:" + ev.RoomId);
		GameInfo.roomID = ev.RoomId;
		GameInfo.zoneID = ev.ZoneId;
	}

	/// <summary>
	/// getGheFromName compares the given text with each seated player's uuid. The chat bubble
	/// therefore appears only on a seat whose uuid equals ev.UserName.
	/// </summary>
	void onPublicMessageEvent(PublicMessageEvent ev) {
		GameObject targetView = getGheFromName(ev.UserName);
		Debug.Log("sfhaskjfh" + targetView);
		if(targetView != null) {
			targetView.GetComponent<playView>().goTapChat.GetComponent<TapChat>().setText(ev.Message);
		}
	}

	/// <summary>
	/// Entry point for every plugin message. It always hides the loading overlay. For
	/// "LaGenteCore", an "l" value of "ok" goes to the socket's login handler and cmd 5 loads
	/// SelectZone; both stop here. Other messages then go through a chain: "NodePlugin" to
	/// handleBaCay, a name containing "LuckyCyclePlugin" to the wheel, otherwise cmd 91 from
	/// another user to the banner.
	/// </summary>
	void onPluginMessageEvent(PluginMessageEvent ev)
	{	
		Util.Log("onPluginMessageEvent BA CAY "+ ev.Parameters);
		Util.Log("PLUGIN NAME " + ev.PluginName);
		PelviRexLoadView.instance.hiddenLoading();	
		EsObject parametes = ev.Parameters;
		string pluginName = ev.PluginName;
		// 7777 is the value when "cmd" is absent. handleBaCay uses the same value to skip such
		// messages.
		int cmd  = ev.Parameters.getInteger("cmd",7777);

		if(ev.PluginName.Equals("LaGenteCore")) {
			if(ev.Parameters.getString("l",null) != null && ev.Parameters.getString("l").Equals("ok")) {
				goSocket.GetComponent<PelviRexSocket>().handleLoginAgain(ev);
				return;
			}
			if(cmd == 5) {
				Application.LoadLevel("SelectZone");
				return;
			}
		}

		if(pluginName.Equals("NodePlugin"))	{
			handleBaCay(ev);
		}
		else if(pluginName.Contains("LuckyCyclePlugin")) {
			PelviRexLoadView.instance.hiddenLoading();
			// A 706 reply that carries "packs" shows the wheel prefab and re-enables the button
			// that clickVQGD disabled. Without packs, the button stays disabled.
			if(cmd == 706) {
				GameInfo.arrPacks = parametes.getEsObjectArray("packs",null);
				if(GameInfo.arrPacks != null) {
					btVqgd.GetComponent<BoxCollider>().enabled = true;
					pf_VongQuayGiaiDen.SetActive(true);
				}
			}
		}
		else if(cmd == 91 && !User.userName.Equals(ev.Parameters.getString("u",string.Empty))) {
			goNotify.SetActive(true);
			lbNotify.text = ev.Parameters.getString("m",string.Empty);
			float width = lbNotify.GetComponent<UILabel>().width / 2 + 500;
			lbNotify.GetComponent<TweenPosition>().from = new Vector3( width, 0,0);
			lbNotify.GetComponent<TweenPosition>().to = new Vector3( -width, 0,0);
			lbNotify.GetComponent<TweenPosition>().duration  =  10 * width / 500;
			StartCoroutine(onFinishNotify());
		}
	}

	/// <summary>
	/// Hides the banner after a fixed 20 seconds, whatever the tween duration was.
	/// </summary>
	IEnumerator onFinishNotify() {
		yield return new WaitForSeconds(20f);
		goNotify.SetActive(false);
	}
	
	
	/// <summary>
	/// Handles the deal (cmd 20). The countdown starts from "tS" in milliseconds using integer
	/// division, so 15000 and 15999 both give 15 seconds. Every entry in _arrPlayers gets cards:
	/// the local player the array in "20", everyone else {1,2,3}.
	/// </summary>
	void onGetPokerBacay(PluginMessageEvent ev ) {
		isPlaying = true;
		goClock.SetActive(true);
		isActiveClock = true;
		// Resetting the interval makes the first tick come one full second after the deal.
		intevalTime = 1f;
		timeClock = ev.Parameters.getInteger("tS",0)/1000;
		lblClock.text = (timeClock).ToString();
		btn_LatBai.SetActive(true);
		foreach (Player item in _arrPlayers) {
			if(item.uuid.Equals(User.uuid)) {
				int [] cardsCuaTao = ev.Parameters.getIntegerArray("20",null);
				mePhom.GetComponent<TUPhom>().clearTuPhom();
				mePhom.GetComponent<TUPhom>()._isBaCay = true;
				mePhom.GetComponent<TUPhom>().arrNumberCards = cardsCuaTao;
				mePhom.GetComponent<TUPhom>().arrCardNuberBaCay = cardsCuaTao;
				mePhom.GetComponent<TUPhom>().dealCard();
				GameObject Ghe = getGheFromName(item.uuid);
				if(Ghe != null) {
					Ghe.GetComponent<playView>().hideRankOfHand();
				}
			}
			else {
				GameObject Ghe = getGheFromName(item.uuid);
				if(Ghe == null) continue;
				int [] mangBaqui = new int[]{1,2,3};
				Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = mangBaqui;
				Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
				Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = true;
				Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCard();
				if(Ghe != null) {
					Ghe.GetComponent<playView>().hideRankOfHand();
				}
			}
		}
		
	}
	
	/// <summary>
	/// Builds a hand label from the first three card numbers; the array must hold at least three.
	/// Card n has rank n/4+1 and suit index n%4. The rank sum loses 20 when above 20, or else 10
	/// when above 10. Example: cards 8, 13 and 30 have ranks 3, 4 and 8, sum 15, which becomes 5,
	/// giving "5 Điểm".
	/// </summary>
	string tinhDiem(int [] arrCard) {
		string diem = string.Empty;
		int quanbai1 = arrCard[0]/4 + 1;
		int idquanbai1 = arrCard[0]%4;
		int quanbai2 = arrCard[1]/4 + 1;
		int idquanbai2 = arrCard[1]%4;
		int quanbai3 = arrCard[2]/4 + 1;
		int idquanbai3 = arrCard[2]%4;
		int diemso = quanbai1 + quanbai2 + quanbai3;
		if(diemso > 20) {
			diemso = diemso - 20;
		}
		else if (diemso >10) {
			diemso = diemso - 10;
		}
		// && binds tighter than ||, so each clause is its own rank-and-suit test: rank 9 with suit
		// 2 on any card.
		if((quanbai1 == 9 && idquanbai1 == 2) || quanbai2 == 9 && idquanbai2 == 2  || quanbai3 == 9 && idquanbai3 == 2) {
			diem = " Cửu sừng";
		}

		// Checked after the rank-9 test, so a hand holding both kinds of card ends with this
		// label.
		if((quanbai1 == 1 && idquanbai1 == 2) || quanbai2 == 1 && idquanbai2 == 2  || quanbai3 == 1 && idquanbai3 == 2) {
			diem = " Át cụ";
		}

		// Three equal ranks return at once, ignoring both the sum and any label set above.
		if(quanbai1 == quanbai2 && quanbai1 == quanbai3) {
			diem = " Sáp " + quanbai1;
			return diem ;
		}

		// A sum of 1 gets its own text only when no special card was found. With a special card,
		// the result is "1" followed by that card's label.
		if(diemso == 1 && diem.Equals(string.Empty)) {
			diem = " Tịt lòi";
			return diem ;
		}
		if(diem.Equals(string.Empty)) {
			diem = " Điểm";
		}
		return diemso.ToString() + diem ;
	}

	/// <summary>
	/// Reveals the hand in "37" on the seat whose player uuid is in "51" and shows its tinhDiem
	/// label. When that uuid is the local one, the reveal button is also hidden.
	/// </summary>
	void onLatBatSucccess(PluginMessageEvent ev) {
		string diem = tinhDiem(ev.Parameters.getIntegerArray("37"));
		string camerIdSuccess= ev.Parameters.getString("51");
		GameObject Ghe = getGheFromName(camerIdSuccess);

		/// mở bài
		Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrCardNuberBaCay = ev.Parameters.getIntegerArray("37");
		Ghe.GetComponent<playView>().lblDiem.GetComponent<UILabel>().text = diem;
		Ghe.GetComponent<playView>().lblDiem.SetActive(true);
		Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().latbaiAll();
		if(camerIdSuccess.Equals(User.uuid)) {
			btn_LatBai.SetActive(false);
		}
	}

	void onBetSuccess(PluginMessageEvent ev) {
		string camerIdSuccess= ev.Parameters.getString("51");
		GameObject Ghe = getGheFromName(camerIdSuccess);
		Ghe.GetComponent<playView>().lblMoneyCuoc.SetActive(true);
		Ghe.GetComponent<playView>().lblMoneyCuoc.GetComponent<UILabel>().text = ev.Parameters.getString("10");
	}

	void onKeCuaSuccess(PluginMessageEvent ev) {
		string _player = ev.Parameters.getString("74") + "ké cửa "+ev.Parameters.getString("74") + ":" + ev.Parameters.getString("25")+" Xu"
			;
	}

	/// <summary>
	/// Type 0 entries are queued in listDiDem. A missing "65" reads as 7777 and matches neither
	/// branch.
	/// </summary>
	void onDiDemSuccess(PluginMessageEvent ev) {
		int typeDiDem = ev.Parameters.getInteger("65",7777);
		if(typeDiDem == 0) {
			listDiDem.Add(ev.Parameters);
		}
		else if (typeDiDem == 1) {
			string _player = ev.Parameters.getString("75") + "đồng ý đi đêm "+ev.Parameters.getString("25")+":" + ev.Parameters.getString("74")+" Xu"
				;
		}
	}

	/// <summary>
	/// Clears every seat's score label and cards, then deals the single card in "37" to the seat in
	/// "51". _isBaCay is false here, unlike the three-card deals.
	/// </summary>
	void onChiaChuong(PluginMessageEvent ev) {
		isPlaying = true;
		foreach (GameObject item in arrPlayerView )
		{
			item.GetComponent<playView>().lblDiem.SetActive(false);
			item.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();	
		}
		string camerIdSuccess= ev.Parameters.getString("51");
		GameObject Ghe = getGheFromName(camerIdSuccess);
		int [] cardsCuaTao = new int[]{ev.Parameters.getInteger("37")};
		Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
		Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = false;
		Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = cardsCuaTao;
		Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCard();
	}

	void onThitGaSuccess(PluginMessageEvent ev) {
		
	}

	void onGetMucCuocKhiTaoBan(PluginMessageEvent ev) {
		
	}

	/// <summary>
	/// Compares "51" with the local userName, not the uuid. For the local user it loads ChonPhong.
	/// For anyone else it empties the seat at that player's positionNew and zeroes its round timer,
	/// but leaves the entry in _arrPlayers.
	/// </summary>
	void onQuytGameBaCay(PluginMessageEvent ev) {
		string camerIdSuccess= ev.Parameters.getString("51");
		if(ev.Parameters.getString("51").Equals(User.userName)) {
			Application.LoadLevel("ChonPhong");
			PelviRexLoadView.instance.showLoading();
		}
		else {			
			foreach (Player _player in _arrPlayers) 
			{
				if(_player.userName.Equals(camerIdSuccess)) {
					GameObject Ghe = arrPlayerView[_player.positionNew];
					Ghe.GetComponent<playView>().player = null;
					Ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
					break;
				}
			}
		}
	}


	/// <summary>
	/// Waits 0.01 s and then asks to join the zone and room given in "1" and "2".
	/// </summary>
	IEnumerator delayjoinGame (PluginMessageEvent ev) {
		yield return new WaitForSeconds(0.01f);
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1",0),ev.Parameters.getInteger("2",0)));

	}


	/// <summary>
	/// Dispatches NodePlugin messages on "cmd"; a missing cmd (7777) does nothing. "28" is read
	/// once here because cmd 902 uses it to tell joins from leaves.
	/// </summary>
	void handleBaCay(PluginMessageEvent ev) {
		int cmd  = ev.Parameters.getInteger("cmd",7777);
		string data = ev.Parameters.getString("28",string.Empty);
		if(cmd != 7777) {
			switch(cmd) {
			case 4:
				{
					PelviRexLoadView.instance.hiddenLoading();
					onError(ev);	
					break;
				}
			case 5:
				{
					onQuitGame(ev);	
					break;
				}
			case 120:
				{
					int zoneidNew = ev.Parameters.getInteger("1",0);
					int roomidnew = ev.Parameters.getInteger("2",0);
					int oldZone  = GameInfo.zoneID;
					int oldroom = GameInfo.roomID;
						StartCoroutine(delayjoinGame(ev));
						break;
				}


			case 121:
				{
					// Clears the stored previous zone and room to -1, then joins the new zone and
					// room at once, without the delay used by cmd 120.
					GameInfo.zoneIDOld = -1;
					GameInfo.roomIDOld = -1;
					goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew( ev.Parameters.getInteger("1",0),ev.Parameters.getInteger("2",0)));
					break;
				}

			case 16:
				{
					// Sets the status text from the table state in "15"; values outside 1–7 leave
					// the text unchanged.
					int trangThai = ev.Parameters.getInteger("15",7777);
					if(trangThai == 1) {
						gameState.GetComponent<UILabel>().text = "Chờ người chơi.";
						// With timeClock at 1, a countdown that is still running reaches 0 on its
						// next tick and stops, and the hidden clock is not shown.
						timeClock = 1;
						goClock.SetActive(false);
					}
					else if(trangThai == 2) {
						gameState.GetComponent<UILabel>().text = "Chờ người chơi sẵn sàng.";
						// In state 2 the client also sends a ping for the current zone and room.
						goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID,GameInfo.roomID));
					}
					else if(trangThai == 3) {
						gameState.GetComponent<UILabel>().text = "Chuẩn bị bắt đầu.";
					}
					else if(trangThai == 4) {
						gameState.GetComponent<UILabel>().text = "Bàn đang chơi.";
					}
					else if(trangThai == 5) {
						gameState.GetComponent<UILabel>().text = "Ván chơi kết thúc.";
					}
					else if(trangThai == 6) {
						gameState.GetComponent<UILabel>().text = "Chuẩn bị chia bài";	
					}
					else if(trangThai == 7) {
						gameState.GetComponent<UILabel>().text = "Chia bài.";	
					}
					
					break;
				}
			case 20:
				{
					gameState.GetComponent<UILabel>().text = "Nặn bài đi anh em ơi.";
					onGetPokerBacay(ev);	
					break;
				}
			case 29:
				{
					updateRoom( ev, 29);
					break;
				}
				
			case 31:
				{
					updateRoom( ev, 31);
					break;
				}
				
			case 32:
				{
					Util.Log("XOA BAN");
					updateRoom( ev, 32);
					break;
				}
			case 91:
				{
					if( !User.userName.Equals(ev.Parameters.getString("u",string.Empty))) {
						goNotify.SetActive(true);
						lbNotify.text = ev.Parameters.getString("m",string.Empty);
						float width = lbNotify.GetComponent<UILabel>().width / 2 + 500;
						lbNotify.GetComponent<TweenPosition>().from = new Vector3( width, 0,0);
						lbNotify.GetComponent<TweenPosition>().to = new Vector3( -width, 0,0);
						lbNotify.GetComponent<TweenPosition>().duration  =  10 * width / 500;
						StartCoroutine(onFinishNotify());
					}
					break;
				}

			case 93:
				{
					handelePluginReconnect(ev);
					break;
				}

			case 95:
				{
					string tenNguoiRan = ev.Parameters.getString("u",string.Empty);
					// Updates the uuid of the first player whose userName matches "u". Because
					// seats are found by uuid, this changes which seat getGheFromName returns for
					// that player.
					foreach (Player item in _arrPlayers) {
						if(item.userName.Equals(tenNguoiRan)) {
							item.uuid = ev.Parameters.getString("5",string.Empty);
							break;
						}	
					}
					break;
				}
			case 900:
				{
					onMatchEnd(ev);
					break;
				}

			case 901:
				{
					Util.Log("UPDATE_GAME: cap nhat trang thai game ");
					PelviRexLoadView.instance.hiddenLoading();
					// onUpdateGame writes only GameInfo.arrPlayer, so _arrPlayers must be pointed
					// at it again before fillPosition reseats everyone.
					onUpdateGame(ev);
					_arrPlayers = GameInfo.arrPlayer;
					fillPosition();
					break;
				}
			case 902:
				{	
					Util.Log("PLAYER_LIST_CHANGED: thay doi nguoi choi trong phong");
					PelviRexLoadView.instance.hiddenLoading();
					// Values "1" and "2" both mean a join and "3" and "4" a leave; any other value
					// is ignored.
					if(data.Equals("2")) {
						onPlayerJoinRoom(ev);
					}
					else if( data.Equals("1")) {
						onPlayerJoinRoom(ev);
					}
					else if(data.Equals("3")) {
						onPlayerLeaveRoom(ev);
					}
					else if(data.Equals("4")) {
						onPlayerLeaveRoom(ev);
					}
					
					break;
				}

				//update tien real
			case 47:
				{
					onUpdateMoney(ev);
					break;
				}

			case 1002:
				{
					break;
				}
			default :
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Edits the static table list GameInfo.listBanTrongPhong. Type 29 copies "4" into the entry
	/// whose "3" matches, type 32 removes that entry, and type 31 appends the "data" object.
	/// </summary>
	void updateRoom(PluginMessageEvent ev, int type) {
		if(type == 29) {
			int zoneid  = ev.Parameters.getInteger("3",0);
			for(int i = 0; i< GameInfo.listBanTrongPhong.Count ; i++) {
				EsObject phong  = GameInfo.listBanTrongPhong[i];
				int id = phong.getInteger("3");
				if(id == zoneid) {
					phong.setInteger("4", ev.Parameters.getInteger("4",0));
					GameInfo.listBanTrongPhong[i] = phong;
					break;
				}	
			}

		}
		else if (type == 32) {
			Util.Log("XOA BAN NHE");
			int zoneid  = ev.Parameters.getInteger("3");
			for(int i = 0; i< GameInfo.listBanTrongPhong.Count ; i++) {
				EsObject phong  = GameInfo.listBanTrongPhong[i];
				int id = phong.getInteger("3");
				if(id == zoneid) {
					// The break right after Remove keeps the loop from reading the shifted list.
					GameInfo.listBanTrongPhong.Remove(phong);
					break;
				}	
			}
			
		}

		else if (type == 31) {
			EsObject banchoi  = ev.Parameters.getEsObject("data",null);
			GameInfo.listBanTrongPhong.Add(banchoi);
		}
	}
	/// <summary>
	/// Shows a message for the error codes listed. Any other code, or a missing "ec" (0), shows
	/// nothing.
	/// </summary>
	void onError(PluginMessageEvent ev ) {
		int ec = ev.Parameters.getInteger("ec",0);
		
		switch (ec) {
		case 10 :
			PelviRexMess.instance.setText("Chỉ chủ phòng mới được  thực hiện");
			break;
		case 11 :
			PelviRexMess.instance.setText("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
			break;
		case 12 :
			PelviRexMess.instance.setText("Vòng mới không được bỏ lượt.");
			break;
		case 13 :
			PelviRexMess.instance.setText("Không đủ người chơi để bắt đầu");
			break;
		case 14 :
			PelviRexMess.instance.setText("Bàn chơi chưa sẵn sàng để bắt đầu");
			break;
		case 15 :
			PelviRexMess.instance.setText("Chưa đến lượt");
			break;
		case 16 :
			PelviRexMess.instance.setText("Bài đánh không hợp lệ.");
			break;
		case 20 :
			PelviRexMess.instance.setText("Không thể ăn bài.");
			break;
		case 21 :
			PelviRexMess.instance.setText("Hạ bài không hợp lệ..");
			break;
		default :
			break;
		}
	}

	void onUpdateMoney(PluginMessageEvent ev ) {
		User.money = ev.Parameters.getString("6",string.Empty);
	}

	/// <summary>
	/// Sets Save.isBack. If "r" equals "World" it loads SelectZone. Otherwise, when "7" holds a
	/// table array, it replaces listBanTrongPhong with it and loads SelectRoom; without that array
	/// the scene stays.
	/// </summary>
	void onQuitGame(PluginMessageEvent ev ) {
		Save.isBack = true;
		if(ev.Parameters.getString("r",string.Empty).Equals("World")) {
			Application.LoadLevel("SelectZone");
		}
		else {
			GameInfo.arrPhong = ev.Parameters.getEsObjectArray("7",null);
			if(GameInfo.arrPhong != null) {
				if(GameInfo.listBanTrongPhong.Count != 0) {
					GameInfo.listBanTrongPhong.Clear();
				}
				foreach(EsObject itemRoom in GameInfo.arrPhong) {
					GameInfo.listBanTrongPhong.Add(itemRoom);
				}
				Application.LoadLevel("SelectRoom");
			}
		}
	}

	/// <summary>
	/// Assigns every player to a seat view so the local player sits at index 0. Worked example with
	/// five seats and the local server seat 3: the shift is 5-3=2, so seat 3 becomes 5 and wraps to
	/// 0, seat 1 becomes 3, and seat 4 becomes 6 and wraps to 1. Seats are cleared first, so anyone
	/// not in the list disappears. When two players share a slot, the later one keeps it.
	/// </summary>
	void fillPosition() {
		foreach (GameObject item in arrPlayerView )
		{
			item.GetComponent<playView>().player = null;
		}
		// fill id
		foreach (Player item in _arrPlayers) {
			item.positionNew = item.position;
		}	
		// sapxep postion
		foreach (Player item in _arrPlayers) {
			if(item.uuid.Equals(User.uuid)) {
				myPositon = item.positionNew;
				break;
			}
		}
		int equal= 0;
		if(myPositon != 0) {
			equal = arrPlayerView.Length - myPositon;
			foreach (Player item in _arrPlayers) {
				int tam = item.positionNew + equal;
				if(tam >= arrPlayerView.Length) {
					tam =  tam - arrPlayerView.Length;
				}
				item.positionNew = tam ;
			}
		}
		foreach (Player item in _arrPlayers) {
			GameObject Ghe = arrPlayerView[item.positionNew];
			Ghe.GetComponent<playView>().player = item;
		}
	}
	
	
	/// <summary>
	/// Subtracts frame time and, each time a full second has passed, lowers timeClock by one and
	/// shows it. The countdown stops once it reaches 0 or below.
	/// </summary>
	void Update () {
		if(isActiveClock) {
			intevalTime = intevalTime - Time.deltaTime;
			if(intevalTime <= 0) {
				intevalTime = 1;
				timeClock--;
				lblClock.text = (timeClock).ToString();
				if(timeClock <= 0 ) {
					isActiveClock = false;
				}
			}
		}
	}
	
	bool isNotFour (Player n,Player m) {
		return !((object)n == (object)m);
	}
	
	void onLeveRoom(LeaveRoomEvent ev) {
	}

	/// <summary>
	/// Parses "pP" players and then "wP" watchers with the same keys into a new list and stores it
	/// only in GameInfo.arrPlayer. The caller must reassign _arrPlayers and call fillPosition.
	/// </summary>
	void onUpdateGame(PluginMessageEvent ev ) {
		EsObject parameters = ev.Parameters;
		EsObject[] playerList = ev.Parameters.getEsObjectArray("pP",null);
		arrPlayer = new List<Player>();
		if(playerList != null) {
			for(int i = 0; i < playerList.Length; i++) {
				EsObject itemPromes = playerList[i];
				Player objNguoiChoi = new Player();
				objNguoiChoi.uuid = itemPromes.getString("5",string.Empty);
				objNguoiChoi.userName = itemPromes.getString("u",string.Empty);
				objNguoiChoi.money = itemPromes.getString("6",string.Empty);
				objNguoiChoi.position = itemPromes.getInteger("9",0);
				objNguoiChoi.currentBet = itemPromes.getString("cB",string.Empty);
				objNguoiChoi.isOwner = itemPromes.getBoolean("11",false);
				arrPlayer.Add(objNguoiChoi);
			}
		}
		EsObject[] watchList = ev.Parameters.getEsObjectArray("wP",null);
		if(watchList != null) {
			for(int i = 0; i < watchList.Length; i++) {
				EsObject itemPromes = watchList[i];
				Player objNguoiChoi = new Player();
				objNguoiChoi.uuid = itemPromes.getString("5",string.Empty);
				objNguoiChoi.userName = itemPromes.getString("u",string.Empty);
				objNguoiChoi.money = itemPromes.getString("6",string.Empty);
				objNguoiChoi.position = itemPromes.getInteger("9",0);
				objNguoiChoi.currentBet = itemPromes.getString("cB",string.Empty);
				objNguoiChoi.isOwner = itemPromes.getBoolean("11",false);
				arrPlayer.Add(objNguoiChoi);
			}
		}
		GameInfo.arrPlayer = arrPlayer;
	}
	
	/// <summary>
	/// Adds the player in "p" to _arrPlayers and reseats everyone. A missing position defaults to 4
	/// here, unlike the 0 used by the other parsers.
	/// </summary>
	void onPlayerJoinRoom(PluginMessageEvent ev) {
		Util.Log("=== >> CO NGUOI JOIN PHONG");
			EsObject itemPromes = ev.Parameters.getEsObject("p");
			Player objNguoiChoi = new Player();
			objNguoiChoi.uuid = itemPromes.getString("5",string.Empty);
			objNguoiChoi.userName = itemPromes.getString("u",string.Empty);
			objNguoiChoi.money = itemPromes.getString("6",string.Empty);
			objNguoiChoi.position = itemPromes.getInteger("9",4);
			objNguoiChoi.currentBet = itemPromes.getString("cB",string.Empty);
			objNguoiChoi.isOwner = itemPromes.getBoolean("11",false);
			objNguoiChoi.avatar = "sg_avata";
			_arrPlayers.Add(objNguoiChoi);
			Util.Log("Danh sach MOI " + _arrPlayers.Count);
		fillPosition();
	}
	
	void onPlayerLeaveRoom(PluginMessageEvent ev) {
		Util.Log("CO NGUOI ROI PHONG");
		// Despite the variable name, "5" holds the uuid, which is what getGheFromName and the
		// removal loop compare.
		string handleUserName =  ev.Parameters.getEsObject("p").getString("5",string.Empty);
		Util.Log("NGUOI OUT " + handleUserName);
		GameObject gheOut = getGheFromName(handleUserName);

		// When the local user leaves, nothing is changed here.
		if(handleUserName.Equals(User.uuid)) {
			Util.Log("RUN onPlayerLeaveRoom 4 ");
		}
		else {

			Util.Log("RUN onPlayerLeaveRoom 5 ");
			if(gheOut != null) {
				Util.Log("GHEOUT ! NULL MANG _ÀARR LÀ " + _arrPlayers.Count);
				gheOut.GetComponent<playView>().player = null;
				gheOut.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
				gheOut.GetComponent<playView>().lblDiem.GetComponent<UILabel>().text = string.Empty;
				gheOut.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
				gheOut.GetComponent<playView>().hideRankOfHand();
				foreach (Player item in _arrPlayers)
				{
					if(item.uuid.Equals(handleUserName)) {
						Util.Log("UTIL REMOVE");
						// Breaking right after Remove matters: continuing a foreach over a List
						// that was changed throws InvalidOperationException.
						_arrPlayers.Remove(item);
						break;
					}
				}
				Util.Log("RUN onPlayerLeaveRoom 6 ");
			}
			else
			{
				Util.Log("GHEOUT = NULL");
			}
			Util.Log("Danh sach con lai " + _arrPlayers.Count);
		}
	}
	
	/// <summary>
	/// Matches on the seated player's uuid, despite the method's name, and returns the first
	/// matching seat, or null when no seat matches.
	/// </summary>
	GameObject getGheFromName(string uuid) {
		foreach (GameObject item in arrPlayerView )
		{
			if(item.GetComponent<playView>().player != null && item.GetComponent<playView>().player.uuid.Equals(uuid) ) {
				return item;
			}
		}
		return null;
	}
	
	
	/// <summary>
	/// Ends the round (cmd 900). For each entry in "ps" that has a seat, it reveals the cards in
	/// "20" and shows their tinhDiem label as the hand rank. It then copies the entry's identity
	/// and money into the matching Player and floats the amount "mX" above the seat. Finally it
	/// schedules the automatic quit if that is on.
	/// </summary>
	void onMatchEnd(PluginMessageEvent ev) {
		btn_LatBai.SetActive(false);
		isPlaying = false;		
		moneyBet = _betBaseMoney;
		EsObject[] _playersLose  = ev.Parameters.getEsObjectArray("ps",null);
		foreach (EsObject _player in _playersLose) 
		{
			string camerIdSuccess= _player.getString("5",string.Empty);
			string _moneyWinOrLost  = _player.getString("mX",string.Empty);
			int _rankHand = _player.getInteger("rH",0);
			GameObject Ghe = getGheFromName(camerIdSuccess);
		
			if(Ghe != null) {
				int [] cardsSuccess = _player.getIntegerArray("20",null);
			
				if(cardsSuccess != null) {
					String diem  = tinhDiem(cardsSuccess);
					Util.Log("DIEM LA " + _rankHand);
					Ghe.GetComponent<playView>().setRankOfHand(diem);
					Ghe.GetComponent<playView>().lblDiem.GetComponent<UILabel>().text = diem;
					// The score label is filled but hidden; setRankOfHand shows the label instead.
					Ghe.GetComponent<playView>().lblDiem.SetActive(false);
					Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrCardNuberBaCay =  cardsSuccess;
					Ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().latbaiAll();
					if(Save.isSound) {
						mePhom.GetComponent<AudioSource>().Play();
					}
					
				}
				// The same Player object is updated in place, so the seat view and _arrPlayers
				// stay consistent.
				Player player = getPlayer(_player.getString("5",string.Empty));

				if(player != null) {
					player.uuid = _player.getString("5",string.Empty);
					player.userName = _player.getString("u",string.Empty);
					player.money = _player.getString("6",string.Empty);
					player.isOwner = _player.getBoolean("11",false);
					GameObject gheNguoiChoi = getGheFromName(player.uuid);
					if(gheNguoiChoi != null) {
						gheNguoiChoi.GetComponent<playView>().player = player;
						gheNguoiChoi.GetComponent<playView>().setTextChat( _moneyWinOrLost.Contains("-") ?Save.convertMoney(_moneyWinOrLost) : "+" + Save.convertMoney(_moneyWinOrLost));
						GameObject textChat =  gheNguoiChoi.GetComponent<playView>().textChat;
						// An amount containing "-" is drawn in orange-yellow (255,194,0) and any
						// other amount in red.
						if(_moneyWinOrLost.Contains("-")) {
							textChat.GetComponent<UILabel>().color = new Color(255/255f,194/255f,0/255f,1);
						}
						else {
							textChat.GetComponent<UILabel>().color = new Color(255/255f,0/255f,0/255f,1);
						}
						textChat.transform.localPosition = new Vector3(textChat.transform.localPosition.x,-90,0);
						textChat.GetComponent<UILabel>().alpha = 0.5f;
						TweenAlpha.Begin(textChat,1.5f,1.0f);
						// The local amount rises from y=-180 to -50 and others from -90 to 10,
						// each fading from 0.5 to full alpha over 1.5 s.
						if(player.uuid.Equals(User.uuid)) { 
							textChat.transform.localPosition = new Vector3(textChat.transform.localPosition.x,-180,0);
							TweenPosition.Begin(textChat,1.5f,new Vector3(textChat.transform.localPosition.x,-50,0));
						}
						else {
							TweenPosition.Begin(textChat,1.5f,new Vector3(textChat.transform.localPosition.x,10,0));
						}
					}
				}
			}	
		}

		if(isTudongthoat) {
			StartCoroutine(delayAutoOut());
		}
	}
	
	/// <summary>
	/// Quits after 2.5 s only if no new round has set isPlaying again.
	/// </summary>
	IEnumerator delayAutoOut() {
		yield return new WaitForSeconds(2.5f);
		if(!isPlaying) {		
			quytGame();
		}
	}

	/// <summary>
	/// Returns the first player whose uuid matches, or null.
	/// </summary>
	Player getPlayer(string uuid) {
		Player returnPlayer = null;
		foreach (Player item in _arrPlayers) {
			if(item.uuid.Equals(uuid)) {
				returnPlayer = item;
				break;
			}
		}
		return returnPlayer;
	}
	
	/// <summary>
	/// Flips the automatic-quit flag and switches the button sprite to the matching on or off
	/// image.
	/// </summary>
	public void autoOut () {
		isTudongthoat = !isTudongthoat;
		btnAuto.GetComponent<UIButton>().normalSprite = !isTudongthoat ? "pp_thoat_auto_off" :"pp_thoat_auto_on";
	}

	public void clickQuitGame() {
		Util.Log("click Quit Game ");
		goQuitGame.SetActive(true);
	}

	public GameObject pf_VongQuayGiaiDen;
	public GameObject btVqgd;
	/// <summary>
	/// Disables the wheel button until a 706 reply carrying packs enables it again.
	/// </summary>
	public void clickVQGD() {
		btVqgd.GetComponent<BoxCollider>().enabled = false;
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getItemLuckyCycle());
	}

	public GameObject goChat;
	public void clickChat() {
		Util.Log("clickChat ");
		goChat.SetActive(true);
	}

	public GameObject goThoatHayKo;
	public void clickThoatHayKo() {
		goQuitGame.SetActive(false);
		Util.Log("clickThoatHayKo ");
		goThoatHayKo.SetActive(true);
	}

	/// <summary>
	/// When automatic quit is on, it quits at once. Otherwise it rebuilds the list from "6" using
	/// different keys ("51" name, "10" money, "26" position, "61" owner), sets no uuid, and reseats
	/// everyone.
	/// </summary>
	void onResetMatch(PluginMessageEvent ev) {
		isPlaying = false;
		if(isTudongthoat) {
			quytGame();
		}
		else {
			EsObject[] players = ev.Parameters.getEsObjectArray("6");
			List<Player> arr= new List<Player>();
			for(int i = 0; i < players.Length; i++)
			{
				EsObject item = players[i];
				Player player = new Player();
				player.userName = item.getString("51");
				player.money = item.getString("10");
				player.position = item.getInteger("26");
				player.isOwner = item.getBoolean("61");
				player.avatar =  (item.getString("11").Equals("1") ? "avatarZ" : "avatarZ");
				arr.Add(player);
			}
			Debug.Log("so luong nguoi choi" + arr.Count);
			_arrPlayers = arr;
			fillPosition();
		}
	}

	/// <summary>
	/// Removes the three socket handlers added in Start, so the socket no longer calls into this
	/// destroyed component.
	/// </summary>
	void OnDestroy () {
		Util.Log("ON DESTROY BA CAY");
		if(goSocket != null) {
			Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);
			goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
			goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);
			goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent -= new PelviRexSocket.DelegatePublicMessageEvent(onPublicMessageEvent);

		}	

	}
	
}
