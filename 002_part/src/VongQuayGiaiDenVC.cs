/*
 * Drives a lucky-wheel screen in Unity: on start it asks the server for the player's turn count,
 * then buys turn packs, sends spin requests and turns the wheel to the slot the server picks.
 * Server replies arrive through the socket object's plugin-message event, and handleVongQuay
 * routes them by their "cmd" value. A spin runs clickQuay, then the 704 reply in onReSultQuay,
 * then the tween's finish callback finishQuay, then showTextWhenFinishRow and messageResult. The
 * spin button's collider stays off until that chain ends or an error reply arrives. User.money,
 * GameInfo and the shared popup singletons are static state read and written here, and when the
 * screen sits over a table game it also refreshes that player's seat label.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Electrotank.Electroserver5.Api;
using System.Xml.Serialization;

public class VongQuayGiaiDenVC : MonoBehaviour {
	public GameObject goNotify;
	public UILabel lbNotify;

    /// <summary>
    /// Prize category from reply key "27". It is -1 until a spin result arrives, and the value 2
    /// opens the special-prize panel in messageResult.
    /// </summary>
    private int type = -1;
	/// <summary>
	/// Prize name shown after a spin. This exact text is also the error marker that onError sets
	/// and messageResult checks, so all three must stay the same.
	/// </summary>
	private string strName = "Xảy ra lỗi.";
    private string strType = string.Empty;
	private GameObject goSocket;
	public GameObject _btMua1;
	public GameObject _btMua2;
	public GameObject _btMua3;
	public GameObject _btLuotQuay;
	public GameObject _btQuay;
	public GameObject goQuitGame;
	public UILabel lblUseName;
	public UILabel contentVpdb;
	public UILabel lblMoney;
	public GameObject gO_VatPhamDacBiet;
    public UIInput tfSdt;
    public GameObject hotline;

	private bool isThoat = false;
	/// <summary>
	/// Local copy of the server's turn count, refreshed by replies 703, 704 and 705. It only gates
	/// clickQuay; the request itself goes to the server.
	/// </summary>
	private int countLuotQuay = 0;
	private bool isStart=false;
	private bool isPrepareStart=false;
	/// <summary>
	/// go_banhxe is the wheel that its TweenRotation turns. go_banhxe_Ao is shown from clickQuay
	/// until the 704 reply or onError hides it.
	/// </summary>
	public GameObject go_banhxe;
	public GameObject go_banhxe_Ao;
	public GameObject go_lb_result;

	private float timegiam=0;
	private float speedRote = 0;

    /// <summary>
    /// Result slot from reply key "code". A negative value leaves the wheel still.
    /// </summary>
    private int code = 0;
	public AsyncOperation async;
	public string level;

    private float vantoc=3;
    private float giatoc = 0.1f;

	public delegate void DelegateUpdateMoneyForVQGD(string money);
	public event DelegateUpdateMoneyForVQGD MyEventUpdateMoneyForVQGD;
	

	
	/// <summary>
	/// Runs setup only when no scene load is in progress. Otherwise nothing is subscribed and
	/// goSocket stays null, which OnDestroy checks. Loading is hidden now and again one frame later
	/// through loadElementDelay.
	/// </summary>
	void Start(){
		Util.Log("ON START TIEN LEN");
		if(!Application.isLoadingLevel){
			
			PelviRexLoadView.instance.hiddenLoading ();
			StartCoroutine (loadElementDelay());
			
			inItUI ();
			lblUseName.text=User.userName;
            lblMoney.text = GameInfo.convertMoney(User.money);
			// The socket object is found by name, and the three handlers added here are removed in
			// OnDestroy.
			goSocket=GameObject.Find("PelviRexSocket");
			
			goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage+=onPluginMessageEvent;
			goSocket.GetComponent<PelviRexSocket>().MyLeaveRoomEvent+=onLeveRoom;
			goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent+=onPrivateMessageEvent;
			// Requests the current turn count; the reply comes back as cmd 703.
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getCountTurnLuckyCycle());

		}
		
		
	}
	 private IEnumerator loadElementDelay()
	{
		yield return null;
		PelviRexLoadView.instance.hiddenLoading ();
	}

	public void onClickSettings(){
		PelviRexSetting.instance.setShow (this.gameObject);
	}

	/// <summary>
	/// Shows private messages in the scrolling ticker, but only while the standalone wheel game is
	/// active. Messages of six characters or fewer, and any starting with "invite", are skipped.
	/// </summary>
	private void onPrivateMessageEvent(PrivateMessageEvent ev){
        Util.Log("sadasda asda sdas" + ev.Message);
		if(GameInfo.gameName.Equals("Vòng Quay Giải Đen")){
			if(ev.Message.Length>6&&!ev.Message.Substring(0,6).Equals("invite")){
				
				goNotify.SetActive(true);
				lbNotify.text=ev.Message;
				TweenPosition tween = lbNotify.GetComponent<TweenPosition>();
				// The label scrolls from +xTo to -xTo over 15*width/300 seconds using integer
				// widths. For example, a 610-wide label gives xTo 805 and a duration of 9150/300 =
				// 30. onFinishNotify hides the ticker after a fixed 10 seconds, whatever the
				// duration.
				float xTo = lbNotify.GetComponent<UILabel>().width/2+500;
				tween.from = new Vector3(xTo,0,0);
				tween.to = new Vector3(-xTo,0,0);
				tween.duration = 15*lbNotify.GetComponent<UILabel>().width/300;
				StartCoroutine(onFinishNotify());
			}
		}
	}

	private IEnumerator onFinishNotify()
	{
		yield return new WaitForSeconds (10.0f);
		goNotify.SetActive(false);
	}

	
	/// <summary>
	/// Resets the screen to its idle state. It also attaches the shared message, loading and top-up
	/// popups to this object so they appear over it.
	/// </summary>
	public void inItUI(){
		go_banhxe.GetComponent<TweenRotation>().enabled=false;
		goNotify.SetActive(false);
		gO_VatPhamDacBiet.SetActive(false);
		goQuitGame.SetActive(false);
		go_lb_result.GetComponent<UILabel>().text =string.Empty;
		if(GameInfo.gameName.Equals("Vòng Quay Giải Đen")){
			hotline.GetComponent<UILabel>().text ="HỖ TRỢ : "+User.numberSupport;
		}
		
        PelviRexMess.instance.addTo(this.gameObject);
		PelviRexLoadView.instance.addTo (this.gameObject);
        PelviRexNapThe.instance.addTo(this.gameObject);
		// Pack buttons are labelled only when at least three packs exist. Child 0 shows the turn
		// quantity (default 1) and child 2 shows the "gold" price.
		if(GameInfo.arrPacks.Length>=3){
            _btMua1.transform.GetChild(0).GetComponent<UILabel>().text = GameInfo.arrPacks[0].getInteger("quantity" , 1) + " LƯỢT";
            _btMua2.transform.GetChild(0).GetComponent<UILabel>().text = GameInfo.arrPacks[1].getInteger("quantity" , 1) + " LƯỢT";
            _btMua3.transform.GetChild(0).GetComponent<UILabel>().text = GameInfo.arrPacks[2].getInteger("quantity" , 1) +  " LƯỢT";
            _btMua1.transform.GetChild(2).GetComponent<UILabel>().text = GameInfo.arrPacks[0].getString("gold", string.Empty) + " V";
            _btMua2.transform.GetChild(2).GetComponent<UILabel>().text = GameInfo.arrPacks[1].getString("gold", string.Empty) + " V";
            _btMua3.transform.GetChild(2).GetComponent<UILabel>().text = GameInfo.arrPacks[2].getString("gold", string.Empty) + " V";
		}
		// A charing value of "-1" hides the first child of the quit panel.
		if(User.charing.Equals("-1")){
			goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
		}
		// Range(20,20) with equal int bounds returns 20, so the idle wheel tween runs from z 20 to
		// z -1980.
		int goc=UnityEngine.Random.Range(20,20);
		go_banhxe.GetComponent<TweenRotation>().from=new Vector3(0,0,(float)0+goc);
		go_banhxe.GetComponent<TweenRotation>().to=new Vector3(0,0,(float)-2000+goc);
	
	}

    public void clickNapthe()
    {
        goQuitGame.SetActive(false);
        PelviRexNapThe.instance.setShow();
    }


	public void quytGame(){
		Application.LoadLevel("SelectZone");
	}
	
	/// <summary>
	/// Only LuckyCyclePlugin messages are handled; messages from other plugins are just logged.
	/// </summary>
	private void onPluginMessageEvent(Electrotank.Electroserver5.Api.PluginMessageEvent ev){

		Util.Log("PLUGIN NAME "+ev.PluginName);
		Util.Log("onPluginMessageEvent "+ev.Parameters);
		EsObject data = ev.Parameters;
		string plugin=ev.PluginName;

		if(plugin.Equals("LuckyCyclePlugin")){
			Util.Log("RUN DAY 1");
			handleVongQuay(ev);
		}
	}

	/// <summary>
	/// Removes itself from TuTimer.onFinish so it runs only once.
	/// </summary>
	private void onFinishTuTime(float timeDiff, GameObject goParent){
		GetComponent<TuTimer>().onFinish-=onFinishTuTime;

	}

	private void handleVongQuay(Electrotank.Electroserver5.Api.PluginMessageEvent ev){
        // 7777 is the default when "cmd" is missing, and such messages are ignored.
        int val = ev.Parameters.getInteger("cmd", 7777);
        if (val != 7777)
        {
            switch (val)
		    {
		        // Error reply: loading is hidden, and onError resets the wheel and shows a message
		        // for the "ec" code.
		        case 4:
                    PelviRexLoadView.instance.hiddenLoading();
			        onError(ev);
                    break;
		        case 5:
                    break;
				case  6:
					PelviRexLoadView.instance.hiddenLoading ();
					break;
				case  14:
					PelviRexLoadView.instance.hiddenLoading ();
					
					break;
			
				case 15:
					PelviRexLoadView.instance.hiddenLoading ();
					
					break;
				
				// Broadcast from another player. The sender in "u" is compared with the current
				// user so the player's own broadcast is not shown, and the "m" text scrolls like a
				// private message.
				case 91: 
					if(!User.userName.Equals(ev.Parameters.getString("u",string.Empty))){
						goNotify.SetActive(true);
						lbNotify.text=ev.Parameters.getString("m",string.Empty);
						TweenPosition tween = lbNotify.GetComponent<TweenPosition>();
						float xTo = lbNotify.GetComponent<UILabel>().width/2+500;
						tween.from = new Vector3(xTo,0,0);
						tween.to = new Vector3(-xTo,0,0);
						tween.duration = 15*lbNotify.GetComponent<UILabel>().width/300;
						StartCoroutine(onFinishNotify());
					}
					break;
					
				
				
				// The label shows the raw "81" string (empty if absent), while the counter parses
				// it with default "0". A non-numeric value makes Convert.ToInt32 throw.
				case 703:
					Util.Log("LAY SO LUOT QUAY");
					PelviRexLoadView.instance.hiddenLoading ();
					_btLuotQuay.transform.GetChild(0).GetComponent<UILabel>().text =string.Empty+ev.Parameters.getString("81",string.Empty);
					countLuotQuay = System.Convert.ToInt32(ev.Parameters.getString("81","0"));
					break;
				
				case 704:
					Util.Log("QUAY CODE ");
					PelviRexLoadView.instance.hiddenLoading ();
					onReSultQuay(ev);
					
					break;
				// Purchase reply: sets the turn count from "turns" and, when key "6" is present,
				// updates the balance and its label at once. The default 999999999999999 marks a
				// missing key, so an absent balance keeps User.money.
				case 705:
					Util.Log("MUA LUOT");
					PelviRexLoadView.instance.hiddenLoading ();
					PelviRexMess.instance.setText ("Chúc mừng bạn có "+ev.Parameters.getString("turns","0")+" lượt. Chúc may mắn!");
					_btLuotQuay.transform.GetChild(0).GetComponent<UILabel>().text =string.Empty+ev.Parameters.getString("turns","0");
					countLuotQuay = System.Convert.ToInt32(ev.Parameters.getString("turns","0"));
					if(!ev.Parameters.getString("6","999999999999999").Equals ("999999999999999")) {
						User.money=ev.Parameters.getString("6","0");
						lblMoney.text = GameInfo.convertMoney(User.money);
					}
					
					// Outside the standalone wheel game, seat Ghe1 shows the new balance only if
					// it belongs to the current user and the game is not Poker.
					if(!GameInfo.gameName.Equals("Vòng Quay Giải Đen")){
						GameObject go=GameObject.Find("Ghe1");
						if(go!=null&&!GameInfo.gameName.Equals("Poker")&&go.GetComponent<playView>().username.text.Equals(User.userName)){
							go.GetComponent<playView>().money.text=GameInfo.convertMoney(User.money);
						}
					}
						
					break;
				case 706 :
					Util.Log("LAY TEN PACK");
					PelviRexLoadView.instance.hiddenLoading ();
					break;

				default:break;
			}
        }
	}
	
	/// <summary>
	/// Sends the phone number from tfSdt as a gift-code request. An empty field only shows a prompt
	/// and sends nothing, and the loading view stays up until a reply hides it.
	/// </summary>
	public void sendXacNhanVpdb(){
        if (tfSdt.GetComponent<UIInput>().value.Equals(string.Empty))
        {
            PelviRexMess.instance.setText("Mời bạn nhập số điện thoại!");
        }
        else
        {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getGiftCode(tfSdt.GetComponent<UIInput>().value));
        }
	}


	/// <summary>
	/// Handles cmd 704. It stores the turns, prize type, prize name (default "20V") and slot code
	/// first, and User.money last. The money label only changes later in messageResult, after the
	/// wheel stops.
	/// </summary>
	private void onReSultQuay(Electrotank.Electroserver5.Api.PluginMessageEvent ev){
		
		go_banhxe_Ao.SetActive(false);

		_btLuotQuay.transform.GetChild(0).GetComponent<UILabel>().text =string.Empty+ev.Parameters.getString("turns","0");
		countLuotQuay = System.Convert.ToInt32(ev.Parameters.getString("turns","0"));
        type = ev.Parameters.getInteger("27", -1);

		strName=ev.Parameters.getString("n","20V");
		code=ev.Parameters.getInteger("code",0);
		Util.Log("CODE LA "+code);

		// A negative code leaves the wheel still and the spin button usable again, but the turn
		// count and balance below are still updated.
		if(code>=0){
			// The tween starts at the server's slot and turns 2000 degrees further; each slot is
			// 36 degrees and goc adds 10 to 19. For code 2, convertCode2Server gives 3, so with
			// goc 15 the tween runs from z -123 to z -2123.
			int goc=UnityEngine.Random.Range(10,20);
			go_banhxe.GetComponent<TweenRotation>().enabled=true;
			go_banhxe.GetComponent<TweenRotation>().from=new Vector3(0,0,-(convertCode2Server(code)*36+goc));
			go_banhxe.GetComponent<TweenRotation>().to=new Vector3(0,0,-2000-(convertCode2Server(code)*36+goc));
			// The spin button's UIPlayTween plays alongside the wheel, and finishQuay is added to
			// the wheel tween's finish list.
			_btQuay.GetComponent<UIPlayTween>().enabled = true;
			_btQuay.GetComponent<UIPlayTween>().Play(true);
			go_banhxe.GetComponent<TweenRotation>().AddOnFinished(finishQuay);
		} else {
			_btQuay.GetComponent<BoxCollider>().enabled=true;
		}
		if(!ev.Parameters.getString("6","999999999999999").Equals ("999999999999999")) {
			User.money=ev.Parameters.getString("6","0");
		}
		
	}

	private IEnumerator delayFinishQuay()
	{
		yield return new WaitForSeconds (2.0f);
		finishQuay ();
	}
	
	/// <summary>
	/// Tween finish callback: detaches itself from the wheel tween, stops the spin sound and shows
	/// the result half a second later.
	/// </summary>
	public void finishQuay(){
		
		go_banhxe.GetComponent<TweenRotation>().RemoveOnFinished(new EventDelegate(finishQuay));
		if(Save.isSound) _btQuay.GetComponent<AudioSource>().Stop();
		Util.Log("ON FINISH QUAY");
		StartCoroutine (showTextWhenFinishRow());
					

	}

	/// <summary>
	/// Re-enabling the spin button's collider is the last step, so a new spin cannot start before
	/// the result is shown.
	/// </summary>
	private IEnumerator showTextWhenFinishRow()
	{
		yield return new  WaitForSeconds(0.5f);
		Util.Log("SHOW TEXT");
		_btQuay.GetComponent<UIPlayTween>().enabled = false;
		messageResult ();
		_btQuay.GetComponent<BoxCollider>().enabled=true;
	}

	
	/// <summary>
	/// The error marker in strName clears the result label and shows a generic error popup; any
	/// other name is announced as a prize. A type of 2 also opens the special-prize panel with the
	/// support number.
	/// </summary>
	public void messageResult(){

		Util.Log("HIEN MESSAGE=============>> ");
        lblMoney.text = GameInfo.convertMoney(User.money);
		go_lb_result.GetComponent<UILabel>().text=(strName.Equals("Xảy ra lỗi."))?string.Empty:strName;
		PelviRexMess.instance.setText ((strName.Equals("Xảy ra lỗi.")) ? "Xảy ra lỗi, vui lòng thử lại sau.": "Bạn nhận được " + strName);

        if (type == 2)
        {
			gO_VatPhamDacBiet.SetActive(true);
			contentVpdb.text = "Xin chúc mừng bạn đã quay thưởng trúng \n"+strName
					+"\nĐể nhận thưởng xin vui lòng cập nhật đầy đủ thông tin cá nhân hoặc gọi đến số điện thoại "+User.numberSupport+" và làm theo hướng dẫn.";
		}
		if(!GameInfo.gameName.Equals("Vòng Quay Giải Đen")){
			GameObject go=GameObject.Find("Ghe1");
			if(go!=null&&!GameInfo.gameName.Equals("Poker")&&go.GetComponent<playView>().username.text.Equals(User.userName)){
				go.GetComponent<playView>().money.text=GameInfo.convertMoney(User.money);
			}
		}
		if(Save.isSound) _btLuotQuay.GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Handles cmd 4: hides the waiting wheel, re-enables spinning, sets the error marker and
	/// resets the tween to about one slot from zero. Codes 77, 79, 83 and 84 each show a fixed
	/// message and other codes show none. finishQuay is then detached and the spin sound stopped.
	/// </summary>
	private void onError(PluginMessageEvent ev){
		go_banhxe_Ao.SetActive(false);
		Util.Log("RUN ON ERERROR");
		_btQuay.GetComponent<BoxCollider>().enabled=true;
		int val=ev.Parameters.getInteger("ec",0);
		int goc=UnityEngine.Random.Range(10,20);
		strName = "Xảy ra lỗi.";
		go_banhxe.GetComponent<TweenRotation>().from=new Vector3(0,0,-36+goc);
		go_banhxe.GetComponent<TweenRotation>().to=new Vector3(0,0,-2036+goc);
		
		switch(val){
			case 77:
				PelviRexMess.instance.setText("Bạn đã dùng hết lượt quay.");
				break;
			case 79:
				PelviRexMess.instance.setText("Không đủ tiền để mua gói này.");
				break;
			case 83:
				PelviRexMess.instance.setText("Yêu cầu update version mới được quay.");
			break;
		case 84:
			PelviRexMess.instance.setText("Số tiền còn lại phải lớn hơn 10 lần mức cược.");
			break;
			default :break;
		}
		go_banhxe.GetComponent<TweenRotation>().RemoveOnFinished(new EventDelegate(finishQuay));
		if(Save.isSound) _btQuay.GetComponent<AudioSource>().Stop();
		
	}
	/// <summary>
	/// Spins only when the local counter is positive. It shows the waiting wheel, blocks the button
	/// until the reply chain ends, clears the result label and sends the spin request.
	/// </summary>
	public void clickQuay(){
        Util.Log("clickQuay " );
		if(countLuotQuay>0){
			go_banhxe_Ao.SetActive(true);
			_btQuay.GetComponent<BoxCollider>().enabled=false;
			speedRote=200;
			timegiam=0.2f;
			go_lb_result.GetComponent<UILabel>().text =string.Empty;
			if(Save.isSound) _btQuay.GetComponent<AudioSource>().Play();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.QuayLuckyCycle());
		}else{
			PelviRexMess.instance.setText("Bạn đã dùng hết lượt quay.");
		}
		
		
			
	}

    IEnumerator delayTest()
    {
        yield return new WaitForSeconds(3);
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.QuayLuckyCycle());
    }
	
	/// <summary>
	/// Maps the server's slot code to a wheel position of 36 degrees each. Codes 0-5 map in reverse
	/// to 5-0, codes 6-9 map in reverse to 9-6, and any other code falls back to 5.
	/// </summary>
	private int convertCode2Server(int code){
		int val=0;
		switch(code){
			case 0:
				val=5;break;
			
			case 1:
				val=4;break;
			case 2:
				val=3;break;
			case 3:
				val=2;break;
			case 4:
				val=1;break;
			case 5:
				val=0;break;
			
			case 6:
				val=9;break;
			case 7:
				val=8;break;
			case 8:
				val=7;break;
		case 9:
			val=6;break;
			default:
				val=5;break;
		}
		return val;
		
	}
	void Update(){
		
	}
	
	/// <summary>
	/// Loads SelectZone only when isThoat is set, clearing it first so a second leave event does
	/// not load the scene again.
	/// </summary>
	private void onLeveRoom(LeaveRoomEvent ev){
		
		Util.Log ("RUN ON LEAVE ROOM ");
		if(isThoat){
			Util.Log ("RUN ON LEAVE ROOM 1 ");
			isThoat=false;
			Application.LoadLevel("SelectZone");
				
		}
	}
	/// <summary>
	/// Hides this screen without destroying it, so OnDestroy does not run and the socket handlers
	/// stay attached. It also re-enables the spin button, refreshes seat Ghe1 under the usual rule
	/// and moves the message popup to the parent.
	/// </summary>
	public void clickClose(){
		Util.Log("DESTROY GAME OBJECT");
		_btQuay.GetComponent<BoxCollider>().enabled=true;
		this.gameObject.SetActive (false);
		GameObject go=GameObject.Find("Ghe1");
		if(go!=null&&!GameInfo.gameName.Equals("Poker")&&go.GetComponent<playView>().username.text.Equals(User.userName)){
			go.GetComponent<playView>().money.text=GameInfo.convertMoney(User.money);
		}
		PelviRexMess.instance.addTo (transform.parent.gameObject);
	}

	public void UnClick(){
	}
	
	/// <summary>
	/// Stores the joined room and zone ids in GameInfo.
	/// </summary>
	private void onJoinRoomEvent(JoinRoomEvent ev){
		Util.Log("onJoinRoomEvent  zoneId "+ev.ZoneId+"roomd:"+ev.RoomId);
		GameInfo.roomID=ev.RoomId;
		GameInfo.zoneID=ev.ZoneId;

	}
	
	/// <summary>
	/// Starts loading SelectRoom asynchronously, waits one frame, then allows the scene to activate
	/// when ready.
	/// </summary>
	IEnumerator loadCoroutine()
    {
        level = "SelectRoom";
        Util.Log("Loading starts");
        async = Application.LoadLevelAsync(level);
        yield return 0;

        async.allowSceneActivation = true;
    }
	
	/// <summary>
	/// Inside another game, pack 0 is bought only if the balance minus its gold price stays above
	/// ten times the bet in name_banchoi_select. For example, balance 50000, price 10000 and bet
	/// 1000 give 40000 &gt; 10000, so the request is sent. The standalone wheel game skips this
	/// check, and the pack is named by its "n" value.
	/// </summary>
	public void clickMua1(){
		Util.Log ("User.money " + User.money);
		Util.Log ("GameInfo.arrPacks "+GameInfo.arrPacks [0].getString ("gold", "0"));
		Util.Log ("GameInfo.name_plugin_select "+GameInfo.name_banchoi_select);

		if(!GameInfo.gameName.Equals("Vòng Quay Giải Đen")){
			
			if (System.Convert.ToInt64 (User.money) - System.Convert.ToInt32 (GameInfo.arrPacks [0].getString ("gold", "0"))> 10*System.Convert.ToInt32 (GameInfo.name_banchoi_select) ) {
				
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.buyTurnLuckyCycle(GameInfo.arrPacks[0].getString("n",string.Empty)));
			} else {
				PelviRexMess.instance.setText ("Tiền còn lại sau mua phải lớn hơn 10 lần mức cược");
			}
		}else{
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.buyTurnLuckyCycle(GameInfo.arrPacks[0].getString("n",string.Empty)));
		}
	}
	/// <summary>
	/// Same rule as clickMua1, applied to the second pack.
	/// </summary>
	public void clickMua2(){
		if(!GameInfo.gameName.Equals("Vòng Quay Giải Đen")){
			if (System.Convert.ToInt64 (User.money) - System.Convert.ToInt32 (GameInfo.arrPacks [1].getString ("gold", "0"))> 10*System.Convert.ToInt32 (GameInfo.name_banchoi_select) ) {
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.buyTurnLuckyCycle(GameInfo.arrPacks[1].getString("n",string.Empty)));
			} else {
				PelviRexMess.instance.setText ("Tiền còn lại sau mua phải lớn hơn 10 lần mức cược");
			}
		}else{
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.buyTurnLuckyCycle(GameInfo.arrPacks[1].getString("n",string.Empty)));
		}
		Util.Log("clickMua2 ");
	}
	/// <summary>
	/// Same rule as clickMua1, applied to the third pack.
	/// </summary>
	public void clickMua3(){
		if(!GameInfo.gameName.Equals("Vòng Quay Giải Đen")){
			if (System.Convert.ToInt64 (User.money) - System.Convert.ToInt32 (GameInfo.arrPacks [2].getString ("gold", "0"))> 10*System.Convert.ToInt32 (GameInfo.name_banchoi_select) ) {
				goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.buyTurnLuckyCycle(GameInfo.arrPacks[2].getString("n",string.Empty)));
			} else {
				PelviRexMess.instance.setText ("Tiền còn lại sau mua phải lớn hơn 10 lần mức cược");
			}
		}else{
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.buyTurnLuckyCycle(GameInfo.arrPacks[2].getString("n",string.Empty)));
		}
		Util.Log("clickMua3 ");
	}
	public void clickQuitGame(){
		Util.Log("click Quit Game ");
		goQuitGame.SetActive(true);
	}

	/// <summary>
	/// Removes the three handlers added in Start. goSocket is null when Start skipped setup during
	/// a scene load.
	/// </summary>
	private void OnDestroy(){
		Util.Log("ON DESTROY TIEN LEN");
		if(goSocket!=null){
			goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage-=onPluginMessageEvent;
			goSocket.GetComponent<PelviRexSocket>().MyLeaveRoomEvent-=onLeveRoom;
			goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent-=onPrivateMessageEvent;
		}
		
		
	}
}
