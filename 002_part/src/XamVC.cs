/*
 * Drives a Unity card-table screen for a Sâm game, with a solo variant picked when
 * GameInfo.gameName is "Đếm Lá SoLo". Start subscribes to the socket object's plugin, private and
 * public message events, seats the players and replays any deal, turn or reconnect events cached
 * in GameInfo. Plugin messages are routed by plugin name, and game messages go through
 * handleTienLen, which switches on "cmd" and updates seats, card containers, buttons and clocks.
 * Button handlers send requests through the same socket object, and the server's replies come back
 * through those events. _arrPlayers and arrPlayerView are shared by all handlers: fillPosition
 * must rerun after the player list changes, because getGheFromName finds a seat only through the
 * player assigned to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Electrotank.Electroserver5.Api;
using UnityEngine;
using MiniJSON;
/// <summary>
/// Màn hình chơi sâm trong tiến lên miền nam
/// </summary>
public class XamVC:MonoBehaviour
{
	// ---> Global
	public GameObject goNotify;
	public UILabel lbNotify;

	// hien thi kết quả trước khi load game
	public GameObject gotest;
	
	// ---> Ket thuc
	private List<Player> _arrPlayers; // danh sách những người chơi
	
	/// <summary>
	/// Seat views, each with a playView component. After fillPosition, index 0 holds the local
	/// player. In the solo variant Start cuts the array down to the seats named Ghe1 and Ghe3.
	/// </summary>
	public GameObject[] arrPlayerView;
	
	/// <summary>
	/// Toggled by autoOut. When it is true, onMatchEnd calls quytGame right after showing the
	/// results.
	/// </summary>
	private bool isTudongthoat;

	/// <summary>
	/// Set true by a deal, a reconnect or a playing-state update, and false by onMatchEnd.
	/// onIsMastOwerRoom shows the start button to a new owner only while this is false.
	/// </summary>
	private bool isPlaying;
	public GameObject[] arrKetQuaView;
	
	public GameObject btnAuto;

	private GameObject goSocket;
	public GameObject goChat; // man hinh chat
	public GameObject btnchat; // bien nay dung de khi an cho man hinh nay se khong hien.
	
	public GameObject goUserInfor; // Main man hinh thong tin ca nhan
	
	/// <summary>
	/// Container for the local hand. It is filled from server card numbers and asked for the
	/// selected cards when playing.
	/// </summary>
	public GameObject mePhom; // cho nay se chua add thang nay
	/// <summary>
	/// Container for the cards most recently played on the table. danhBaiThanhCong moves its
	/// previous contents into otherNewPhom before adding the new play.
	/// </summary>
	public GameObject otherPhom;//quan nay se chua add thang nay
	
	public GameObject _btnDanh; // nut danh bai
	public GameObject _btnXepSap;
	public GameObject _btnBoLuot; // nut bo luot
	public GameObject _btnBatDau; // nut bat dau chi hien thi khi ban la chu phong
	
	public GameObject _btnBaoXam;
	public GameObject _btnHuyXam;
	
	// --- GLOBAL VAR
	public GameObject goClock; // dong ho bao het gio
	public UILabel lblClock; // gia tri cua dong ho chua so giam dan
	
	public GameObject go_panelChangeBet; // man hinh doi muc cuoc
	public GameObject go_btnChangeBet; //nut chon thay doi muc cuoc
	public GameObject go_askuser; // goi y mat khau
	
	// gameobject nguoi dang choi
	public GameObject otherNewPhom;
	
	public GameObject goKetQuaVIew;



	public GameObject goQuitGame;

	// bien cho footer
	public GameObject title;

	public GameObject hotline;


	// vong quay giai den
	public GameObject pf_VongQuayGiaiDen;

	public GameObject go_myMoney;
	public GameObject go_btnMoney;// nut chuyen tien


	// hien thi doi bai
	public GameObject goPoolCards;

	public GameObject gO_ChuyenThanhCong; // khi bi online chuyen tien thanh cong 
	/// <summary>
	/// Set by quytGame and by the other-room redirect. onJoinRoomEvent clears it and loads the
	/// room-select scene.
	/// </summary>
	private bool isQuitGame = false;
	public GameObject btVqgd;
	public GameObject panel_askFriend;

	/// <summary>
	/// Waits one frame before handing the cards to the hand container and starting the deal. The
	/// container is cleared in onGetPoker on the frame before.
	/// </summary>
	IEnumerator delayDealCard(int[] arrcard)
	{
		yield return null;
		mePhom.GetComponent<TUPhom>().arrNumberCards = arrcard;
		mePhom.GetComponent<TUPhom>().dealCard();
	}

	public void onClickSettings()
	{
		PelviRexSetting.instance.setShow(gameObject);
	}

	/// <summary>
	/// The order of steps matters here. _arrPlayers must be set and the solo seats trimmed before
	/// fillPosition. Seats must be filled before the cached events are replayed, because their
	/// handlers look seats up by uuid.
	/// </summary>
	void Start ()
	{
		Util.Log("ON START Xam");
		PelviRexMess.instance.addTo(gameObject);
		PelviRexLoadView.instance.addTo(gameObject);
		
		PelviRexNapThe.instance.addTo(gameObject);
	
		// When User.charing is "0", the chat button is hidden.
		if (User.charing.Equals("0"))
		{
			btnchat.SetActive(false);
		}
		StartCoroutine(loadElementDelay());
		goKetQuaVIew.transform.localPosition = new Vector3(0,0,0);
		
		goSocket = GameObject.Find ("PelviRexSocket");
		
		// them event cho quan ly su kien cua socket
		goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
		goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent += new PelviRexSocket.DelegatePrivateMessageEvent (onPrivateMessageEvent);
		goSocket.GetComponent<PelviRexSocket> ().MyPublicMessageEvent += new PelviRexSocket.DelegatePublicMessageEvent (onPublicMessageEvent);
		
		_arrPlayers = GameInfo.arrPlayer;
		
		goKetQuaVIew.SetActive(false);
		
		// In the solo variant only Ghe1 and Ghe3 stay in arrPlayerView, so the array shrinks to
		// the seats kept. fillPosition then wraps positions over that smaller length; with two
		// seats, position 1 relative to the local player lands on index 1.
		if(GameInfo.gameName.Equals("Đếm Lá SoLo"))
		{
			List<GameObject> listNew = new List<GameObject> ();
			foreach(GameObject goV in arrPlayerView)
			{
				if(goV.name.Equals("Ghe1") || goV.name.Equals("Ghe3"))
				{
					listNew.Add(goV);
				}
				else
				{
					goV.GetComponent<playView>().goCardConLai.SetActive(false);
					goV.SetActive(false);
				}
			}
			arrPlayerView = listNew.ToArray();
		}

		fillPosition();
		
		_btnDanh.SetActive (false);
		_btnBoLuot.SetActive (false);
		_btnBatDau.SetActive (false);
		_btnXepSap.SetActive (false);
		
		_btnBaoXam.SetActive (false);
		_btnHuyXam.SetActive (false);
		
		goClock.SetActive (false);
		
		// Check to enable some button
		for (int i = 0; i < _arrPlayers.Count; i++) 
		{
			Player me = _arrPlayers [i];
			if (me.isOwner && me.uuid.Equals (User.uuid)) 
			{
				// if its owner the active button start game 
				_btnBatDau.SetActive (true);
				go_btnChangeBet.SetActive(true);
			}
		}
		
		// The remaining-card counter stays on Ghe1 only. The other seats show it again only once
		// cards are dealt.
		foreach(GameObject goV in arrPlayerView)
		{
			if(!goV.name.Equals("Ghe1")) {
				goV.GetComponent<playView>().goCardConLai.SetActive(false);
			}
		}
		
		// A deal or a turn that arrived before this scene loaded is kept in GameInfo and replayed
		// here, now that the seats exist.
		if (GameInfo.evInforDealCard != null) {
			onGetPoker(GameInfo.evInforDealCard);
		}
		if (GameInfo.evTurnNext != null) 
		{
			onPlayerHaveIsTurn(GameInfo.evTurnNext);
		}
		if (User.isReconnect) 
		{
			if (GameInfo.evReconnect != null) 
			{
				handelePluginReconnect(GameInfo.evReconnect);
			}
			// Cleared after handling, so a later Start does not apply the same reconnect snapshot
			// again.
			GameInfo.evReconnect = null;
		}
	}

	/// <summary>
	/// Runs one frame after Start. It fills the hotline and title labels, shows any pending
	/// game-state message, moves the chat panel under this object at the origin with unit scale and
	/// hides it, then hides the quit dialog and the loading overlay.
	/// </summary>
	IEnumerator loadElementDelay()
	{
		yield return null;
		hotline.GetComponent<UILabel>().text = "HỖ TRỢ : "+User.numberSupport;
		title.GetComponent<UILabel>().text ="Sâm  - "+ GameInfo.name_banchoi_select;
		if(!GameInfo.gameState.Equals(string.Empty))
		{
			PelviRexMess.instance.setText(GameInfo.gameState);
		}

		// When User.charing is "-1", the first child of the quit dialog is hidden.
		if (User.charing.Equals("-1")) {
			goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
		}
		
		
		
		if(User.charing.Equals("-1"))
		{
			goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
		}

		goChat.transform.parent = gameObject.transform;
		goChat.transform.localPosition = new Vector3 (0, 0, 0);
		goChat.transform.localScale = new Vector3 (1, 1, 1);
		goChat.SetActive(false);
		
		goQuitGame.SetActive(false);
		PelviRexLoadView.instance.hiddenLoading ();
	}

	/// <summary>
	/// đang reconnect lại 
	/// - Kiểm tra xem có thông tin bàn không
	/// - Kiểm tra xem gameBegin đang có không
	/// </summary>
	/// <param name="ev">Ev.</param>
	private void handelePluginReconnect(PluginMessageEvent ev)
	{
		EsObject roomEsObject = ev.Parameters.getEsObject ("p",null);
		
		Debug.Log ("Khoa"+ev.Parameters.getInteger("b",0));
		title.GetComponent<UILabel>().text = "Sâm  - "+ev.Parameters.getInteger("b",0);
		GameInfo.name_banchoi_select = ev.Parameters.getInteger("b",0).ToString();
		
		
		Util.Log ("thong tin cua minh");
		isPlaying = true;
	
		if (roomEsObject != null) 
		{
			// User.uuid is overwritten before the player loop, so the local-player match on "5"
			// below uses the uuid from this snapshot.
			User.uuid = roomEsObject.getString("5",string.Empty);
			User.userName = roomEsObject.getString("u",string.Empty);
		}
		
		int[] arrCardRemain = null;
		
		// Get Status game
		int status = ev.Parameters.getInteger ("16",0);
		
		// lay danh sach ng choi
		EsObject[] arrPlayers = ev.Parameters.getEsObjectArray("18",null);
		
		// Clearing mutates the shared list, so every earlier seat assignment becomes stale until
		// fillPosition below.
		_arrPlayers.Clear();
		if (arrPlayers != null) 
		{
			foreach(EsObject p in arrPlayers)
			{
				Player play = new Player();
				play.numberRemainCardTL = p.getInteger("nCs",0);
				play.uuid = p.getString("5",string.Empty);
				play.userName = p.getString("u",string.Empty);
				play.money = p.getString("6",string.Empty);
				// A missing seat position defaults to 4.
				play.position = p.getInteger("9",4);
				play.currentBet = p.getString("cB",string.Empty);
				// kiem tra xem co phai la chu phong khong 
				play.isOwner = p.getBoolean("11",false);
				if(User.uuid.Equals(play.uuid))
				{
					arrCardRemain = p.getIntegerArray("20",null);
					
					// kiem tra xem chơi có phải chủ phòng không , vào khi đang chơi
					if(play.isOwner && status == 3)
					{
						_btnBatDau.SetActive(true);
						go_btnChangeBet.SetActive(true);
					}
				}
				
				play.avatar = "sg_avata";
				
				_arrPlayers.Add(play);
			}
		}
		
		// Seats must hold their players before the loop below reads numberRemainCardTL from each
		// occupied seat.
		fillPosition();
		foreach(GameObject gameOver in arrPlayerView)
		{
			if(gameOver.GetComponent<playView>().player!=null)
			{
				if(!gameOver.name.Equals("Ghe1")){
					if(status == (int)GameState.GameXam_PlayerHaveTurn || status == 14)
					{
						
						if(gameOver.GetComponent<playView>().player.numberRemainCardTL > 0)
						{
							gameOver.GetComponent<playView>().goCardConLai.SetActive(true);
							gameOver.GetComponent<playView>().goCardConLai.transform.GetChild(1).GetComponent<UILabel>().text = gameOver.GetComponent<playView>().player.numberRemainCardTL.ToString();
						}
					}
				}
			}
		}
		Util.Log("RUN onGetPoker 1");
	
		isPlaying = true;
		if(arrCardRemain != null)
		{
			if(status == (int)GameState.GameXam_PlayerHaveTurn || status == 14)
			{
				// Card numbers are sorted ascending before insertion, as in onGetPoker. Here they
				// go in through insertNumber with dealCardEnable off, instead of the dealCard
				// path.
				System.Array.Sort(arrCardRemain);
				foreach(int i in arrCardRemain)
				{
					Util.Log("mang card"+i.ToString());
				}
				mePhom.GetComponent<TUPhom>().dealCardEnable = false;
				mePhom.GetComponent<TUPhom>().clearTuPhom();
				mePhom.GetComponent<TUPhom>().arrNumberCards = arrCardRemain;
				mePhom.GetComponent<TUPhom>().insertNumber(arrCardRemain,false);
				_btnXepSap.SetActive(true);
			}
		}
		
		// dang den luot cua nguoi choi
		if(status == (int)GameState.GameXam_PlayerHaveTurn)
		{
			// "cP" is the uuid whose turn it is. Every seat timer is zeroed first, so only that
			// seat runs a countdown.
			string uuidCurrent = ev.Parameters.getString("cP",string.Empty);
			foreach(GameObject go1 in arrPlayerView)
			{
				go1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
			}
			GameObject gheNGuoiDanh1 = getGheFromName(uuidCurrent);
			if(gheNGuoiDanh1 != null)
			{
				Debug.Log("tran binh");
				// "rmT" is in milliseconds and integer division gives whole seconds. For example,
				// 14500 becomes 14. drawTime applies the value one frame later.
				StartCoroutine(drawTime(gheNGuoiDanh1,ev.Parameters.getInteger("rmT",0)/1000));
			}
			_btnBaoXam.SetActive(false);
			_btnHuyXam.SetActive(false);
			if(uuidCurrent.Equals(User.uuid))
			{
				_btnDanh.SetActive(true);
				_btnBoLuot.SetActive(true);
			}
			else {
				_btnDanh.SetActive(false);
				_btnBoLuot.SetActive(false);
			}
			// "cDC" holds the cards currently on the table. Both table containers are cleared
			// first, so the snapshot's play is the only one shown.
			int[] arrCardDanh = ev.Parameters.getIntegerArray("cDC",null);
			if(arrCardDanh != null)
			{
				otherPhom.GetComponent<TUPhom>().clearTuPhom();
				otherNewPhom.GetComponent<TUPhom>().clearTuPhom();
				otherPhom.GetComponent<TUPhom>().insertNumber(arrCardDanh,false);
			}
		}
		if(status == 14)
		{
			_btnBaoXam.SetActive(true);
			_btnHuyXam.SetActive(true);
		}
		PelviRexLoadView.instance.hiddenLoading();
	}



	/// <summary>
	/// IEnumerator drawTime.
	/// </summary>
	/// <returns>The time.</returns>
	/// <param name="gheNGuoiDanh1">Ghe Nguoi Danh.</param>
	IEnumerator drawTime(GameObject gheNGuoiDanh1,int time)
	{
		yield return null;
		gheNGuoiDanh1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = time;
	}

	/// <summary>
	/// Raises the public message event event.
	/// </summary>
	/// <param name="ev">Ev.</param>
	private void onPublicMessageEvent (PublicMessageEvent ev)
	{
		GameObject goChat = getGheFromName (ev.UserName);
		
		if (goChat != null) 
		{
			goChat.GetComponent<playView> ().goTapChat.GetComponent<TapChat> ().setText (ev.Message);
		}
		
	}
	/// <summary>
	///  hien thi dang thong bao 
	/// </summary>
	/// <param name="ev">Ev.</param>
	private void onPrivateMessageEvent(PrivateMessageEvent ev)
	{
		Debug.Log ("sadasda asda sdas"+ev.Message);
		// Messages of six characters or fewer, and longer ones starting with "invite", are
		// ignored.
		if(ev.Message.Length >6 && !ev.Message.Substring(0,6).Equals("invite"))
		{
			goNotify.SetActive(true);
			lbNotify.text = ev.Message;
			
			// The tween runs from +xMove to -xMove over xMove/50 seconds, so the speed is always
			// 100 units per second. For example, a label 400 wide gives xMove 700, a 14-second
			// duration and a 1400-unit path.
			float xMove = lbNotify.GetComponent<UILabel>().width/2 + 500;
			lbNotify.GetComponent<TweenPosition>().from = new Vector3(xMove,0,0);
			
			lbNotify.GetComponent<TweenPosition>().to = new Vector3(-xMove,0,0);
			
			lbNotify.GetComponent<TweenPosition>().duration = (10*xMove)/500;
			
			StartCoroutine(onFinishNotify());
		}
		
		
	}

	/// <summary>
	/// Hides the banner ten seconds after it was started, whatever the tween is doing.
	/// </summary>
	IEnumerator onFinishNotify()
	{
		yield return new WaitForSeconds(10);
		goNotify.SetActive(false);
	}

	public void onSapXep()
	{
		mePhom.GetComponent<TUPhom>().sapXepPhomWhenClickNutDemLA();
	}
	public void inItUI()
	{	
	}
	
	/// <summary>
	/// Reports Sâm. clickHuyXam sends the same message with false to cancel. The server's
	/// GCMD_SAM_ME_ME reply swaps which of the two buttons is visible.
	/// </summary>
	public void clickBaoXam()
	{
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.BaoHuySam(GameInfo.zoneID, GameInfo.roomID,true));
	}
	
	public void clickHuyXam()
	{
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.BaoHuySam(GameInfo.zoneID, GameInfo.roomID,false));
	}
	
	public void clickNapthe()
	{
		goQuitGame.SetActive(false);
		PelviRexNapThe.instance.setShow();
	}

	/// <summary>
	/// Shows the loading overlay until a server reply handler hides it, for example the deal or an
	/// error.
	/// </summary>
	public void batDau()
	{
		PelviRexLoadView.instance.showLoading ();
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.startGame(GameInfo.zoneID,GameInfo.roomID));
	}

	public void clickVQGD()
	{
		// The wheel button's collider stays off until a LuckyCyclePlugin 706 reply arrives with a
		// non-null "packs" array.
		btVqgd.GetComponent<BoxCollider>().enabled = false;
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getItemLuckyCycle());
	}

	/// <summary>
	/// Sends the selected cards. With none selected it shows a message and sends nothing. The hand
	/// is not changed here; the cards leave it only when danhBaiThanhCong gets the server's
	/// confirmation.
	/// </summary>
	public void danhBai()
	{
		int[] arrCard = mePhom.GetComponent<TUPhom> ().getArrCardPush ();
		if (arrCard.Length == 0) {
			PelviRexMess.instance.setText ("Bạn chưa chọn lá bài để đánh!");
		} else {
			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.danhBai(arrCard,GameInfo.zoneID, GameInfo.roomID));
		}
	}
	
	public void boLuot()
	{
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.boLuot(GameInfo.roomID,GameInfo.zoneID));
	}
	
	/// <summary>
	/// Hiển thị view đổi mức cược
	/// </summary>
	public void OnShowChangeBet()
	{
		go_panelChangeBet.SetActive (true);
	}
	/// <summary>
	/// Marks a quit in progress and sends the quit request. The scene change happens in onQuitGame
	/// or onJoinRoomEvent.
	/// </summary>
	public void quytGame()
	{
		PelviRexLoadView.instance.showLoading ();
		isQuitGame = true;
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.quitGame(GameInfo.zoneID, GameInfo.roomID));
	}

	/// <summary>
	/// Routes plugin messages by plugin name. "cmd" defaults to 7777 when missing, which matches
	/// none of the branches below.
	/// </summary>
	private void onPluginMessageEvent (PluginMessageEvent ev)
	{
		Util.Log ("PLUGIN NAME "+ev.PluginName);
		// plug in handle action game.  
		EsObject es = ev.Parameters;
		string plugInName = ev.PluginName;
		int command = ev.Parameters.getInteger ("cmd", 7777);
		
		// Phuong thuc xu ly Relogin
		if (ev.PluginName.Equals ("LaGenteCore") &&ev.Parameters.getString ("l", null)!=null &&ev.Parameters.getString ("l").Equals ("ok")) {
			goSocket.GetComponent<PelviRexSocket>().handleLoginAgain(ev);
			return;
		}
		if (plugInName.Equals ("NodePlugin")) {
			Util.Log ("RUN DAY 1");
			handleTienLen (ev);
		} else if(plugInName.Contains("LuckyCyclePlugin"))
		{
			PelviRexLoadView.instance.hiddenLoading();
			// Command 706 stores the wheel packs in GameInfo and opens the wheel only when packs
			// are present. Command 91 shows the notice text "m" unless the sender "u" is the local
			// user.
			if(command == 706)
			{
				GameInfo.arrPacks = es.getEsObjectArray("packs",null);
				if(GameInfo.arrPacks != null) {
					btVqgd.GetComponent<BoxCollider>().enabled = true;
					pf_VongQuayGiaiDen.SetActive(true);
				}
			}
			else if(command == 91)
			{
				if(!User.userName.Equals(ev.Parameters.getString("u",string.Empty)))
				{
					goNotify.SetActive(true);
					lbNotify.text = ev.Parameters.getString("m",string.Empty);
					StartCoroutine(onFinishNotify());
				}
			}
		}
		else if(plugInName.Equals ("RemittancePlugin")) 
		{
			// A money transfer updates balances only when the recipient name "104" equals the
			// local user name. It shows the sender "102" and the formatted amount "108", then
			// writes the new balance "106" to User.money, to the matching player and to seat 0's
			// label.
			if(command == 91)
			{
				string id_toanhang = ev.Parameters.getString("102",string.Empty);
				
				string userNameTo = ev.Parameters.getString("104",string.Empty);
				string uuidTo = ev.Parameters.getString("105",string.Empty);
				string newBalance = ev.Parameters.getString("106",string.Empty);
				string oldBalance = ev.Parameters.getString("107",string.Empty);
				
				string amountMone = ev.Parameters.getString("108",string.Empty);
				
				if(userNameTo.Equals(User.userName)) {
					gO_ChuyenThanhCong.SetActive(true);
					gO_ChuyenThanhCong.transform.GetChild(1).transform.GetChild(3).GetComponent<UILabel>().text = "Bạn nhận được "+Save.convertMoney(amountMone)+" từ "+id_toanhang+". \n Chúc bạn chơi game vui vẻ.";
					
					User.money = newBalance;
					foreach(Player p in _arrPlayers)
					{
						if(p.userName.Equals(User.userName))
						{
							p.money = newBalance;
							break;
						}
					}
					arrPlayerView[0].GetComponent<playView>().setTextMoney(newBalance);
				}
				
			}
		}
		
	}
	
	/// <summary>
	/// Resets the table for a new deal. It hides the results, the report buttons and the clock, and
	/// shows the counter at "10" on each occupied seat except Ghe1. The "20" hand is sorted, the
	/// container is cleared and the deal starts next frame, with fifteen card sounds if sound is
	/// on.
	/// </summary>
	private void onGetPoker(PluginMessageEvent ev)
	{
		Util.Log("RUN onGetPoker 1");
		go_btnChangeBet.SetActive(false);
		// hidden all board end round.
		goKetQuaVIew.SetActive(false);
		
		_btnBaoXam.SetActive(false);
		_btnHuyXam.SetActive(false);
		
		goClock.SetActive(false);
		timeClock = 1.0f;
		isPlaying = true;
		_btnBatDau.SetActive (false);
		foreach(GameObject goV in arrPlayerView)
		{
			// This condition guards only the counter update. setPlayerGameState below clears the
			// state text on every seat, occupied or not.
			if(goV.GetComponent<playView>().player!=null)
				
				if(!goV.name.Equals("Ghe1")){
					goV.GetComponent<playView>().goCardConLai.SetActive(true);
					goV.GetComponent<playView>().goCardConLai.transform.GetChild(1).GetComponent<UILabel>().text = "10";
				}
			goV.GetComponent<playView>().setPlayerGameState(string.Empty);
		}
		//container card to get numer by bai tien len.
		int[] arrPorker = ev.Parameters.getIntegerArray ("20", null);
		if (arrPorker != null) {
			
			System.Array.Sort(arrPorker);
			foreach(int i in arrPorker)
			{
				Util.Log("mang card"+i.ToString());
			}
			mePhom.GetComponent<TUPhom>().clearTuPhom();

			StartCoroutine(delayDealCard(arrPorker));
			if(Save.isSound)
			{
				playSound(15);
			}
		} else {
			
			// A deal message without "20" leaves the hand as it was and only shows an error text.
			PelviRexMess.instance.setText("Lỗi lấy card");
		}
		
		
		
		// After a two-second timer the sort button appears. onFinishTuTime unsubscribes itself, so
		// the handler does not pile up across deals.
		TuTimer.instance (gameObject).Begin (2f);
		gameObject.GetComponent<TuTimer> ().onFinish += new TuTimer.Finish (onFinishTuTime);
	
	}

	/// <summary>
	/// Plays the card sound numberCard times.
	/// </summary>
	private void playSound(int numberCard)
	{
		if(numberCard >0)
		{
			StartCoroutine(playSoundCard(numberCard));
		}
	}

	IEnumerator playSoundCard(int numberCard)
	{
		yield return new WaitForSeconds(0.1f);
		title.GetComponent<AudioSource>().Play();
		numberCard--;
		playSound(numberCard);
	}
	
	/// <summary>
	/// Handles the tu time. when run on finish this state 
	/// </summary>
	private void onFinishTuTime (float timeDiff,GameObject goParent)
	{
		gameObject.GetComponent<TuTimer> ().onFinish -= new TuTimer.Finish (onFinishTuTime);
		_btnXepSap.SetActive(true);
	}
	#region Core Of Xam

	/// <summary>
	/// Game-command dispatcher. Most replies hide the loading overlay before handling, because the
	/// matching request showed it.
	/// </summary>
	private void handleTienLen (PluginMessageEvent ev)
	{
		
		int command = ev.Parameters.getInteger ("cmd", 7777);
		
		switch (command) {
		case GameCommand.GCMD_ERRROR:
			PelviRexLoadView.instance.hiddenLoading ();
			onError (ev);
			break;
		case GameCommand.GCMD_NOTIFY_USER_IN_ZONE:
			if(!User.userName.Equals(ev.Parameters.getString("u",string.Empty)))
			{
				goNotify.SetActive(true);
				lbNotify.text = ev.Parameters.getString("m",string.Empty);
				StartCoroutine(onFinishNotify());
			}
			break;
		case GameCommand.GCMD_RECONNECT:
			handelePluginReconnect(ev);
			break;
		// Only the first player whose userName matches "u" gets the new uuid "5". Seat lookups by
		// uuid use it from then on.
		case GameCommand.GCMD_UPDATE_UUID:
			{
				string userName = ev.Parameters.getString("u",string.Empty);
				foreach(Player play in _arrPlayers)
				{
					if(play.userName.Equals(userName))
					{
						play.uuid = ev.Parameters.getString("5",string.Empty);
						break;
					}
				}
			}
			break;
		case GameCommand.GCMD_PLAYER_SET_NEW_CURRENTBET:
			PelviRexLoadView.instance.hiddenLoading();
			PelviRexMess.instance.setText("Phải chờ 5 giây sau khi đổi mức cược mới được bắt đầu");
			break;
		// "98" true marks the seat "Báo Xâm" and, for the local player, swaps to the cancel
		// button. false clears the mark, shows "Hủy Báo" in white and swaps back.
		case GameCommand.GCMD_SAM_ME_ME:
			{
				string uuid = ev.Parameters.getString ("5", string.Empty);
				bool isActive = ev.Parameters.getBoolean("98",false);
				GameObject goChat = getGheFromName(uuid);
				if(goChat != null)
				{
					if(isActive)
					{
						goChat.GetComponent<playView>().setPlayerGameState("Báo Xâm");
						if(uuid.Equals(User.uuid)) 
						{
							_btnBaoXam.SetActive(false);
							_btnHuyXam.SetActive(true);
						}
					}
					else
					{
						goChat.GetComponent<playView>().setPlayerGameState(string.Empty);
						goChat.GetComponent<playView> ().textChat.GetComponent<UILabel>().color = new Color(255f/255,255f/255,255f/255,255f/255);
						goChat.GetComponent<playView>().setTextChat("Hủy Báo");
						if(uuid.Equals(User.uuid))
						{
							_btnBaoXam.SetActive(true);
							_btnHuyXam.SetActive(false);
						}
					}
					
				}
			}
			
			break;
		case GameCommand.GCMD_SAM_110:
			{
				string uuid = ev.Parameters.getString ("5", string.Empty);
				
				GameObject goChat = getGheFromName(uuid);
				if(goChat != null)
				{
					goChat.GetComponent<playView>().setPlayerGameState("Báo 1");
					
				}
			}
			
			break;
		case GameCommand.GCMD_QUIT_ROOM:
			onQuitGame(ev);
			break;
			/*
			 *  Handle Brach when match end send information
			 * 
			 */
		case GameCommand.GCMD_ENDMATCH:
			PelviRexLoadView.instance.hiddenLoading ();
			onMatchEnd (ev);
			break;
		case GameCommand.GCMD_USER_OUT_ROOM_SUCESS:
			PelviRexLoadView.instance.hiddenLoading ();
			onPlayerLeaveRoom(ev);
			break;
		case GameCommand.GCMD_USER_JOIN_ROOM_SUCESS:
			PelviRexLoadView.instance.hiddenLoading ();
			onPlayerJoinRoom(ev);
			break;
		case GameCommand.GCMD_UPDATE_ROOM:
			// "15" is read with no default. 1 hides the clock, 2 answers with a ping, and 3 shows
			// the start controls if the local player is already flagged owner in _arrPlayers.
			int type = ev.Parameters.getInteger("15");
			if(type == 1)
			{
				timeClock = 1.0f;
				goClock.SetActive(false);
			}
			else if(type == 2) {
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID,GameInfo.roomID));
			} else if(type == 3) {
				// chu phong roi phong active bat dau
				foreach(Player me in _arrPlayers)
				{
					if( me.uuid== User.uuid && me.isOwner) {
						_btnBatDau.SetActive(true);
						go_btnChangeBet.SetActive(true);
						break;
					}
				}
			}
			break;
		case GameCommand.GCMD_PLAYER_DEAL_CARD:
			PelviRexLoadView.instance.hiddenLoading ();
			onGetPoker(ev);
			break;
		case GameCommand.GCMD_ADMIN_ROOM:
			PelviRexLoadView.instance.hiddenLoading ();
			onIsMastOwerRoom(ev);
			break;
		case GameCommand.GCMD_PLAYER_OUT_CARD_SUCESS:
			PelviRexLoadView.instance.hiddenLoading () ;
			
			danhBaiThanhCong(ev);
			break;
		case GameCommand.GCMD_PLAYER_HAVE_TURN:
		{
				goClock.SetActive(false);
				_btnBaoXam.SetActive(false);
				_btnHuyXam.SetActive(false);
				
				PelviRexLoadView.instance.hiddenLoading () ;
				onPlayerHaveIsTurn (ev);
			}
			break;

		case GameCommand.GCMD_PLAY_END:
			PelviRexLoadView.instance.hiddenLoading ();
			onMatchEnd (ev);
			break;
		case GameCommand.GCMD_PLAYER_CHOOSE_PASS:
			PelviRexLoadView.instance.hiddenLoading ();
			onBoLuot(ev);
			break;
		case GameCommand.GCMD_FINISH_ROWS:
			// Het vong
			PelviRexLoadView.instance.hiddenLoading ();
			onNextRound(ev);
			break;
		case GameCommand.GCMD_CHAT_CHEM:
			PelviRexLoadView.instance.hiddenLoading ();
			onChatChem(ev);
			break;
		case GameCommand.GCMD_UPDATED_GAME_COIN:
			if(ev.Parameters.getString("5",string.Empty).Equals(User.uuid))
			{
				User.money = ev.Parameters.getString("6",string.Empty);
				
			}
			break;
		case GameCommand.GCMD_SET_NEW_CURRENTBET:
			break;
		case GameCommand.GCMD_CHAT_CHEM_POPUP_MESSAGE:
			onChatChem(ev);
			break;
		case GameCommand.GCMD_XAM_USER_POPUP_MESS:
			break;
		case GameCommand.GCMD_MESSAGE:
			// The string code "4" is turned into a fixed text. A code not listed leaves the
			// message empty, and that empty text is still passed to setText.
			string errCode = ev.Parameters.getString("4");
			string message = string.Empty;
			if(errCode.Equals("99"))
			{
				message = "Trùng IP";
			}
			else if(errCode.Equals("105"))
			{
				message = "Không đủ tiền";
			}
			else if(errCode.Equals("12"))
			{
				message = "số người chơi không đủ bắt đầu";
			}
			else if(errCode.Equals("11"))
			{
				message = "Nếu bàn đã đang chơi rồi, sẽ không được start";
			}
			else if(errCode.Equals("7"))
			{
				message = "không phải là chủ phòng";
			}
			else if(errCode.Equals("15"))
			{
				message = "Game chưa bắt đầu";
			}
			else if(errCode.Equals("6"))
			{
				message = "Chưa đến lượt đánh";
			}
			else if(errCode.Equals("13"))
			{
				message = "Khong phai nhom bai danh";
			} 
			else if(errCode.Equals("2"))
			{
				message = "danh bai khong phai cua minh";
			} 
			else if(errCode.Equals("16"))
			{
				message = "Người chơi đầu tiên không đc đánh quân nhở nhất";
			}
			else if(errCode.Equals("17"))
			{
				message = "bon doi thong khong hop le";
			}
			else if(errCode.Equals("9"))
			{
				message = "bai danh khong hop le";
			}
			else if(errCode.Equals("18"))
			{
				message = "người chơi là người chiến thắng phải đánh vòng mới không được bỏ lượt";
			}
			PelviRexMess.instance.setText(message);
			break;
		case GameCommand.GCMD_UPDATE_BET_ROOM:
			updateRoom(ev,GameCommand.GCMD_UPDATE_BET_ROOM);
			break;
		case GameCommand.GCMD_UPDATE_USER_BET_ROOM:
			updateRoom(ev,GameCommand.GCMD_UPDATE_USER_BET_ROOM);
			break;
		case GameCommand.GCMD_DESTROY_ROOM:
			Util.Log("XOA BAN");
			updateRoom(ev,GameCommand.GCMD_DESTROY_ROOM);
			break;
		case GameCommand.GCMD_XAM_USER_OUT_ROOM:
			onPlayerLeaveRoom(ev);
			break;
		// A new round starts. Both table piles are cleared, and the player "7" gets a 20-second
		// seat timer and, if local, the play and pass buttons.
		case GameCommand.GCMD_CARD_PLAY_START_ROUND:
			otherPhom.GetComponent<TUPhom>().clearTuPhom();
			otherNewPhom.GetComponent<TUPhom>().clearTuPhom();
			string uuidChuyenLuot1 = ev.Parameters.getString("7");
			foreach(GameObject go1 in arrPlayerView)
			{
				go1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
			}
			GameObject gheNGuoiDanh1 = getGheFromName(uuidChuyenLuot1);
			
			if(gheNGuoiDanh1 != null)
			{
				gheNGuoiDanh1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 20.0f;
			}
			
			
			if(uuidChuyenLuot1.Equals(User.uuid))
			{
				_btnDanh.SetActive(true);
				_btnBoLuot.SetActive(true);
			}
			else {
				_btnDanh.SetActive(false);
				_btnBoLuot.SetActive(false);
			}
			break;
		// Starts the 15-second countdown that Update ticks once per second, and shows both report
		// buttons.
		case GameCommand.GCMD_SAM_NOTIFY:
			Util.Log("MỜI XÂM");
			goClock.SetActive(true);
			isActiveClock = true;
			intevalTime = 1.0f;
			timeClock = 15;
			lblClock.text = timeClock.ToString();
			_btnBaoXam.SetActive(true);
			_btnHuyXam.SetActive(true);
			break;
			
		case GameCommand.GCMD_BAC_CHUNG_NOTIFY_PLAYER_CHAN:
			break;
		case GameCommand.GCMD_XAM_USERINFO:
			break;
			// join zone new
		case  GameCommand.GCMD_XAM_USERINFO_FROM_WORLD:
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1",0),ev.Parameters.getInteger("2",0)));
			break;
		// Clears the stored previous zone and room ids to -1 and sets isQuitGame before joining
		// the zone "1" and room "2" from the message.
		case GameCommand.GCMD_XAM_USERINFO_FROM_OTHER_ROOM:
			GameInfo.zoneIDOld = -1;
			GameInfo.roomIDOld = -1;
			isQuitGame = true;
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1",0),ev.Parameters.getInteger("2",0)));
			break;
		default:
			break;
			
		}
	}

	#endregion
	
	/// <summary>
	/// Keeps GameInfo.listBanTrongPhong in step with room updates. A bet update writes "4" into the
	/// first table whose "3" matches. A destroy removes the first match. A user-bet update appends
	/// the "data" object as it is, null included.
	/// </summary>
	private void updateRoom(PluginMessageEvent ev,int type)
	{
		if(type == GameCommand.GCMD_UPDATE_BET_ROOM)
		{
			int roomID = ev.Parameters.getInteger("3",0);
			for(int i = 0 ; i < GameInfo.listBanTrongPhong.Count ; i++)
			{
				EsObject table = GameInfo.listBanTrongPhong[i];
				if( table.getInteger("3") == roomID)
				{
					table.setInteger("4",ev.Parameters.getInteger("4",0));
					GameInfo.listBanTrongPhong[i] = table;
					break;
				}
			}
		}
		else if(type == GameCommand.GCMD_DESTROY_ROOM)
		{
			Util.Log("XOA BAN NHE");
			int roomID = ev.Parameters.getInteger("3");
			for(int i = 0 ; i < GameInfo.listBanTrongPhong.Count ; i++)
			{
				EsObject table = GameInfo.listBanTrongPhong[i];
				if( table.getInteger("3") == roomID)
				{
					GameInfo.listBanTrongPhong.Remove(table);
					break;
				}
			}
		}
		else if(type == GameCommand.GCMD_UPDATE_USER_BET_ROOM)
		{
			EsObject table = ev.Parameters.getEsObject("data",null);
			GameInfo.listBanTrongPhong.Add(table);
		}
	}
	
	
	/// <summary>
	/// fill list players to current position.
	/// </summary>
	private void fillPosition()
	{
		int me = 0;
		foreach(GameObject goPlayerView in arrPlayerView)
		{
			// Every seat is emptied first, so a seat whose player left keeps no stale reference.
			goPlayerView.GetComponent<playView>().player = null;
		}
		foreach(Player player in _arrPlayers)
		{
			player.positionNew = player.position;
		}
		
		foreach(Player player in _arrPlayers)
		{
			if(player.uuid.Equals(User.uuid))
			{
				me = player.positionNew;
				break;
			}
		}
		
		int compare = 0;
		if(me!=0)
		{
			compare = arrPlayerView.Length - me;
			foreach(Player player in _arrPlayers)
			{
				int newPosition = player.positionNew+compare;
				if(newPosition>=arrPlayerView.Length)
				{
					newPosition = newPosition - (arrPlayerView.Length);
				}
				player.positionNew = newPosition;
			}
		}
		
		
		
		
		foreach(Player p in _arrPlayers)
		{
			GameObject goPlayer = arrPlayerView[p.positionNew];
			goPlayer.GetComponent<playView>().player = p;
		}
		
	}
	/// <summary>
	/// Countdown state for goClock. Update subtracts deltaTime from intevalTime, and each time it
	/// reaches zero, one second comes off timeClock.
	/// </summary>
	float timeClock;
	bool isActiveClock = false ;
	float intevalTime = 1;

	// Update is called once per frame
	void Update ()
	{
		if(isActiveClock)
		{
			intevalTime -= Time.deltaTime;
			if(intevalTime<=0) 
			{
				intevalTime = 1f;
				timeClock--;
				lblClock.text = timeClock.ToString();
				// At zero the clock hides and stops. A countdown started at 15 hides after about
				// 15 seconds.
				if(timeClock<=0)
				{
					isActiveClock = false;
					goClock.SetActive(false);
				}
			}
		}
	}

	void LateUpdate()
	{

	}

	/// <summary>
	/// Builds a fresh player list from "6", using key names different from the other handlers.
	/// Assigning it detaches _arrPlayers from GameInfo.arrPlayer before re-seating.
	/// </summary>
	public void onCreateRoomZ(PluginMessageEvent ev)
	{
		EsObject[] arrPlayers = ev.Parameters.getEsObjectArray("6");
		List<Player> arrPlayer = new List<Player>();
		for (int i =0 ; i < arrPlayers.Length ; i++) 
		{
			EsObject play = arrPlayers[i];
			Player player =new Player();
			player.uuid = play.getString("5",string.Empty);
			player.userName = play.getString("51");
			player.money = play.getString("10");
			player.position = play.getInteger("26");
			player.isOwner = play.getBoolean("61");
			player.avatar = "sg_avata";
			arrPlayer.Add(player);
		}
		Util.Log("so luong nguoi choi"+arrPlayer.Count.ToString());
		_arrPlayers = arrPlayer;
		fillPosition();
		
	}
	
	/// <summary>
	/// True when the two arguments are different object references, even if their fields match.
	/// </summary>
	private bool isNotFour(Player n,Player m)
	{
		return (!object.ReferenceEquals(n,m));
	}
	
	/// <summary>
	/// Reads state "15" and changes isPlaying only for the turn state (true) and the end-of-match
	/// state (false).
	/// </summary>
	private void onStatusGame(PluginMessageEvent ev)
	{
		int gameState = ev.Parameters.getInteger ("15", 0);
		
		switch (gameState) {
		case (int)GameState.GameXam_NotYetBegin:
			break;
		case (int)GameState.GameXam_NewRound:
			break;
		case (int)GameState.GameXam_PlayerSpecial:
			break;
		case (int)GameState.GameXam_PlayerHaveTurn:
			isPlaying = true;
			break;
		case (int)GameState.GameXam_EndMatch:
			isPlaying = false;
			break;
		default:
			break;
		}
	}

	
	
	/// <summary>
	/// Save.isBack is set before any scene load. "r" equal to "World" goes to zone select.
	/// Otherwise the room list "7" replaces listBanTrongPhong before loading room select, and if
	/// "7" is missing no scene is loaded.
	/// </summary>
	private void onQuitGame(PluginMessageEvent ev)
	{
		Save.isBack = true;
		if(ev.Parameters.getString ("r",string.Empty) .Equals("World"))
		{
			Application.LoadLevel("SelectZone");
		}
		else {
			GameInfo.arrPhong = ev.Parameters.getEsObjectArray("7",null);
			if(GameInfo.arrPhong!=null)
			{
				if(GameInfo.listBanTrongPhong.Count!=0)
				{
					GameInfo.listBanTrongPhong.Clear();
				}
				foreach(EsObject es in GameInfo.arrPhong)
				{
					GameInfo.listBanTrongPhong.Add(es);
				}
				Application.LoadLevel("SelectRoom");
			}
		}
		
	}

	private void onLeveRoom(LeaveRoomEvent ev)
	{
		Util.Log("RUN ON LEVEATE "+Application.loadedLevelName);
	}

	/// <summary>
	/// Adds the joining player from the message's flat fields, with a default position of 4, and
	/// re-seats everyone.
	/// </summary>
	private void onPlayerJoinRoom(PluginMessageEvent ev)
	{
		Util.Log("=== >> CO NGUOI JOIN PHONG");
		// them 1 nguoi moi
		EsObject play = ev.Parameters;
		
		Player player =new Player();
		player.uuid = play.getString("5",string.Empty);
		player.userName = play.getString("u",string.Empty);
		player.money = play.getString("6",string.Empty);
		player.position = play.getInteger("9",4);
		player.isOwner = play.getBoolean("11",false);
		player.avatar = "sg_avata";
		_arrPlayers.Add(player);
		Util.Log("Danh sach MOI "+_arrPlayers.Count);
		//fill position new player
		fillPosition();
	}

	void onJoinRoomEvent(JoinRoomEvent ev)
	{
		if(isQuitGame)
		{
			isQuitGame = false;
			Application.LoadLevel("SelectRoom");
		}
	}


	/// <summary>
	/// The local player's own leave message is ignored. Another player is removed from _arrPlayers
	/// only when a seat was found for them. The break after Remove avoids continuing a foreach over
	/// a list that just changed, which would throw.
	/// </summary>
	private void onPlayerLeaveRoom(PluginMessageEvent ev)
	{
		Util.Log("co nguoi roi phong");
		string uuid = ev.Parameters.getString ("5", string.Empty);
		GameObject goGhe = getGheFromName(uuid);
		if (uuid.Equals (User.uuid)) {
			return;
		}
		if(goGhe != null)
			{
			// da doi vi tri
			goGhe.GetComponent<playView>().player = null;
			goGhe.GetComponent<playView>().goCardConLai.SetActive(false);
			goGhe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
			goGhe.GetComponent<playView>().setPlayerGameState(string.Empty);
			foreach(Player p in _arrPlayers)
			{
				if(p.uuid.Equals(uuid))
				{
					_arrPlayers.Remove(p);
					break;
				}
			}
		}
		Util.Log("Danh sach con lai "+_arrPlayers.Count);
	}

	private void onIsMastOwerRoom(PluginMessageEvent ev)
	{
		string uuid = ev.Parameters.getString ("5",string.Empty);
		GameObject goGhe = getGheFromName(uuid);
		if(goGhe != null)
		{
			// Marks the new owner's seat. The start controls appear for the local player only
			// between games.
			goGhe.GetComponent<playView>().player.isOwner = true;
			goGhe.GetComponent<playView>().imgOwner.SetActive(true);
		}
		
		if(uuid.Equals(User.uuid) && !isPlaying )
		{
			// nếu là chủ phòng bắt đầu game và đang không chơi thì mới xuất hiện nut bắt đầu
			_btnBatDau.SetActive (true);
			go_btnChangeBet.SetActive(true);
		}
	}

	/// <summary>
	/// The turn's uuid is read from "5", falling back to "u" when that is empty. All seat timers
	/// are zeroed, the current seat gets 20 seconds, and only the local player's turn shows the
	/// play and pass buttons.
	/// </summary>
	private void onPlayerHaveIsTurn(PluginMessageEvent ev)
	{
		string uuid  = string.Empty;
		uuid = ev.Parameters.getString ("5", string.Empty);

		if(uuid.Equals(string.Empty))
		{
			uuid = ev.Parameters.getString("u",string.Empty);
		}
		foreach(GameObject go1 in arrPlayerView)
		{
			go1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
		}
		GameObject gheNGuoiDanh1 = getGheFromName(uuid);
		
		if(gheNGuoiDanh1 != null)
		{
			gheNGuoiDanh1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 20.0f;
		}
		if(uuid.Equals(User.uuid))
		{
			_btnDanh.SetActive(true);
			_btnBoLuot.SetActive(true);
		}
		else {
			_btnDanh.SetActive(false);
			_btnBoLuot.SetActive(false);
		}

	}

	private void onBoLuot(PluginMessageEvent ev)
	{
		string uuid = ev.Parameters.getString ("5", string.Empty);
		GameObject goChat = getGheFromName(uuid);
		if(goChat != null)
		{
			// Other players' seats show "Bỏ lượt" in white. For the local player, the card
			// selection is reset instead.
			if(!uuid.Equals(User.uuid)) {
				goChat.GetComponent<playView> ().textChat.GetComponent<UILabel>().color = new Color(255f/255,255f/255,255f/255,255f/255);
				goChat.GetComponent<playView>().setTextChat("Bỏ lượt");
			}
		}
		if(uuid.Equals(User.uuid))
		{
			mePhom.GetComponent<TUPhom>().resetCardPush();
		}
	}

	private void onNextRound(PluginMessageEvent ev)
	{
		otherPhom.GetComponent<TUPhom>().clearTuPhom();
		otherNewPhom.GetComponent<TUPhom>().clearTuPhom();
		string uuid = ev.Parameters.getString ("5", string.Empty);
		foreach(GameObject go1 in arrPlayerView)
		{
			go1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
		}
		GameObject gheNGuoiDanh1 = getGheFromName(uuid);
		
		if(gheNGuoiDanh1 != null)
		{
			gheNGuoiDanh1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 20.0f;
		}
		
		
		if(uuid.Equals(User.uuid))
		{
			_btnDanh.SetActive(true);
			_btnBoLuot.SetActive(true);
		}
		else {
			_btnDanh.SetActive(false);
			_btnBoLuot.SetActive(false);
		}
	}

	/// <summary>
	/// Confirms a play of the cards in "19". The previous table cards move to otherNewPhom first.
	/// The local player's cards are taken out of the hand into otherPhom. Another player's cards
	/// are created from the numbers at that seat's position, and its counter drops by the count;
	/// for example, "10" with 3 cards becomes "7".
	/// </summary>
	private void danhBaiThanhCong(PluginMessageEvent ev)
	{
		if(Save.isSound)
		{
			mePhom.GetComponent<AudioSource>().Play();
		}
		string uuid = ev.Parameters.getString ("5", string.Empty);
		GameObject goChat = getGheFromName(uuid);
		if (goChat != null) {
			goChat.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
			int[] arr = ev.Parameters.getIntegerArray ("19");


			List<GameObject> listRemove = otherPhom.GetComponent<TUPhom>().getListAll();
			if(listRemove!=null)
			{
				otherNewPhom.GetComponent<TUPhom>().addArrCardViewNew(listRemove,true);
			}
			

			if(uuid.Equals(User.uuid))
			{
				List<GameObject> listCardRemove = mePhom.GetComponent<TUPhom>().getListCardRemove(arr);
				otherPhom.GetComponent<TUPhom>().addArrCardViewNew(listCardRemove,true);
				
				_btnDanh.SetActive (false);
				_btnBoLuot.SetActive (false);
			} else {

				Vector3 vectToInser = goChat == null ? new Vector3(0,0,0) : goChat.GetComponent<playView>().goPosition.transform.localPosition; 
				otherPhom.GetComponent<TUPhom>().addArrCardNumber(arr,vectToInser,true);
				int numberCards = System.Convert.ToInt32(goChat.GetComponent<playView>().goCardConLai.transform.GetChild(1).GetComponent<UILabel>().text);
				goChat.GetComponent<playView>().goCardConLai.transform.GetChild(1).GetComponent<UILabel>().text = (numberCards - arr.Length).ToString();
			}

		}else {
			
			Debug.Log("nggggggggggggggggggg"+uuid);
		}
	}
	
	/// <summary>
	/// Finds the first occupied seat whose player has this uuid, and returns null when none does.
	/// </summary>
	private GameObject getGheFromName(string uuid)
	{
		foreach(GameObject go in arrPlayerView)
		{
			if(go.GetComponent<playView>().player != null && go.GetComponent<playView>().player.uuid.Equals(uuid))
			return go;
		}
		return null;
	}
	
	/// <summary>
	/// Maps the numeric "ec" code to a message. Any code not listed shows "Lỗi khác.".
	/// </summary>
	private void onError(PluginMessageEvent ev)
	{
		int ec = ev.Parameters.getInteger ("ec",0);
		switch (ec) {
		case XamServerError.XAM_ONLY_OWNER:
			PelviRexMess.instance.setText ("Chỉ chủ phòng mới được  thực hiện");
			break ;
		case XamServerError.XAM_SHOULD_CONSIDER_SMALLEST_PORKER:
			PelviRexMess.instance.setText("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
			break;
		case XamServerError.XAM_NOT_ALLOWED_PASS_TURN:
			PelviRexMess.instance.setText("Vòng mới không được bỏ lượt.");
			break;
		case XamServerError.XAM_NOT_ENOUGH_USER:
			PelviRexMess.instance.setText("Không đủ người chơi để bắt đầu");
			break;
		case XamServerError.XAM_NOT_ENOUGH_USER_2:
			PelviRexMess.instance.setText("Không đủ người chơi để bắt đầu");
			break;
		case XamServerError.XAM_INVALID_PLAYER:
			PelviRexMess.instance.setText("Chưa đến lượt");
			break;
		case XamServerError.XAM_INVALID_ACTION:
			PelviRexMess.instance.setText("Bài đánh không hợp lệ.");
			break;
		case XamServerError.XAM_AN_CART_ERROR:
			PelviRexMess.instance.setText("Không thể ăn bài.");
			break;
		case XamServerError.XAM_HA_CART_ERROR:
			PelviRexMess.instance.setText("Hạ bài không hợp lệ..");
			break;
		case XamServerError.XAM_ERR_MUST_NOT_HAVE_5S_AT_LAST_PORKER:
			PelviRexMess.instance.setText("Không được để heo cuối.");
			break;
			
		case XamServerError.XAM_SAM_NOT_CORRECT:
			PelviRexMess.instance.setText("Báo sâm không hợp lệ.");
			break;
		case XamServerError.XAM_CAN_NOT_CHANGE_BET:
			PelviRexMess.instance.setText("Không được đổi mức cược khi đang chơi");
			break;
		case XamServerError.XAM_ONLY_MASTER_IS_CHANGE_BET:
			PelviRexMess.instance.setText("Chỉ chủ phòng mới được đổi mức cược");
			break;
		case XamServerError.XAM_CAN_NOT_CHANGE_BET_NOT_ENOUGH_MONEY:
			PelviRexMess.instance.setText("Không đủ tiền để đổi mức cược");
			break;
		default:
			PelviRexMess.instance.setText("Lỗi khác.");
			break;
			
		}
	}

	/// <summary>
	/// Five seconds after a match ends, clears the state text on every seat, such as Báo Xâm or Báo
	/// 1.
	/// </summary>
	IEnumerator delayHiddenBao1()
	{
		yield return new WaitForSeconds(5);
		foreach(GameObject playViewTemp in arrPlayerView)
		{
			playViewTemp.GetComponent<playView>().setPlayerGameState(string.Empty);
		}
	}
	/// <summary>
	/// Handle when comparison end , and then display the content for information .
	/// </summary>
	private void onMatchEnd (PluginMessageEvent  ev )
	{
		_btnBaoXam.SetActive (false);
		_btnHuyXam.SetActive (false);
		StartCoroutine(delayHiddenBao1());
		_btnXepSap.SetActive(false);
		goKetQuaVIew.SetActive (true);
		_btnDanh.SetActive (false);
		_btnBoLuot.SetActive (false);
		otherPhom.GetComponent<TUPhom>().clearTuPhom();
		otherNewPhom.GetComponent<TUPhom>().clearTuPhom();
		isPlaying = false;
		foreach (GameObject go in arrPlayerView) 
		{
			if(!go.name.Equals("Ghe1")){
				go.GetComponent<playView>().goCardConLai.SetActive(false);
			}
			go.GetComponent<playView> ().goTuRound.GetComponent<TuProcessRound> ().timeRun = 0;
		}

		EsObject[] arrUserEnd = ev.Parameters.getEsObjectArray ("18");
		
		// update money for user Add List Gold , Update Money frome Result response
		List<Player> arrPlayerLocal = new List<Player>();
		
		KetQuaValue[] arrResult = new KetQuaValue[arrUserEnd.Length];
		for(int i = 0; i< arrUserEnd.Length ; i++ )
		{ 
			EsObject ob = arrUserEnd[i];
			KetQuaValue kq = new KetQuaValue();
			kq.userName = ob.getString("u",string.Empty);

			string moneyChange = ob.getString("40",string.Empty);

			int winType = ob.getInteger("41",0);

			kq.status = string.Empty;

			// These win-type values set typeSam to 2, and any other value leaves it at its
			// default.
			if(winType == 1 || winType  == 2 || winType == 3 || winType == 4 || winType == 5 || winType == 6 || winType == 8 || winType ==9 ) {
				kq.typeSam =2;
			}
			// When cards remain, the count is added to the text. For example, Thua with three
			// cards left gives "Thua Còn 3 lá".
			if(ob.getIntegerArray("44").Length>0)
			{
				kq.score = convertWinType(winType)+" Còn "+ob.getIntegerArray("44").Length.ToString()+" lá";
			}
			else
			{
				kq.score = convertWinType(winType);
			}
			kq.money = Save.convertMoney(moneyChange);
			kq.arrCard = ob.getIntegerArray("44") ;
			arrResult[i] = kq;
			
			
			//Hien thi tiền bay ngay trước mắt
			Player player = getPlayer(ob.getString("5",string.Empty)) ;
			
			if(player != null)
			{
				player.uuid = ob.getString("5",string.Empty);
				player.userName = ob.getString("u",string.Empty);
				player.money = ob.getString("6",string.Empty);
				player.isOwner = ob.getBoolean("11",false);
				GameObject goPlayer = getGheFromName(player.uuid);
				if(goPlayer != null)
				{
					goPlayer.GetComponent<playView>().player = player;
					goPlayer.GetComponent<playView>().setTextChat(moneyChange.Contains("-")?Save.convertMoney(moneyChange):"+"+Save.convertMoney(moneyChange));
					GameObject goMesss = goPlayer.GetComponent<playView>().textChat;
					
					// A change containing "-" is shown red and unsigned. Any other change gets a
					// "+" prefix and gold color.
					if(moneyChange.Contains("-"))
					{
						goMesss.GetComponent<UILabel>().color = new Color(255f/255,0f/255,0f/255,255f/255);
					}
					else
					{
						goMesss.GetComponent<UILabel>().color = new Color(255f/255,194f/255,0f/255,255f/255);
					}
					// The label starts at y -90 with full alpha and moves to y 90 over two
					// seconds.
					goMesss.transform.localPosition = new Vector3(goMesss.transform.localPosition.x ,-90,0);
					
					
					goMesss.GetComponent<UILabel>().alpha = 1;
					TweenAlpha.Begin(goMesss,2,1);
					
					if(player.uuid.Equals(User.uuid))
					{
						TweenPosition.Begin(goMesss,2,new Vector3(goMesss.transform.localPosition.x ,90,0));
					}
					else
					{
						TweenPosition.Begin(goMesss,2,new Vector3(goMesss.transform.localPosition.x ,90,0));
					}
					
					
				}
			}
		}
		
		// Results fill the panels in server order. Panels without a result are hidden, and results
		// beyond the number of panels are not shown.
		for (int i = 0; i < arrKetQuaView.Length; i++) {
			GameObject kqView = arrKetQuaView [i];
			if (i < arrUserEnd.Length) {
				kqView.SetActive (true);
				kqView.GetComponent<KetQua> ().ketquaValue = arrResult [i];
			} else {
				arrKetQuaView [i].SetActive (false);
			}
		}
		if(isTudongthoat)
		{
			quytGame();
			return;
		}
		Util.Log("so luong nguoi choi"+arrPlayerLocal.Count.ToString());
	}

	/// <summary>
	/// Returns the first player with this uuid, or null.
	/// </summary>
	private Player getPlayer(string uuid)
	{
		Player p = null;
		foreach(Player pp in  _arrPlayers)
		{
			if(pp.uuid.Equals(uuid))
			{
				p = pp;
				break;
			}
		}
		return p;
	}
	/// <summary>
	/// Flips the auto-quit flag and shows the sprite matching the new state.
	/// </summary>
	public void autoOut()
	{
		isTudongthoat = !isTudongthoat;
		btnAuto.GetComponent<UIButton>().normalSprite = !isTudongthoat?"pp_thoat_auto_off":"pp_thoat_auto_on";
	}
	/// <summary>
	/// Applies a transfer between two players. "37" gains "39" and "38" loses "40". Balances parse
	/// as Int64 and amounts as Int32; for example, "50000" plus "2000" gives "52000". The local
	/// player's label rises to y 35 and others' to y 90.
	/// </summary>
	private void onChatChem(PluginMessageEvent ev)
	{
		string uuidCho = ev.Parameters.getString ("37", string.Empty);
		string uuidAn = ev.Parameters.getString ("38", string.Empty);

		string money = ev.Parameters.getString ("39", string.Empty);
		string moneyTru = ev.Parameters.getString ("40", string.Empty);

		GameObject goCho = getGheFromName(uuidCho);
		GameObject goAn = getGheFromName(uuidAn);

		foreach(Player p in _arrPlayers)
		{
			if(p.uuid.Equals(uuidCho))
			{
				p.money = (System.Convert.ToInt64(p.money) + System.Convert.ToInt32(money)).ToString();
				goCho.GetComponent<playView>().player = p;
				goCho.GetComponent<playView>().setTextChat("+"+Save.convertMoney(money));
				if(goCho != null)
				{
					GameObject goMesss = goCho.GetComponent<playView>().textChat;
					goMesss.GetComponent<UILabel>().gradientTop = new Color32(137,12,11,255);
					goMesss.GetComponent<UILabel>().gradientBottom = new Color32(255,62,86,255);
					goMesss.transform.localPosition = new Vector3(goMesss.transform.localPosition.x ,-90,0);
					goMesss.GetComponent<UILabel>().alpha = 1;
					TweenAlpha.Begin(goMesss,2,1);
					if(uuidCho.Equals(User.uuid))
					{
						TweenPosition.Begin(goMesss,2,new Vector3(goMesss.transform.localPosition.x ,35,0));
					} else
					{
						TweenPosition.Begin(goMesss,2,new Vector3(goMesss.transform.localPosition.x ,90,0));
					}
				}
			}
			else if(p.uuid.Equals(uuidAn))
			{
				p.money = (System.Convert.ToInt64(p.money) - System.Convert.ToInt32(moneyTru)).ToString();
				goAn.GetComponent<playView>().player = p;
				goAn.GetComponent<playView>().setTextChat("-"+Save.convertMoney(moneyTru));
				if(goAn != null)
				{
					GameObject goMesss = goAn.GetComponent<playView>().textChat;
					goMesss.transform.localPosition = new Vector3(goMesss.transform.localPosition.x ,-90,0);
					goMesss.GetComponent<UILabel>().gradientTop = new Color32(0,0,0,255);
					goMesss.GetComponent<UILabel>().gradientBottom = new Color32(184,184,184,255);
					goMesss.GetComponent<UILabel>().alpha = 1;
					TweenAlpha.Begin(goMesss,2,1);
					if(uuidAn.Equals(User.uuid))
					{
						TweenPosition.Begin(goMesss,2,new Vector3(goMesss.transform.localPosition.x ,35,0));
					} else
					{
						TweenPosition.Begin(goMesss,2,new Vector3(goMesss.transform.localPosition.x ,90,0));
					}
				}
			}
		}
		
	}
	public string level;
	public AsyncOperation async;
	/// <summary>
	/// Loads the room-select scene asynchronously and allows activation one frame later.
	/// </summary>
	IEnumerator loadCoroutine()
	{
		level = "SelectRoom";
		Debug.Log("Loading starts");
		async = Application.LoadLevelAsync(level);
		yield return 0;
		async.allowSceneActivation = true;
	}
	public void clickChat()
	{
		Util.Log ("clickChat ");
		goChat.SetActive (true);
	}
	
	public GameObject goThoatHayKo;
	/// <summary>
	/// Replaces the quit dialog with the confirmation panel.
	/// </summary>
	public void clickThoatHayKo()
	{
		goQuitGame.SetActive(false);
		goThoatHayKo.SetActive(true);
	}
	
	public void clickQuitGame()
	{
		Util.Log ("click Quit Game ");
		goQuitGame.SetActive(true);
	}
	/// <summary>
	/// Maps a WinTypeSam value to the text shown in the results. Any other value gives an empty
	/// string.
	/// </summary>
	private string convertWinType(int type)
	{
		string result = string.Empty;
		switch (type) {
		case WinTypeSam.Hoa:
			result = "Hòa";
			break;
		case WinTypeSam.Thang:
			result = "Thắng";
			break;
		case WinTypeSam.AtrangTu2:
			result = "Ăn trắng Tứ 2";
			break;
		case WinTypeSam.AtrangNamDoi:
			result = "Ăn trắng 5 đôi";
			break;
		case WinTypeSam.AtrangBaSam:
			result = "Ăn trắng 3 Sam";
			break;
		case WinTypeSam.AtrangSanhRong:
			result = "Ăn trắng sảnh rồng";
			break;
		case WinTypeSam.AtrangDongChat:
			result = "Ăn trắng đồng chất";
			break;
		case WinTypeSam.BiAtrang:
			result = "Bị ăn trắng";
			break;
		case WinTypeSam.An:
			result = "Ăn sâm";
			break;
		case WinTypeSam.Bat:
			result = "Bắt sâm";
			break;
		case WinTypeSam.Thua:
			result = "Thua";
			break;
		case WinTypeSam.BiBat:
			result = "Bị bắt sâm";
			break;
		case WinTypeSam.PhatBao1:
			result = "Phạt báo 1";
			break;
		default:
			result =string.Empty;
			break;
		}
		return result;
	}

	public void donothing()
	{
		
	}

	// destroy callback
	void OnDestroy ()
	{
		Util.Log ("ON DESTROY TIEN LEN");

		Util.Log ("HUY BEN CUA CHU " + Application.loadedLevelName);

		if(goSocket != null)
		{
			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
			goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent -= new PelviRexSocket.DelegatePrivateMessageEvent (onPrivateMessageEvent);	
			goSocket.GetComponent<PelviRexSocket> ().MyPublicMessageEvent -= new PelviRexSocket.DelegatePublicMessageEvent (onPublicMessageEvent);
	
		}
	}
}
