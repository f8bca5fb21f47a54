/*
 * Runs one table of a round-based betting game in Unity: four two-coloured beads are shaken under
 * a bowl, players stake chips on six sides, and one player may act as banker. inItUI subscribes to
 * the PelviRexSocket object found by name. From then on, onPluginMessageEvent passes NodePlugin
 * commands to handleXocDia, which updates the per-side totals, this user's own stakes, the banker
 * flag and the labels. State messages reset the round (ResetGame), start the shake (SocLo) and
 * show or hide the action buttons. A result message starts a chain of TuTimer callbacks that flies
 * pooled chip objects from losing sides to the banker, from the banker to winning sides, and then
 * on to the players. Bet, banker and cancel buttons send requests through
 * PelviRexBussinessMessage, and stakes change only when the matching success command comes back.
 */
using System;
using UnityEngine;
using Electrotank.Electroserver5.Api;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

/// <summary>
/// All round state lives in the fields below and is changed only from Unity callbacks, socket
/// events, button handlers and TuTimer callbacks. Each betting side is expected to keep three fixed
/// label children (named "total", "userTotal" and "name") ahead of its chips. The code relies on
/// this through childCount &gt; 3, GetChild(3) and the name filter used in every chip loop.
/// </summary>
public class Xocdia : MonoBehaviour {


  	/// <summary>
  	/// Marquee label for private messages. Its TweenPosition range and duration are recomputed from
  	/// the label width each time a message arrives.
  	/// </summary>
  	public GameObject goNotify;
  	public UILabel lbNotify;
  	public GameObject goTalkAlert;

  	public GameObject btnAuto;
  	/// <summary>
  	/// Auto-quit flag toggled by autoOut. ResetGame checks it at the start of each round and, when
  	/// it is set, sends the quit request.
  	/// </summary>
  	private bool isTudongthoat;

  	/// <summary>
  	/// Assigned in inItUI by looking up an object by name. Every request and both event
  	/// subscriptions go through its PelviRexSocket component, so it is null until inItUI has run.
  	/// </summary>
  	private GameObject goSocket;
  	public GameObject goSound,goChat;
  	public GameObject goUserInfor;
	public GameObject goBanCua;
	public GameObject goQuitGame;


  	//hat
	public GameObject goBatDia;
	/// <summary>
	/// OrderHat places the first four entries, so the list must hold at least four bead objects.
	/// </summary>
	public List<GameObject> listHat;

  	/// <summary>
  	/// The lid. MoBat tweens it up to y 280 and hides it. resetBatDia and ResetGame put it back at
  	/// the origin with full alpha.
  	/// </summary>
  	public GameObject goBat;
	/// <summary>
	/// The six betting sides. GetTypeCua maps the indexes 0..5 to goChan, goLe, goPhu1, goPhu2,
	/// goPhu3 and goPhu4, in that order. Child 0 of each side shows this user's stake and child 1
	/// shows the side total.
	/// </summary>
	public GameObject goChan;
  	public GameObject goLe;
  	public GameObject goPhu1;
  	public GameObject goPhu2;
  	public GameObject goPhu3;
  	public GameObject goPhu4;

  	/// <summary>
  	/// This user's seat: its playView holds the name, money and chat labels. It is also a chip
  	/// source or target, and its AudioSource plays when the lid opens.
  	/// </summary>
  	public GameObject goGheMe;
  	/// <summary>
  	/// The four chip-value buttons, indexed 0..3 by typeMoney. Their labels show
  	/// GameInfo.rangeBetting[0..3], and goMomey1's AudioSource plays the chip sound.
  	/// </summary>
  	public GameObject goMomey1;
  	public GameObject goMomey2;
  	public GameObject goMomey3;
  	public GameObject goMomey4;
  	/// <summary>
  	/// Marker that sits on the selected chip button. Start, inItUI and the selectMoney methods move
  	/// it.
  	/// </summary>
  	public GameObject goOverPot;

  	//overfloat
  	public GameObject goOverFloorBig;
  	/// <summary>
  	/// Highlights over the winning even/odd side (big) and the winning four-bead side (small).
  	/// onResult places them and resetAllFloor hides them.
  	/// </summary>
  	public GameObject goOverFloorSmall;
  	/// <summary>
  	/// Position that other players' chips fly from and to. Moves involving anyone but this user and
  	/// the banker use it.
  	/// </summary>
  	public GameObject goMomeyOther;

  	/// <summary>
  	/// The banker's seat when this user is not the banker. Chips lost to the banker fly here and
  	/// chips paid by the banker start here.
  	/// </summary>
  	public GameObject goNhaCai;
	public GameObject goNhaCai1;
	public GameObject goTimer;

  	/// <summary>
  	/// Action buttons. setVisibleButton and the state handlers show or hide them depending on
  	/// isMain and on the phase of the round.
  	/// </summary>
  	public GameObject _btnXinCai;
  	public GameObject _btnHuyCai;
  	public GameObject _btnBanCuaChan;
  	public GameObject _btnBanCuaLe;
  	public GameObject _btnDatLai;
  	public GameObject _btnHuyCuoc;


  	/// <summary>
  	/// Set to the first chip value whenever rangeBetting is loaded.
  	/// </summary>
  	private int moneyBet = 2;
  	/// <summary>
  	/// Index (0..3) of the selected chip. It picks the bet amount from GameInfo.rangeBetting, the
  	/// button chips fly from, and the chip sprite.
  	/// </summary>
  	private int typeMoney =0;

	/// <summary>
	/// True while this user is the banker. It is set by a banker-success message carrying this
	/// user's uid, or on reconnect, and cleared by a banker-out message for this user. Many chip
	/// moves change direction on this flag.
	/// </summary>
	private bool isMain = false;
	public GameObject _goSliderBet;
	public GameObject _lbAllIn;
  	/// <summary>
  	/// Slider range for selling a side. The sell buttons set maxMoneyBet to the side's total, while
  	/// minMoneyBet is never assigned in this class and so stays 0.
  	/// </summary>
  	private long  minMoneyBet, maxMoneyBet = 10000;

  	public GameObject goMuc1,goMuc2;
  	public GameObject go_btnBuyGold;

  	/// <summary>
  	/// Idle chip objects. useObjectInPool takes from the front and returnPool appends, so chips are
  	/// reused in first-in, first-out order.
  	/// </summary>
  	private	List<GameObject> poolList = new List<GameObject>();//Pool manager

  	public GameObject goPool;
  	public UILabel _lblNameNhaCai;
  	public GameObject goNhaCaiText;
    /// <summary>
    /// Amount sent by sendBanCua. convertMoney overwrites it with the rounded amount it formats, so
    /// it follows the last value shown, whether on the slider or anywhere else convertMoney was
    /// called.
    /// </summary>
    private float moneyBetGame = 0;
    private Vector3 dichuyen = new Vector3 (0,40,0);
    /// <summary>
    /// convertMoney rewrites this suffix and donvi on every call, as side effects of formatting.
    /// </summary>
    private string nameDonvi = " V";

    public GameObject _btnSound,_btnVibler;
    public GameObject btVqgd;
    private int donvi;
    public GameObject hotline;
    public GameObject pf_VongQuayGiaiDen;

    /// <summary>
    /// Player entries from the last user-list message; reloadGird builds one row per entry.
    /// </summary>
    EsObject[] arrPlayer;
    public GameObject  gridUser,gridChanLe;

    /// <summary>
    /// Chips that belong to this user's confirmed bets, added only by MoveMoney_ToCua with
    /// isAddLSME true. layLaiTienDaDat flies them back on a cancel, and the list is cleared by a
    /// cancel or by ResetGame.
    /// </summary>
    List<GameObject> listXengMe = new List<GameObject> ();

    /// <summary>
    /// Bead-layout code chosen in onResult: 31, 13, 40, 4, or 22 when none of the four-bead
    /// outcomes is set.
    /// </summary>
    private int typeHat=1;

    /// <summary>
    /// Outcome flags from the last result message. The settlement steps after onResult read them to
    /// decide which sides win.
    /// </summary>
    private bool isEven = false, isOdd = false,isThreeBlack= false, isThreeWhite = false, isFourBlack = false, isFourWhite = false;

    /// <summary>
    /// Current side totals for all players, from bet messages by others. The settlement steps
    /// divide by them when sharing out the chips of a winning side.
    /// </summary>
    private long even=0, odd=0, threeBlack=0, threeWhite=0, fourBlack=0, fourWhite=0;

    /// <summary>
    /// Totals seen in the previous bet message. A side animates new chips only when its total has
    /// grown beyond this value.
    /// </summary>
    private long evenOtherOld = 0, oddOtherOld = 0, threeBlackOtherOld = 0, threeWhiteOtherOld = 0, fourBlackOtherOld = 0, fourWhiteOtherOld = 0;

    /// <summary>
    /// This user's stake on each side in the current round, from key "61" of a bet-success message.
    /// A cancel or ResetGame sets them back to 0.
    /// </summary>
    private long evenMe = 0, oddMe = 0, threeBlackMe = 0, threeWhiteMe = 0, fourBlackMe = 0, fourWhiteMe = 0;
    private long moneyBanCua;

    /// <summary>
    /// Running count of even and odd results since the scene loaded; incremented in onResult.
    /// </summary>
    private int sumResultEven = 0;
    private int sumResultOdd = 0;

    /// <summary>
    /// This user's stakes when the last result arrived. clickDatlai uses them to repeat the
    /// previous round's bets.
    /// </summary>
    private long evenOld = 0, oddOld = 0, threeBlackOld = 0, threeWhiteOld = 0, fourBlackOld = 0, fourWhiteOld = 0;

    /// <summary>
    /// Net win or loss from the last match-end message, shown over the seat in the final settlement
    /// step.
    /// </summary>
    private int subMoney;

    /// <summary>
    /// Side code (1 or something else) from the last successful sell. DevicePotToOtherByBanCua
    /// treats 1 as goChan and any other value as goLe.
    /// </summary>
    private int typeBanCua = 1;
    /// <summary>
    /// Set when the banker leaves. Cleared when a new round starts and when a bet succeeds.
    /// </summary>
    private bool isCaiRoiCho = false;
    /// <summary>
    /// While isSoc is true, Update counts timeSoc down from the 3 seconds set by SocLo and then
    /// stops the shake.
    /// </summary>
    private bool isSoc = false;
    private float timeSoc;

    /// <summary>
    /// Request payload reused by every bet button: index 0 is the side code and index 1 is the chip
    /// value taken from rangeBetting[typeMoney].
    /// </summary>
    private int[] betting = new int[2]{1,10}; 
    //1 cua chan
    //2 cua le
    //3 nha phu 4 den
    //4 nha phu 3 trang
    //5 nha phu 2 den
    //6 nha phu 1 trang
    private string ten_Cua = "Bán cửa chẵn"; 
    /// <summary>
    /// Sell payload: index 0 is the side code set by the sell buttons, and index 1 is filled in
    /// sendBanCua from moneyBetGame truncated to int.
    /// </summary>
    private int[] transfer = new int[2]{1,50};
    //1 cua chan
    //2 cua le

    GameObject goTo;

    /// <summary>
    /// Shared destination for the FromCua moves. When typeTo is not 1, 2 or 3 it keeps the
    /// destination from the previous call.
    /// </summary>
    GameObject goToDich;

    /// <summary>
    /// Blocks a second rebet in one betting phase. The betting-phase state and a cancel clear it,
    /// while ResetGame and a successful rebet set it.
    /// </summary>
    private bool isDatLai;

    public GameObject goThoatHayKo;

  	void Start(){

		// Places the selection marker on the first chip, matching typeMoney's default of 0.
		goOverPot.transform.localPosition = goMomey1.transform.localPosition;

		// The buy-gold button is shown only when Save.m_isHiddenBuyGold is true.
		go_btnBuyGold.SetActive (Save.m_isHiddenBuyGold);

  		inItUI();

		lbNotify.text = "khoa fs fdsf sadf asd sd sd ";

		// Scrolls the label from half its width plus 500 on the right to the same distance on the
		// left, at 50 units per second. Example: width 400 gives 700, so the tween runs from 700
		// to -700 over 10*700/500 = 14 seconds.
		float width = this.lbNotify.GetComponent<UILabel> ().width / 2 + 500;
		this.lbNotify.GetComponent<TweenPosition> ().from = new Vector3 (width, 0, 0);
		this.lbNotify.GetComponent<TweenPosition> ().to = new Vector3 (-width, 0, 0);
		this.lbNotify.GetComponent<TweenPosition>().duration = 10 * width / 500;
  	}

  	//pool

  	private IEnumerator ceateXengReady(){

  		// Waits one frame before creating the 200 chips, each parented under goPool and appended
  		// to the pool list.
  		yield return null;
  		for (int i = 0; i < 200; i++) {
  			GameObject xeng = (GameObject)Instantiate (Resources.Load ("xeng"));
  			xeng.transform.parent = goPool.transform;
  			poolList.Add(xeng);
  		}

	}


//  BUTTONS ACTION
	public void onClickSettings(){
        // Passes this object to the settings panel.
        PelviRexSetting.instance.setShow(this.gameObject);
    }

    public void clickVQGD(){
        // The collider stays off until a lucky-cycle result with packs arrives in
        // onPluginMessageEvent, which blocks repeated requests while one is pending.
        btVqgd.GetComponent<BoxCollider>().enabled = false;
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getItemLuckyCycle());

    }
    private void resetSlider()
    {
        // Clears the slider, then labels the 30% and 60% marks of the min..max range. Example: min
        // 0 and max 10000 give 3000 and 6000, shown as "3 K" and "6 K".
        _lbAllIn.GetComponent<UILabel>().gradientTop=Color.white;
        _lbAllIn.GetComponent<UILabel>().text = "0 V";
        _goSliderBet.GetComponent<UISlider>().value = 0f;
        float scor1 = 0.3f*(maxMoneyBet-minMoneyBet)+ minMoneyBet;
        float scor2 = 0.6f*(maxMoneyBet-minMoneyBet)+ minMoneyBet;
        float scor3 = 0.8f*(maxMoneyBet-minMoneyBet)+ minMoneyBet;
        goMuc1.transform.GetChild(0).GetComponent<UILabel>().text = convertMoney(scor1);
        goMuc2.transform.GetChild(0).GetComponent<UILabel>().text = convertMoney(scor2);
        // Set after the marks, because convertMoney stores every amount it formats.
        moneyBetGame = minMoneyBet;
    }
    //Slider
    public void selectSub()
    {
        // Steps the slider down by 0.1 and clamps at 0; selectAdd does the same upward and clamps
        // at 1.
        _goSliderBet.GetComponent<UISlider>().value = _goSliderBet.GetComponent<UISlider>().value-0.1f <=0 ? 0 :_goSliderBet.GetComponent<UISlider>().value-0.1f;
    }

	public void selectAdd()
    {
        _goSliderBet.GetComponent<UISlider>().value = _goSliderBet.GetComponent<UISlider>().value+0.1f >=1 ? 1 :_goSliderBet.GetComponent<UISlider>().value+0.1f;
    }

    public void selectall()
    {
         // Moves the slider to its maximum, which is the whole side total set by the sell buttons.
         _goSliderBet.GetComponent<UISlider>().value = 1;
    }
    public void sliderChange()
    {
        // Maps the slider's 0..1 value linearly onto min..max. Example: max 7300, min 0 and value
        // 0.5 give 3650, which convertMoney shows as "4 K" and stores as 4000 in moneyBetGame.
        // When max is not above min, nothing changes and moneyBetGame keeps the value resetSlider
        // set.
        float moneyRate = _goSliderBet.GetComponent<UISlider>().value;
        if(maxMoneyBet>minMoneyBet )
        {
        	float moneyRegister=moneyRate*(maxMoneyBet-minMoneyBet)+minMoneyBet;
            _lbAllIn.GetComponent<UILabel>().text = convertMoney(moneyRegister);
            Debug.Log("moneyRate "+moneyRegister);
         	Debug.Log("_lbAllIn  "+convertMoney(moneyRegister));
        }
    }
    /// <summary>
    /// Rounds to a short label and, as side effects, sets donvi, nameDonvi and moneyBetGame to the
    /// rounded amount. Below 1000 the value is rounded to tens or hundreds: 345 gives "300 V", and
    /// 999.6 rounds up to "1000 V". Higher ranges divide by 1000, a million or a billion, and
    /// Math.Round rounds halves to even: 1500 gives "2 K" and 2500 also gives "2 K". Negative
    /// amounts take the first branch.
    /// </summary>
    private string convertMoney(float moneyRate)
    {
        string strMoney = string.Empty;
		if( moneyRate<1000) {
      		donvi = 1;
            nameDonvi = " V";
			if (moneyRate >= 100) {

				moneyRate = (float)System.Math.Round (moneyRate / 100, 0) * 100;
			} else if (moneyRate >= 10) {
				moneyRate = (float)System.Math.Round (moneyRate / 10, 0) * 10;
			} else {
				moneyRate = (float)System.Math.Round (moneyRate, 0);
			}

		} else if (moneyRate >= 1000 && moneyRate < 1000000) {
            
     		donvi = 1000;
            nameDonvi = " K";


			moneyRate = (float)System.Math.Round (moneyRate / 1000, 0);

		} else if (moneyRate >= 1000000 && moneyRate < 1000000000) {
            
      		donvi = 1000000;
            nameDonvi = " M";
			
			moneyRate = (float)System.Math.Round (moneyRate / 1000000, 0);

		} else if (moneyRate >= 1000000000) {
            
      		donvi = 1000000000;
            nameDonvi = " B";
			
			moneyRate = (float)System.Math.Round (moneyRate / 1000000000, 0);

		}
        moneyBetGame = moneyRate * donvi;
        strMoney = moneyRate + nameDonvi;
		Util.Log ("ket qua " +moneyRate *donvi);
		Util.Log ("ket qua strMoney " +strMoney);
        return strMoney;
    }
  	/// <summary>
  	/// Must run before any server message is handled: it wires the socket events, fills the labels
  	/// and then replays a stored reconnect event if there is one.
  	/// </summary>
  	public void inItUI(){

  		// The coroutine waits a frame before creating the chat panel and hiding the loading view.
  		StartCoroutine(loadElementDelay());
  		isMain = false;
  		_btnXinCai.SetActive (false);

		setVisibleButton (false);
  		// Attaches the shared message, loading and top-up panels to this scene object.
  		PelviRexMess.instance.addTo (this.gameObject);
		PelviRexLoadView.instance.addTo (this.gameObject);
  		PelviRexNapThe.instance.addTo (this.gameObject);
  		goQuitGame.SetActive (false);

  		// Reparents both dialogs under this object at its origin and hides them until a button
  		// opens them.
  		goUserInfor.transform.parent = this.gameObject.transform;
        goUserInfor.transform.localPosition = new Vector3(0, 0, 0);
  		goUserInfor.SetActive (false);
  		
  		goBanCua.transform.parent = this.gameObject.transform;
        goBanCua.transform.localPosition = new Vector3(0, 0, 0);
  		goBanCua.SetActive (false);

  		_btnDatLai.SetActive (false);
  		_btnHuyCuoc.SetActive (false);

  		//init listener
  		goSocket = GameObject.Find ("PelviRexSocket");
		goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += onPluginMessageEvent;
		goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent += onPrivateMessageEvent;
  		goGheMe.GetComponent<playView> ().username.text = User.userName;
		// User.money is a string here, so the string overload formats it with thousands
		// separators.
		goGheMe.GetComponent<playView> ().money.text = convertMoney(User.money);

		goOverPot.transform.localPosition = goMomey1.transform.localPosition;

  		// Reads four entries when the array is non-empty, so the server is expected to send at
  		// least four chip values. These calls go through the float overload and overwrite
  		// moneyBetGame.
  		if (GameInfo.rangeBetting!=null && GameInfo.rangeBetting.Length >0) {
  			moneyBet = GameInfo.rangeBetting [0];

  			goMomey1.transform.GetChild (0).GetComponent<UILabel> ().text = convertMoney(GameInfo.rangeBetting [0]);
  			goMomey2.transform.GetChild (0).GetComponent<UILabel> ().text = convertMoney(GameInfo.rangeBetting [1]);
  			goMomey3.transform.GetChild (0).GetComponent<UILabel> ().text = convertMoney(GameInfo.rangeBetting [2]);
  			goMomey4.transform.GetChild (0).GetComponent<UILabel> ().text = convertMoney(GameInfo.rangeBetting [3]);
  		}

  		resetAllFloor ();

  		// Shows the first chip as selected, which changeImageMoneySelect would otherwise do:
  		// enlarged sprite, scale 1.5 and y -280.
  		goMomey1.GetComponent<UIButton> ().normalSprite = "gp_xeng1_z";
		goMomey1.transform.localScale = new Vector3(1.5f,1.5f,1);

  		goMomey1.transform.localPosition = new Vector3(goMomey1.transform.localPosition.x, -280 ,1);

  		if(!GameInfo.nameNhaCai.Equals(string.Empty))
  		{
  			_lblNameNhaCai.text = GameInfo.nameNhaCai;
  			goNhaCaiText.SetActive (true);
  		}

  		// A reconnect event stored before the scene loaded is applied once and then dropped.
  		if(User.isReconnect){
			if (GameInfo.evReconnect != null) {
				handelePluginReconnect (GameInfo.evReconnect);
			}

			GameInfo.evReconnect = null;
		}

		// When User.charing is "-1", the first child of the quit dialog is hidden.
		if(User.charing.Equals("-1"))
		{
			goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
		}
  	}

  	IEnumerator loadElementDelay()
    {
        yield return null;
        hotline.GetComponent<UILabel>().text = "Hotline " + User.numberSupport;
        PelviRexLoadView.instance.hiddenLoading();
        goChat = (GameObject)Instantiate(Resources.Load("pf_panel_chat"));
        goChat.transform.parent = this.gameObject.transform;
        goChat.transform.localPosition = new Vector3(0, 0, 0);
        goChat.transform.localScale = new Vector3(1, 1, 1);
        goChat.SetActive(false);

        // An empty game state shows nothing. Either of the two waiting texts is replaced with a
        // fixed prompt, and any other state text is shown as is.
        if (!GameInfo.gameState.Equals(string.Empty))
        {
            if (GameInfo.gameState.Equals("Chờ người chơi.") | GameInfo.gameState.Equals("Chờ chủ bàn bắt đầu."))
            {
                goTalkAlert.GetComponent<TapTalk>().setText("Ván chơi chuẩn bị bắt đầu");
            }
            else
            {
                goTalkAlert.GetComponent<TapTalk>().setText(GameInfo.gameState);
            }
        }

    }

  	public void clickNapthe(){
  		goQuitGame.SetActive (false);
  		PelviRexNapThe.instance.setShow();
  	}

  	/// <summary>
  	/// Restores the table after a reconnect: the user fields come from sub-object "p", the chip
  	/// values from "88" and the banker from "58"/"59". The state in key "16" is then applied as if
  	/// it had just arrived.
  	/// </summary>
  	private void handelePluginReconnect(PluginMessageEvent ev)
	{

		EsObject prarams2 =ev.Parameters.getEsObject ("p", null);
		if (prarams2 != null) {
			// Key "5" becomes User.uuid, which every later own-user check compares against.
			User.uuid = prarams2.getString("5", string.Empty);
			User.money = prarams2.getString("6","0");
			User.userName = prarams2.getString("u",string.Empty);

			goGheMe.GetComponent<playView> ().money.text = convertMoney (User.money);
		}

		// Overwrites the stored chip values even with null when key "88" is missing, and reads
		// four entries when it is present.
		GameInfo.rangeBetting = ev.Parameters.getIntegerArray("88", null);

		if(GameInfo.rangeBetting!=null)
		{
			moneyBet = GameInfo.rangeBetting [0];
			goMomey1.transform.GetChild (0).GetComponent<UILabel> ().text = Save.convertMoney ( GameInfo.rangeBetting [0]+"");
			goMomey2.transform.GetChild (0).GetComponent<UILabel> ().text = Save.convertMoney ( GameInfo.rangeBetting [1]+"");
			goMomey3.transform.GetChild (0).GetComponent<UILabel> ().text = Save.convertMoney ( GameInfo.rangeBetting [2]+"");
			goMomey4.transform.GetChild (0).GetComponent<UILabel> ().text = Save.convertMoney ( GameInfo.rangeBetting [3]+"");
		}

		if (ev.Parameters.getBoolean ("58", false)) { //neu co nha cai
			
			Util.Log("hasBanker ON GAME");

			string uName = ev.Parameters.getString ("u", string.Empty);
			Util.Log("hasBanker NAME "+uName);
			_lblNameNhaCai.text = ev.Parameters.getString ("u", string.Empty);
			goNhaCaiText.SetActive (true);

			string uidBanker = ev.Parameters.getString ("59",string.Empty);
			// This user becomes banker only when the banker uid in key "59" matches, and then the
			// rebet and cancel buttons are hidden.
			if (User.uuid.Equals (uidBanker)) {
				isMain = true;
				_btnDatLai.SetActive (false);
				_btnHuyCuoc.SetActive (false);
			} 
		}
 		// A missing key gives -1, which matches no state and leaves the UI as it is.
 		onGameStateInt (ev.Parameters.getInteger ("16",-1));
	}

 	/// <summary>
 	/// Mirrors onGameState for reconnects, with two differences: the shake timer is 5 seconds
 	/// instead of 3, and the result-wait timer starts even without a banker.
 	/// </summary>
 	private void onGameStateInt(int state){
		switch (state) {
			case (int)ServerResoucesConfig.state.S_WAITTING: //WAITTING
				break;
			case (int)ServerResoucesConfig.state.S_START://START
				
			_btnDatLai.SetActive (false);
			_btnHuyCuoc.SetActive (false);
			isCaiRoiCho = false;
			goTalkAlert.GetComponent<TapTalk> ().setText ("Chuẩn bị ván mới.");
			if (isMain) {
				_btnHuyCai.SetActive (true);
			}
			resetAllFloor ();
			// resetAllFloor clears the labels before ResetGame returns every chip to the pool for
			// the new round.
			ResetGame ();
				break;
			case (int)ServerResoucesConfig.state.S_PLAYING:
				break;
			case (int)ServerResoucesConfig.state.S_BET:
			_btnXinCai.SetActive (false);
			goTalkAlert.GetComponent<TapTalk> ().setText ("Nhà cái xóc đĩa.");
			goTimer.GetComponent<TimerProgress> ().setTimer (5);

			SocLo ();
				break;
			case (int)ServerResoucesConfig.state.S_BET_CAN_CONTINUE:

			_btnHuyCai.SetActive (false);
			goTalkAlert.GetComponent<TapTalk> ().setText ("Đặt cược đi anh ơi!");
			// Opens the betting phase: rebet is allowed once again, and only players who are not
			// the banker get the rebet and cancel buttons.
			isDatLai = false;
			goTimer.GetComponent<TimerProgress> ().setTimer (15);

			if (!isMain) {
				_btnDatLai.SetActive (true);
				_btnHuyCuoc.SetActive (true);
			}
				break;

			case (int)ServerResoucesConfig.state.S_WAIT_RESULT:
			goTalkAlert.GetComponent<TapTalk> ().setText ("Thời gian cái thừa thiếu ...");

			_btnDatLai.SetActive (false);
			_btnHuyCuoc.SetActive (false);


			goTimer.GetComponent<TimerProgress> ().setTimer (10);

			if (isMain) {
				// Only the banker can sell a side during the result wait.
				_btnBanCuaChan.SetActive (true);
				_btnBanCuaLe.SetActive (true);
			}
			break;
			case (int)ServerResoucesConfig.state.S_END:
			goTalkAlert.GetComponent<TapTalk> ().setText ("Tính tiền");
			break;
			
		}
	}

	private void onPrivateMessageEvent(PrivateMessageEvent ev)
	{
		// Messages of six characters or fewer are ignored, as are messages starting with "invite";
		// every other message scrolls in the marquee.
		if (ev.Message.Length > 6) {

			if (!ev.Message.Substring(0, 6).Equals ("invite")) {
				goNotify.SetActive (true);
				this.lbNotify.text = ev.Message;

				float width = this.lbNotify.GetComponent<UILabel> ().width / 2 + 500;
				this.lbNotify.GetComponent<TweenPosition> ().from = new Vector3 (width, 0, 0);
				this.lbNotify.GetComponent<TweenPosition> ().to = new Vector3 (-width, 0, 0);
				this.lbNotify.GetComponent<TweenPosition>().duration = 10 * width / 500;

				// The banner hides 20 seconds after each message. Each message starts its own
				// coroutine, so an earlier timer can hide a later message.
				StartCoroutine (onFinishNotify ());
			}
		}
	}
	private IEnumerator onFinishNotify(){
		yield return new WaitForSeconds(20f);
		goNotify.SetActive (false);
	}

	/// <summary>
	/// Clears the stake and total labels of all six sides and this user's chat text. Chips are left
	/// on the sides; ResetGame moves them.
	/// </summary>
	public void resetAllFloor(){

		goGheMe.GetComponent<playView> ().textChat.GetComponent<UILabel> ().text = string.Empty;

		goOverFloorBig.SetActive (false);
		goOverFloorSmall.SetActive (false);

		goChan.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goChan.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		goLe.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goLe.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		goPhu1.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goPhu1.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		goPhu2.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goPhu2.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		goPhu3.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goPhu3.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		goPhu4.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goPhu4.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
	}

// --------------------------------- PLUGIN EVENTS
	private void onJoinRoomEvent(JoinRoomEvent ev)
	{
		// Stores the joined zone and room, which every outgoing request uses.
		Util.Log("onJoinRoomEvent  zoneId "+ev.ZoneId.ToString ()+"roomd:"+ ev.RoomId.ToString ());

		GameInfo.roomID = ev.RoomId;
		GameInfo.zoneID = ev.ZoneId;
	}
	private void onPluginMessageEvent(PluginMessageEvent ev)
	{
		// Every plugin message hides the loading view before anything else, even messages that are
		// not handled further.
		Util.Log("onPluginMessageEvent "+ev.Parameters);

		PelviRexLoadView.instance.hiddenLoading ();


		EsObject prarams = ev.Parameters;
		string plugin = ev.PluginName;
		// A missing cmd reads as 7777, which matches none of the handled commands.
		int cmd = ev.Parameters.getInteger("cmd",7777);

		if (ev.PluginName.Equals("LaGenteCore"))
		{
			// The core plugin with "l" equal to "ok" is handed back to the socket's login handler.
			// Otherwise cmd 5 sends the user back to zone selection. Neither path reaches the
			// table handlers.
			if(ev.Parameters.getString("l",null)!=null&&ev.Parameters.getString("l").Equals("ok"))
			{
				goSocket.GetComponent<PelviRexSocket>().handleLoginAgain(ev);
				return;
			}
			else
			{
				if(cmd == 5)
				{
					Application.LoadLevel("SelectZone");
					return;
				}
			}

		}

		if (plugin.Equals ("NodePlugin"))
		{
			handleXocDia (ev);
		}
		else if(plugin.Contains("LuckyCyclePlugin")){
            PelviRexLoadView.instance.hiddenLoading();
            // Only a result that carries packs re-enables the wheel button and shows the wheel.
            // When packs is null the button stays disabled.
            if (cmd == ServerResoucesConfig.MSG_GET_ITEM_LUCKY_CYCLE_RESULT)
            {
                GameInfo.arrPacks = prarams.getEsObjectArray("packs", null);
                if (GameInfo.arrPacks != null)
                {
                    
                    btVqgd.GetComponent<BoxCollider>().enabled = true;
                    pf_VongQuayGiaiDen.SetActive(true);
                }

            }
        }
		
	}
	/// <summary>
	/// Re-sends the join for the zone and room named in the message after a 0.01 second wait.
	/// </summary>
	private IEnumerator delayjoinGame(PluginMessageEvent ev){
		yield return new WaitForSeconds (0.01f);
		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.joinZoneNew (ev.Parameters.getInteger ("1",0), ev.Parameters.getInteger ("2",0)));
	}

	/// <summary>
	/// Dispatches table commands by cmd. Most cases hand off to a helper; the banker cases update
	/// isMain, User.money and the banker label inline.
	/// </summary>
	private void handleXocDia(PluginMessageEvent ev){

		EsObject prarams = ev.Parameters;

		switch (ev.Parameters.getInteger ("cmd",7777))
		{
			case ServerResoucesConfig.MSG_ERROR_RESULT:

				PelviRexLoadView.instance.hiddenLoading();
				onError(ev);

				break;

			case ServerResoucesConfig.MSG_QUIT_GAME_RESULT: //out sách

				onQuitGame (ev);
				break;
			case ServerResoucesConfig.MSG_JOIN_ZONE:

				//get zone or room

				int zoneID =ev.Parameters.getInteger ("1",0);
				int roomID =ev.Parameters.getInteger ("2",0);
				// These locals are read but not used further; the join itself is delegated to
				// delayjoinGame.
				int curZoneId = GameInfo.zoneID;
				int curroomId = GameInfo.roomID;
				

				StartCoroutine (delayjoinGame (ev));


				break;
			case ServerResoucesConfig.MSG_JOIN_ZONE_ERROR://JoinZone failed
				
				// After a failed join, the remembered previous zone and room are set to -1 and the
				// join is retried at once.
				GameInfo.zoneIDOld = -1;
				GameInfo.roomIDOld = -1;
				
				goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.joinZoneNew (ev.Parameters.getInteger ("1",0), ev.Parameters.getInteger ("2",0)));
				break;
			case ServerResoucesConfig.MSG_GAME_STATE:
				
				Util.Log("TRẠNG THÁI BÀN CHƠI");
				onGameState (ev);
				break;
			case ServerResoucesConfig.MSG_UPDATE_ROOM_STATE: //update
					
					updateRoom(ev, ServerResoucesConfig.MSG_UPDATE_ROOM_STATE);
					break;

			case ServerResoucesConfig.MSG_ADD_ROOM:

					updateRoom(ev, ServerResoucesConfig.MSG_ADD_ROOM);
					break;
            case ServerResoucesConfig.MSG_REMOVE_ROOM:
                    Util.Log("XOA BAN");
					updateRoom(ev,ServerResoucesConfig.MSG_REMOVE_ROOM);
					break;
            case ServerResoucesConfig.MSG_RECONNECT_SUCCESS:
			
					handelePluginReconnect (ev);

					break;

				case ServerResoucesConfig.MSG_END_MATCH://end match
					
				Util.Log ("KẾT THÚC VÁN ĐẤU");

				onMatchEnd (ev);

					break;

				case ServerResoucesConfig.MSG_XOCDIA_BET_SUCCESS:
					
					Util.Log ("ĐẶT CƯỢC THÀNH CÔNG");
					onDatCuocThanhCong (ev);
					// A successful own bet also clears the banker-left flag.
					isCaiRoiCho = false;
					break;

				case ServerResoucesConfig.MSG_XOCDIA_BANKER_SUCCESS:

					Util.Log ("Xin cái thành công");
					GameInfo.hasBanker = true;

					_btnXinCai.SetActive (false);

					string uid = prarams.getString("5", string.Empty);
					string newMoney = prarams.getString ("6", string.Empty);


					// Only the new banker's client switches to banker buttons and takes the new
					// balance from key "6"; every other client only shows who became banker.
					if (User.uuid.Equals(uid))
					{
						PelviRexMess.instance.setText ("Bạn đã trở thành nhà cái.");

						setVisibleButton(true);

						isMain = true;
						User.money = newMoney;
						goGheMe.GetComponent<playView> ().money.text = convertMoney (User.money);
					}
					else
					{
						PelviRexMess.instance.setText ( prarams.getString ("u", string.Empty) + " đã trở thành nhà cái.");
					}

					_lblNameNhaCai.text = prarams.getString ("u", string.Empty);
					goNhaCaiText.SetActive (true);
					
					break;

				
				case ServerResoucesConfig.MSG_XOCDIA_BANKER_OUT_SUCCESS:
					Util.Log ("BỎ CÁI THÀNH CÔNG");

					GameInfo.hasBanker = false;
					string uidOut = prarams.getString ("5", string.Empty);
					
					// Only the leaving banker's client returns to the player buttons. Every client
					// clears the banker label and sets the banker-left flag.
					if (User.uuid.Equals(uidOut)) {
					    isMain = false;
					    setVisibleButton(false);
					}
					goTalkAlert.GetComponent<TapTalk>().setText("Nhà cái đã rời chỗ");

					isCaiRoiCho = true;
					_lblNameNhaCai.text = string.Empty;
					goNhaCaiText.SetActive (false);
					break;

				case ServerResoucesConfig.MSG_XOCDIA_BETRESULT_SUCCESS://cmd kqua trận đấu
					
					Util.Log ("KẾT QUẢ TRẬN ĐẤU");

				// Stops the countdown before the result animation starts.
				goTimer.GetComponent<TimerProgress> ().setTimer (0);

					onResult (ev);
					break;

				case ServerResoucesConfig.MSG_XOCDIA_BANCUA_SUCCESS:
					
					Util.Log ("BANS CUA THANH CONG");

					goBanCua.SetActive (false);

					onBanCuaThanhCong (ev);
					break;

				case ServerResoucesConfig.MSG_XOCDIA_HUYCUOC_SUCCESS:
					
					Util.Log ("HUY CUOC THANH CONG");

					onHuyCuocThanhCong (ev);
					break;

				case ServerResoucesConfig.MSG_XOCDIA_CHANGEBANKER_REQUEST:
					
					Util.Log ("MOI LAM NHA CAi");

					_btnXinCai.SetActive (true);
					break;

				case ServerResoucesConfig.MSG_XOCDIA_NEWBET://khi nguoi khac dat cuoc
				
				
					Util.Log ("NGUOI KHAC CUOC");
					
					onDatCuocByOther (ev);
				break;

				case ServerResoucesConfig.MSG_XOCDIA_USER_LIST:
					
					Util.Log ("DANH SACHS USER");
					// Key "18" holds the player list; the info panel opens and the grid is rebuilt
					// from it.
					arrPlayer = prarams.getEsObjectArray ("18", null);

					goUserInfor.SetActive (true);

					reloadGird ();

					break;
				case ServerResoucesConfig.MSG_XOCDIA_BANKER_IS_NOT_ENOUGH_COIN:
					
				PelviRexMess.instance.setText("Bạn không đủ tiền để tiếp tục làm nhà cái.");
				break;



		}
	}

	/// <summary>
	/// Keeps GameInfo.listBanTrongPhong in step with room changes, matching tables by the integer
	/// under key "3". An update copies key "4" into the first match, a removal drops the first
	/// match, and an add appends the "data" object, or null when it is missing.
	/// </summary>
	private void updateRoom(PluginMessageEvent ev,int type){


		if (type == ServerResoucesConfig.MSG_UPDATE_ROOM_STATE) {

			int index1 = ev.Parameters.getInteger ("3",0);

			for (int i=0; i<GameInfo.listBanTrongPhong.Count; i++) {

				EsObject ban1 = GameInfo.listBanTrongPhong [i];
				
				if(ban1.getInteger("3") == index1)
				{

					ban1.setInteger("4",ev.Parameters.getInteger("4",0));
					GameInfo.listBanTrongPhong[i] = ban1;

					break;
				}
			}

		} else if (type == ServerResoucesConfig.MSG_REMOVE_ROOM) {

            Util.Log("XOA BAN NHE");

            int index1 = ev.Parameters.getInteger("3");
			for (int i=0; i<GameInfo.listBanTrongPhong.Count; i++) {

                EsObject ban1 = GameInfo.listBanTrongPhong[i];

                if (ban1.getInteger("3") == index1)
                {

                    GameInfo.listBanTrongPhong.Remove (ban1);

					break;
				}
			}
		

		} else if (type == ServerResoucesConfig.MSG_ADD_ROOM) {

			EsObject obj = ev.Parameters.getEsObject("data", null);

			GameInfo.listBanTrongPhong.Add (obj);

		}
	}

  	private void reloadGird(){

  		// The separator array is built but not used in the shown body.
  		char[] chars = {'_'};

		if (arrPlayer != null) {
			// Destroys every existing row before rebuilding. When arrPlayer is null, the old rows
			// stay and only the grid layout is refreshed.
			while (gridUser.transform.childCount > 0) {
				NGUITools.Destroy (gridUser.transform.GetChild (0).gameObject);
			}

			for (int i = 0; i < arrPlayer.Length; i++) {
				EsObject item = arrPlayer [i];

				GameObject _goItem = (GameObject)Instantiate (Resources.Load ("pf_userOther"));

				// Each row's button stores its index into arrPlayer and calls onClickRoom, which
				// has an empty body.
				_goItem.transform.GetChild (0).GetComponent<MyButtonData> ().ButtonIntValue = i;
				_goItem.transform.GetChild (1).GetComponent<UILabel> ().text = item.getString ("u", string.Empty);
				_goItem.transform.GetChild (2).GetComponent<UILabel> ().text = Save.convertMoney (item.getString ("6", string.Empty));

				_goItem.transform.parent = gridUser.transform;
				_goItem.transform.localScale = new Vector3 (1, 1, 1);

				EventDelegate.Add (_goItem.transform.GetChild (0).GetComponent<UIButton> ().onClick, onClickRoom);
			}
		}

		int numberPerRow = 2;

		gridUser.GetComponent<UIGrid> ().maxPerLine = numberPerRow;
		gridUser.GetComponent<UIGrid> ().repositionNow = true;
	}

	private void reloadGirdChanLe(bool isDotDo){
		
		// Once 20 result dots are shown, the next result clears them all, so the history runs from
		// 1 to 20 dots and then starts over.
		if (gridChanLe.transform.childCount >= 20) {
			while(gridChanLe.transform.childCount > 0){
				NGUITools.Destroy(gridChanLe.transform.GetChild(0).gameObject);
			}
		}
		
		GameObject _goItem = (GameObject)Instantiate (Resources.Load ("pf_dotxocdia"));

		// onResult passes false for an even result and true otherwise, which selects between the
		// two dot sprites.
		_goItem.transform.GetChild(0).GetComponent<UIButton>().normalSprite = isDotDo ? "gp_dot_do":"gp_dot_trang";

		_goItem.transform.parent = gridChanLe.transform;
		_goItem.transform.localScale = new Vector3 (1, 1, 1);

		int numberPerRow =5;
		
		gridChanLe.GetComponent<UIGrid> ().maxPerLine = numberPerRow;
		gridChanLe.GetComponent<UIGrid> ().repositionNow = true;
	}

  	public void  onClickRoom(){

  	}

  	/// <summary>
  	/// Applies the state in key "15" (0 when missing) to the prompt text, timers and buttons. It is
  	/// the same logic as onGameStateInt, except that the shake timer is 3 seconds and the
  	/// result-wait timer starts only when a banker exists.
  	/// </summary>
  	private void onGameState(PluginMessageEvent ev){

		EsObject esObject = ev.Parameters;
		int state = esObject.getInteger ("15",0);
		switch (state) {
			case (int)ServerResoucesConfig.state.S_WAITTING: //WAITTING
				break;
			case (int)ServerResoucesConfig.state.S_START://START
				
			_btnDatLai.SetActive (false);
			_btnHuyCuoc.SetActive (false);
			isCaiRoiCho = false;
			goTalkAlert.GetComponent<TapTalk> ().setText ("Chuẩn bị ván mới.");
			if (isMain) {
				_btnHuyCai.SetActive (true);
			}
			resetAllFloor ();
			ResetGame ();
				break;
			case (int)ServerResoucesConfig.state.S_PLAYING:
				break;
			case (int)ServerResoucesConfig.state.S_BET:
			_btnXinCai.SetActive (false);
			goTalkAlert.GetComponent<TapTalk> ().setText ("Nhà cái xóc đĩa.");
			goTimer.GetComponent<TimerProgress> ().setTimer (3);
			
			SocLo ();
				break;
			case (int)ServerResoucesConfig.state.S_BET_CAN_CONTINUE:

			_btnHuyCai.SetActive (false);
			goTalkAlert.GetComponent<TapTalk> ().setText ("Đặt cược đi anh ơi!");
			isDatLai = false;
			goTimer.GetComponent<TimerProgress> ().setTimer (15);

			if (!isMain) {
				_btnDatLai.SetActive (true);
				_btnHuyCuoc.SetActive (true);
			}
				break;

			case (int)ServerResoucesConfig.state.S_WAIT_RESULT:
			goTalkAlert.GetComponent<TapTalk> ().setText ("Thời gian cái thừa thiếu ...");

			_btnDatLai.SetActive (false);
			_btnHuyCuoc.SetActive (false);

			if (GameInfo.hasBanker) {
				goTimer.GetComponent<TimerProgress> ().setTimer (10);
			}

			if (isMain) {
				_btnBanCuaChan.SetActive (true);
				_btnBanCuaLe.SetActive (true);
			}
			break;
			case (int)ServerResoucesConfig.state.S_END:
			goTalkAlert.GetComponent<TapTalk> ().setText ("Tính tiền");
			break;
			
		}

	}

  	//Other Method ---
	private void onDatCuocByOther(PluginMessageEvent ev){

		// Refreshes all six totals and animates other players' chips. The keys "21".."26" map to
		// goChan, goLe, goPhu4, goPhu3, goPhu2 and goPhu1.
		EsObject esObject = ev.Parameters;

		even = Convert.ToInt64( esObject.getString ("21"));
		odd = Convert.ToInt64( esObject.getString ("22"));
		threeBlack = Convert.ToInt64( esObject.getString ("23"));
		threeWhite = Convert.ToInt64( esObject.getString ("24"));
		fourBlack = Convert.ToInt64( esObject.getString ("25"));
		fourWhite = Convert.ToInt64( esObject.getString ("26"));

		// A zero total clears the label instead of showing 0.
		goChan.transform.GetChild (1).GetComponent<UILabel> ().text = even==0?string.Empty:Save.convertMoney(even+"");
		goLe.transform.GetChild (1).GetComponent<UILabel> ().text = odd==0? string.Empty:Save.convertMoney(odd+"");
		goPhu4.transform.GetChild (1).GetComponent<UILabel> ().text = threeBlack==0? string.Empty:Save.convertMoney(threeBlack+"");
		goPhu3.transform.GetChild (1).GetComponent<UILabel> ().text = threeWhite==0? string.Empty: Save.convertMoney(threeWhite+"");
		goPhu2.transform.GetChild (1).GetComponent<UILabel> ().text =fourBlack==0? string.Empty: Save.convertMoney(fourBlack+"");
		goPhu1.transform.GetChild (1).GetComponent<UILabel> ().text = fourWhite==0? string.Empty: Save.convertMoney(fourWhite+"");

		//process animations
		if (even - evenMe > 0 && even > evenOtherOld) {
			
			int numberEven = (int)(even - evenMe) / GameInfo.rangeBetting[2];
			if (numberEven == 0) {
				numberEven = 1;
			}
			if(numberEven > 20) numberEven = 20;
			for (int i = 0; i < numberEven; i++) {
				
				MoveMoney_ToCua_Tuyen (0, i%4, 2);
			}
		} else if(even == 0  && goChan.transform.childCount > 3){
			foreach (Transform child in goChan.transform) {
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoney_FromCua (goChan, child.gameObject, 2);
				}
			}
		}
		
		if (odd - oddMe > 0 && odd > oddOtherOld) {
			
			int numberOdd = (int)(odd - oddMe) / GameInfo.rangeBetting[2];
			if (numberOdd == 0) {
				numberOdd = 1;
			}
			if(numberOdd > 20) numberOdd = 20;
			for (int i = 0; i < numberOdd; i++) {
				
				MoveMoney_ToCua_Tuyen (1, i%4, 2);
			}
		} else if(odd == 0 && goLe.transform.childCount > 3){
			foreach (Transform child in goLe.transform) {
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoney_FromCua (goLe, child.gameObject, 2);
				}
			}
		}
		
		if (threeBlack - threeBlackMe > 0 && threeBlack > threeBlackOtherOld) {
			
			int numberThreeBlack = (int)(threeBlack - threeBlackMe) / GameInfo.rangeBetting[2];
			if (numberThreeBlack == 0) {
				numberThreeBlack = 1;
			}
			if(numberThreeBlack > 20) numberThreeBlack = 20;
			for (int i = 0; i < numberThreeBlack; i++) {
				
				MoveMoney_ToCua_Tuyen (5, i%4, 2);
			}
		} else if(threeBlack == 0 && goPhu4.transform.childCount > 3){
			foreach (Transform child in goPhu4.transform) {
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoney_FromCua (goPhu4, child.gameObject, 2);
				}
			}
		}
		
		if (threeWhite - threeWhiteMe > 0 && threeWhite > threeWhiteOtherOld) {
			
			int numberThreeWhite = (int)(threeWhite - threeWhiteMe) / GameInfo.rangeBetting[2];
			if (numberThreeWhite == 0) {
				numberThreeWhite = 1;
			}
			if(numberThreeWhite > 20) numberThreeWhite = 20;
			for (int i = 0; i < numberThreeWhite; i++) {
				
				MoveMoney_ToCua_Tuyen (4, i%4, 2);
			}
		} else if(threeWhite == 0 && goPhu3.transform.childCount > 3){
			foreach (Transform child in goPhu3.transform) {
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoney_FromCua (goPhu3, child.gameObject, 2);
				}
			}
		}
		
		if (fourBlack - fourBlackMe > 0 && fourBlack > fourBlackOtherOld) {
			
			int numberFourBlack = (int)(fourBlack - fourBlackMe) / GameInfo.rangeBetting[2];
			if (numberFourBlack == 0) {
				numberFourBlack = 1;
			}
			if(numberFourBlack > 20) numberFourBlack = 20;
			for (int i = 0; i < numberFourBlack; i++) {
				
				MoveMoney_ToCua_Tuyen (3, i%4, 2);
			}
		} else if(fourBlack == 0 && goPhu2.transform.childCount > 3){
			foreach (Transform child in goPhu2.transform) {
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoney_FromCua (goPhu2, child.gameObject, 2);
				}
			}
		}
		
		if (fourWhite - fourWhiteMe > 0 && fourWhite > fourWhiteOtherOld) {
			
			int numberFourWhite = (int)(fourWhite - fourWhiteMe) / GameInfo.rangeBetting[2];
			if (numberFourWhite == 0) {
				numberFourWhite = 1;
			}
			if(numberFourWhite > 20) numberFourWhite = 20;
			for (int i = 0; i < numberFourWhite; i++) {
				
				MoveMoney_ToCua_Tuyen (2, i%4, 2);
			}
		} else if(fourWhite == 0 && goPhu1.transform.childCount > 3){
			foreach (Transform child in goPhu1.transform) {
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoney_FromCua (goPhu1, child.gameObject, 2);
				}
			}
		}

		// Remembers these totals so that the next message animates only sides that grew.
		evenOtherOld 		= even;
		oddOtherOld 		= odd;
		threeBlackOtherOld 	= threeBlack;
		threeWhiteOtherOld 	= threeWhite;
		fourBlackOtherOld 	= fourBlack;
		fourWhiteOtherOld 	= fourWhite;
	}

  	/// <summary>
  	/// Handles every bet success but acts only on this user's own. The new balance comes from "6",
  	/// this user's stake on the side from "61" and the side total from "60". Side codes 1..6 map to
  	/// side indexes 0, 1, 5, 4, 3 and 2, the same codes the Bet methods send.
  	/// </summary>
  	private void onDatCuocThanhCong(PluginMessageEvent ev){

		EsObject esObject = ev.Parameters;

		string uid = esObject.getString ("5", string.Empty);
		int cua = esObject.getInteger ("27",0);
		if (User.uuid.Equals(uid))
		{
			User.money = esObject.getString ("6", string.Empty);
			goGheMe.GetComponent<playView> ().money.text = convertMoney(User.money);
			
			switch(cua)
			{
				case 1:
					// One chip of the selected value flies from its button and is recorded in
					// listXengMe so that a cancel can fly it back.
					MoveMoney_ToCua (0, typeMoney, 0, true);
					evenMe = Convert.ToInt64(esObject.getInteger ("61",0));
					
					goChan.transform.GetChild (0).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("61",0)+"");
					goChan.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("60",0)+"");
					break;

				case 2:
					oddMe = Convert.ToInt64(esObject.getInteger ("61",0));
					MoveMoney_ToCua (1, typeMoney, 0, true);
					goLe.transform.GetChild (0).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("61",0)+"");
					goLe.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("60",0)+"");
					break;

				case 3:
					threeBlackMe = Convert.ToInt64(esObject.getInteger ("61",0));
					MoveMoney_ToCua (5, typeMoney, 0, true);
					goPhu4.transform.GetChild (0).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("61",0)+"");
					goPhu4.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("60",0)+"");
					break;

				case 4:
					threeWhiteMe = Convert.ToInt64(esObject.getInteger ("61",0));
					MoveMoney_ToCua (4, typeMoney, 0, true);
					goPhu3.transform.GetChild (0).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("61",0)+"");
					goPhu3.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("60",0)+"");
					break;

				case 5:
					fourBlackMe = Convert.ToInt64(esObject.getInteger ("61",0));
					MoveMoney_ToCua (3, typeMoney, 0, true);
					goPhu2.transform.GetChild (0).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("61",0)+"");
					goPhu2.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("60",0)+"");
					break;

				case 6:
					fourWhiteMe = Convert.ToInt64(esObject.getInteger ("61",0));
					MoveMoney_ToCua (2, typeMoney, 0, true);
					goPhu1.transform.GetChild (0).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("61",0)+"");
					goPhu1.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(esObject.getInteger ("60",0)+"");
					break;


			}
		}
			
  	}
  	//huy cược da dat


  	private void onHuyCuocThanhCong(PluginMessageEvent ev){

  		// Re-enables rebet, takes the refunded balance from key "6" and shows the amount from key
  		// "39" over the seat.
  		isDatLai = false;
		goTalkAlert.GetComponent<TapTalk> ().setText ("Bạn đã hủy cược");
		User.money = ev.Parameters.getString ("6", string.Empty);
		goGheMe.GetComponent<playView> ().money.text = convertMoney(User.money);

		goGheMe.GetComponent<playView>().setTextChat ("+"+ev.Parameters.getString ("39", string.Empty));

		goChan.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goLe.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goPhu1.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goPhu2.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goPhu3.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;
		goPhu4.transform.GetChild (0).GetComponent<UILabel> ().text = string.Empty;

		// A side's total label is cleared only when this user's stake covered all of it, which
		// means no one else remains on that side.
		if (evenMe >= even) {
			goChan.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		}

		if (oddMe >= odd) {
			goLe.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		}
		if (fourWhiteMe >= fourWhite) {
			goPhu1.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		}

		if (fourBlackMe >= fourBlack) {
			goPhu2.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		}
		if (threeWhiteMe >= threeWhite) {
			goPhu3.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		}
		
		if (threeBlackMe >= threeBlack) {
			goPhu4.transform.GetChild (1).GetComponent<UILabel> ().text = string.Empty;
		}

		// Flies back this user's chips on every side. The even/odd checks test the own stake, the
		// others test the side total, and layLaiTienDaDat returns at once when the own stake is 0,
		// so either check gives the same result.
		if (evenMe  > 0) {
			layLaiTienDaDat (goChan, evenMe, even);
			Util.Log("LAY TIN CUA CHAN "+even);
		}

		if (oddMe > 0) {
			layLaiTienDaDat (goLe, oddMe, odd);
			Util.Log("LAY TIN CUA LE "+odd);
		}

		if (threeBlack > 0) {
			layLaiTienDaDat (goPhu4, threeBlackMe, threeBlack);
						Util.Log("LAY TIN CUA PHU 4 "+threeBlack);
		}

		if (threeWhite > 0) {
			layLaiTienDaDat (goPhu3, threeWhiteMe, threeWhite);
						Util.Log("LAY TIN CUA PHU 3 "+threeWhite);
		}

		if (fourBlack > 0) {
			layLaiTienDaDat (goPhu2, fourBlackMe, fourBlack);
						Util.Log("LAY TIN CUA PHU 2 "+fourBlack);
		}
		
		if (fourWhite > 0) {
			layLaiTienDaDat (goPhu1, fourWhiteMe, fourWhite);
						Util.Log("LAY TIN CUA Phu 1 "+fourWhite);
		}
		// Stakes and the own-chip list are cleared only after the chips have been sent back,
		// because layLaiTienDaDat reads both.
		evenMe = oddMe = threeBlackMe = threeWhiteMe = fourBlackMe = fourWhiteMe = 0;
		listXengMe.Clear ();
  	}

	/// <summary>
	/// Does nothing when my stake is zero or less. A total of 0 is raised to 1. Only my chips
	/// that lie on that side fly back.
	/// </summary>
	private void layLaiTienDaDat(GameObject goGoGo, long me, long total){

		Util.Log ("RUN LAY LAIJ TIEN DA DAT");

			if (me > 0) {
				if(total == 0 ){
					total = 1;
				}
				Util.Log("TOTAL > 0");
			int totalItem = goGoGo.transform.childCount - 3;
			int numberBack = (int)me * totalItem / (int)total;
			int numberEnd = 0;

			// listXengMe holds only chips from this user's confirmed bets. Checking the parent
			// skips chips that have already moved off this side.
			foreach (GameObject xeng in listXengMe) {
				if (xeng.transform.parent == goGoGo.transform) {
					MoveMoney_FromCuaTuyen (goGoGo, xeng, 1);
				}
			}
				}
	}

	/// <summary>
	/// Unlike MoveMoney_FromCua, this reparents the chip to the destination first and then tweens
	/// it to the destination's origin. It returns the chip to the pool after 0.5 seconds.
	/// </summary>
	private void MoveMoney_FromCuaTuyen(GameObject goMoneyFrom, GameObject xeng, int typeTo)
	{
		if (typeTo == 1) {
			goToDich = goGheMe;
		} else if (typeTo == 2) {
			goToDich = goMomeyOther;
		}else if (typeTo == 3) {
			goToDich = goNhaCai;
		}

		xeng.transform.parent = goToDich.transform;

		TweenPosition.Begin (xeng, 0.4f , Vector3.zero);
		
		TuTimer.instance(xeng).Begin (0.5f);
		xeng.GetComponent<TuTimer> ().onFinish += onFinishMoveXengFromCua222;
	}

	/// <summary>
	/// Each timer handler treats its second argument as the object whose timer fired and
	/// unsubscribes itself from it, so it runs once per Begin.
	/// </summary>
	private void onFinishMoveXengFromCua222 (float time,GameObject goXeng)
	{
		goXeng.GetComponent<TuTimer> ().onFinish -= onFinishMoveXengFromCua222;
		returnPool (goXeng);
	}


	private void onBanCuaThanhCong(PluginMessageEvent ev){

		PelviRexMess.instance.setText ("Bán cửa thành công");
		goTalkAlert.GetComponent<TapTalk>().setText("Bán cửa thành công");
			// Key "27" holds the sold side and key "6" the amount. The chips move 2 seconds later,
			// when this object's timer fires.
			typeBanCua = ev.Parameters.getInteger("27",0);
			moneyBanCua = Convert.ToInt64( ev.Parameters.getString ("6","0"));

		TuTimer.instance (this.gameObject).Begin (2f);

		this.gameObject.GetComponent<TuTimer> ().onFinish += onFinishBanCuaMoveXengToPlayer;

	
	}
		
	private void onFinishBanCuaMoveXengToPlayer(float time, GameObject goXeng){

		goXeng.GetComponent<TuTimer> ().onFinish -= onFinishBanCuaMoveXengToPlayer;

		DevicePotToOtherByBanCua ();
	}

	/// <summary>
	/// Before moving chips, detaches the settlement handler from this object's timer so that it
	/// cannot fire from this timer. The banker sends the sold side's chips to other players; a
	/// player who staked on that side takes its chips.
	/// </summary>
	private void DevicePotToOtherByBanCua(){

		this.gameObject.GetComponent<TuTimer> ().onFinish -= onFinishMoveXengFromCuaToOther;

		//move me to OTHER
		if (isMain) {

			if(typeBanCua == 1)
			{
				foreach (Transform child in goChan.transform)
				{
					if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
						MoveMoney_FromCua (goChan, child.gameObject, 2);
					}
				}
			}
			else
			{
				foreach (Transform child in goLe.transform)
				{
					if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
						MoveMoney_FromCua (goLe, child.gameObject, 2);
					}
				}
			}
		} else {

			// A player with no stake on the sold side moves nothing.
			if(typeBanCua == 1)
			{
				if(evenMe > 0)
				{
					//move chan to me
					foreach (Transform child in goChan.transform){
						if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
							MoveMoney_FromCua (goChan, child.gameObject, 1);
						}
					}
				}
			}
			else
			{
				if(oddMe > 0)
				{
					foreach (Transform child in goLe.transform){
						if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
							MoveMoney_FromCua (goLe, child.gameObject, 1);
						}
					}
				}
			}

		}
	}


	/// <summary>
	/// Starts settlement in three timed steps: after 1.5 s losing sides pay the banker
	/// (DevicePotToMain), after 2 more seconds the banker pays the winning sides, and after 2 more
	/// the winning sides pay the players.
	/// </summary>
	private void onResult(PluginMessageEvent ev){


		goBanCua.SetActive (false);
		//save old bet
		evenOld 		= evenMe;
		oddOld 			= oddMe;
		threeBlackOld 	= threeBlackMe;
		threeWhiteOld 	= threeWhiteMe;
		fourBlackOld 	= fourBlackMe;
		fourWhiteOld 	= fourWhiteMe;

		goTalkAlert.GetComponent<TapTalk> ().setText ("Mở bát.");
		EsObject esObject = ev.Parameters;

		// In this command the keys "21".."26" carry outcome booleans, not the totals they carry in
		// bet messages.
		isEven 			= esObject.getBoolean ("21", false);
		isOdd 			= esObject.getBoolean ("22", false);
		isThreeBlack 	= esObject.getBoolean ("23", false);
		isThreeWhite 	= esObject.getBoolean ("24", false);
		isFourBlack 	= esObject.getBoolean ("25", false);
		isFourWhite 	= esObject.getBoolean ("26", false);

		//stats
		if(isEven)
		{
			sumResultEven ++;

			reloadGirdChanLe(false);
			goOverFloorBig.SetActive (true);
			goOverFloorBig.transform.localPosition = new Vector3 (goChan.transform.localPosition.x, goChan.transform.localPosition.y + 28, 1);
		}
		else
		{
			sumResultOdd ++;

			reloadGirdChanLe(true);
			goOverFloorBig.SetActive (true);
			goOverFloorBig.transform.localPosition = new Vector3 (goLe.transform.localPosition.x, goLe.transform.localPosition.y + 28, 1);
		}

		// Only the first true flag, in the order three-black, three-white, four-black, four-white,
		// chooses the highlight and the bead layout.
		if (isThreeBlack) {
			
			typeHat = 31;

			goOverFloorSmall.SetActive (true);
			goOverFloorSmall.transform.localPosition = new Vector3 (goPhu4.transform.localPosition.x, goPhu4.transform.localPosition.y + 17, 1);

		} else if (isThreeWhite) {
			
			typeHat = 13;

			goOverFloorSmall.SetActive (true);
			goOverFloorSmall.transform.localPosition = new Vector3 (goPhu3.transform.localPosition.x, goPhu3.transform.localPosition.y + 17, 1);

		} else if (isFourBlack) {
			
			typeHat = 40;

			goOverFloorSmall.SetActive (true);
			goOverFloorSmall.transform.localPosition = new Vector3 (goPhu2.transform.localPosition.x, goPhu2.transform.localPosition.y + 17, 1);

		} else if (isFourWhite) {
			
			typeHat = 4;

			goOverFloorSmall.SetActive (true);
			goOverFloorSmall.transform.localPosition = new Vector3 (goPhu1.transform.localPosition.x, goPhu1.transform.localPosition.y + 17, 1);

		} else {
			typeHat = 22;
		}
		
		// Random.Range with ints excludes the upper bound, so the first argument is 1..4.
		OrderHat (UnityEngine.Random.Range (1, 5), typeHat);

		//Mo bat di chuyen
		MoBat ();

		TuTimer.instance (this.gameObject).Begin (1.5f);

		this.gameObject.GetComponent<TuTimer> ().onFinish += onFinishMoveXengToMain;

	}
	
	/// <summary>
	/// Hides the sell buttons and stores the net change from key "40" and the balance from key "6".
	/// The final settlement step shows whichever subMoney was stored last.
	/// </summary>
	private void onMatchEnd(PluginMessageEvent ev){
			

		_btnBanCuaChan.SetActive (false);
		_btnBanCuaLe.SetActive (false);

		EsObject esObject = ev.Parameters;
		
		subMoney = Convert.ToInt32(esObject.getString ("40", "0"));

		User.money = esObject.getString ("6", string.Empty);

			
		goGheMe.GetComponent<playView> ().money.text = convertMoney(User.money);

	}


	/// <summary>
	/// Shows a fixed message for each known error code from key "ec". Unknown codes show nothing.
	/// </summary>
	private void onError(PluginMessageEvent ev){

		int errorCode = ev.Parameters.getInteger ("ec",0);

		switch (errorCode) {

		case (int) ServerResoucesConfig.error.ERROR_NOT_MAIN: 

			PelviRexMess.instance.setText ("Chỉ chủ phòng mới được  thực hiện");

			break;

		case (int) ServerResoucesConfig.error.ERROR_NOT_REMAIN_1_CARD:

			PelviRexMess.instance.setText ("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");

			break;
		case (int) ServerResoucesConfig.error.ERROR_ROUND_NEW_CANT_MISS:

			PelviRexMess.instance.setText ("Vòng mới không được bỏ lượt.");

			break;

		case (int) ServerResoucesConfig.error.ERROR_UN_ENOUGH:

			PelviRexMess.instance.setText ("Không đủ người chơi để bắt đầu");

			break;

		case (int) ServerResoucesConfig.error.ERROR_NOT_READY:

			PelviRexMess.instance.setText ("Bàn chơi chưa sẵn sàng để bắt đầu");

			break;

		case (int) ServerResoucesConfig.error.ERROR_INVALID_TURN:

			PelviRexMess.instance.setText ("Chưa đến lượt");

			break;

		case (int) ServerResoucesConfig.error.ERROR_INVALID_ATTACK:

			PelviRexMess.instance.setText ("Bài đánh không hợp lệ.");

			break;

		case (int) ServerResoucesConfig.error.ERROR_CANT_DRAW:

			PelviRexMess.instance.setText ("Không thể ăn bài.");

			break;

		case (int) ServerResoucesConfig.error.ERROR_INVALID_ATTACK_LEVEL:

			PelviRexMess.instance.setText ("Hạ bài không hợp lệ..");

			break;

		case (int) ServerResoucesConfig.error.ERROR_MONEY_OVER_RESGISTER://cược vượt quá cho phép

			PelviRexMess.instance.setText ("Cược vượt quá cho phép");

			break;

		case (int) ServerResoucesConfig.error.ERROR_INVALID_ZONE://cửa đặt không xác định

			PelviRexMess.instance.setText ("Cửa đặt không xác định");

			break;

		case (int) ServerResoucesConfig.error.ERROR_INVALID_AS://cửa đặt không xác định

			PelviRexMess.instance.setText ("Cửa đặt không xác định");

			break;
		case (int) ServerResoucesConfig.error.ERROR_BANKER_IS_NOT_ENOUGH_COIN:

			PelviRexMess.instance.setText ("Không đủ tiền để làm nhà cái ");

			break;
		case (int) ServerResoucesConfig.error.ERROR_ACCOUNT_IS_NOT_BANKER:

			PelviRexMess.instance.setText ("Bạn không phải nhà cái ");

			break;
		case (int) ServerResoucesConfig.error.ERROR_BANKER_IS_EXIST:

			PelviRexMess.instance.setText ("Nhà cái đã tồn tại ");

			break;
		case (int) ServerResoucesConfig.error.ERROR_NOT_READY_BET:

			PelviRexMess.instance.setText ("Chưa sẵn sàng để đặt cược");

			break;
		case (int) ServerResoucesConfig.error.ERROR_SWEEP_EVENODD:

			PelviRexMess.instance.setText ("Bán chẵn/lẻ không thành công ");

			break;
		case (int) ServerResoucesConfig.error.ERROR_SWEEP_EVENODD_ALREADY:

			PelviRexMess.instance.setText ("Bạn đã bán chẵn/lẻ rồi ");

			break;
		case (int) ServerResoucesConfig.error.ERROR_SWEEP_EVENODD_MONEY:

			PelviRexMess.instance.setText ("Số tiền bán chẵn/lẻ không hợp lệ");

			break;
				
		case (int) ServerResoucesConfig.error.ERROR_CANCLE_BET:

			PelviRexMess.instance.setText ("Hủy cược không thành công");

			break;

		case (int) ServerResoucesConfig.error.ERROR_BANKER_CANT_BET:

			PelviRexMess.instance.setText ("Nhà cái không thể đặt cược ");

			break;
		case (int) ServerResoucesConfig.error.ERROR_BANKER_NOT_EXIST:

			PelviRexMess.instance.setText ("Hủy cái không thành công. ");

			break;



		}
	}

	/// <summary>
	/// When "r" is "World" the scene returns to zone selection. Otherwise the table list from key
	/// "7" replaces the cached list and room selection loads. When "7" is missing, the scene does
	/// not change.
	/// </summary>
	private void onQuitGame(PluginMessageEvent ev){

		if (ev.Parameters.getString ("r", string.Empty).Equals("World")) {
			Application.LoadLevel ("SelectZone");
		}else{
		
		GameInfo.arrPhong = ev.Parameters.getEsObjectArray ("7", null);

		if (GameInfo.arrPhong != null) {
			if(GameInfo.listBanTrongPhong.Count != 0)
			{
				GameInfo.listBanTrongPhong.Clear ();
			}

			foreach(EsObject item in GameInfo.arrPhong)
			{
				GameInfo.listBanTrongPhong.Add(item);
			}

			Application.LoadLevel ("SelectRoom");
		}
		}

	}


  	/// <summary>
  	/// Undoes the random rotation from SocLo, plays the seat sound when sound is on, and lifts the
  	/// lid over 1.5 s; moveFinish then hides the lid and enlarges the plate.
  	/// </summary>
  	public void MoBat(){

		goBatDia.transform.localRotation = Quaternion.identity;

		if (Save.isSound) {
			goGheMe.GetComponent<AudioSource> ().Play ();
		}

 		TweenPosition.Begin (goBat, 1.5f, new Vector3(0,280,0));

 		EventDelegate.Add(goBat.GetComponent<TweenPosition> ().onFinished,moveFinish);

	}

	/// <summary>
	/// Losing sides pay the banker. The even/odd pair is decided by isEven alone, so a non-even
	/// result always makes goLe a winning side. A four-bead side loses whenever its flag is false.
	/// The next step starts after a 2 second timer.
	/// </summary>
	public void DevicePotToMain(){
		if (!isEven) {

			foreach (Transform child in goChan.transform)
			{
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoneyToMain (goChan, child.gameObject, false);
				}
			}

		} else {

			foreach (Transform child in goLe.transform)
			{
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoneyToMain (goLe, child.gameObject, false);
				}
			}
		} 

		if (!isThreeBlack) {

			foreach (Transform child in goPhu4.transform)
			{
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoneyToMain (goPhu4, child.gameObject, false);
				}
			}
		}

		if (!isThreeWhite) {

			foreach (Transform child in goPhu3.transform)
			{
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoneyToMain (goPhu3, child.gameObject, false);
				}
			}
		}

		if (!isFourBlack) {

			foreach (Transform child in goPhu2.transform)
			{
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoneyToMain (goPhu2, child.gameObject, false);
				}
			}
		}

		if (!isFourWhite) {

			foreach (Transform child in goPhu1.transform)
			{
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
					MoveMoneyToMain (goPhu1, child.gameObject, false);
				}
			}

		}


		TuTimer.instance (this.gameObject).Begin (2f);

		this.gameObject.GetComponent<TuTimer> ().onFinish += onFinishMoveXengFromMainToCua;
	}

	/// <summary>
	/// Fires 1.5 s after onResult and starts the payment of losing sides.
	/// </summary>
	private void onFinishMoveXengToMain(float time, GameObject goXeng){
		goXeng.GetComponent<TuTimer> ().onFinish -= onFinishMoveXengToMain;

		DevicePotToMain ();
	}

	/// <summary>
	/// The banker pays each winning side that still holds chips with 10 extra chips, from this seat
	/// when this user is banker and from goNhaCai otherwise. It then waits 2 seconds before the
	/// final step.
	/// </summary>
	private void onFinishMoveXengFromMainToCua(float time, GameObject goXeng){

		goXeng.GetComponent<TuTimer> ().onFinish -= onFinishMoveXengFromMainToCua;

		// childCount above 3 means the side has at least one chip, because the first three
		// children are its labels.
		if (isEven&&goChan.transform.childCount>3) {
			for (int i = 0; i < 10; i++) {
				
				MoveMoney_ToCua (0, i%4, isMain?1:3, false);
			}
		}else if(isOdd&&goLe.transform.childCount>3){
			
			for (int i = 0; i < 10; i++) {
				
				MoveMoney_ToCua (1, i%4, isMain?1:3, false);
			}
		}

		if (isThreeBlack&&goPhu4.transform.childCount>3) {
			
			for (int i = 0; i < 10; i++) {
				
				MoveMoney_ToCua (5, i%4, isMain?1:3, false);
			}
		}

		if (isThreeWhite&&goPhu3.transform.childCount>3) {
			
			for (int i = 0; i < 10; i++) {
				
				MoveMoney_ToCua (4, i%4, isMain?1:3, false);
			}
		}

		if (isFourBlack&&goPhu2.transform.childCount>3) {
			
			for (int i = 0; i < 10; i++) {
				
				MoveMoney_ToCua (3, i%4, isMain?1:3, false);
			}
		}

		if (isFourWhite&&goPhu1.transform.childCount>3) {
			
			for (int i = 0; i < 10; i++) {
				
				MoveMoney_ToCua (2, i%4, isMain?1:3, false);
			}
		}

		TuTimer.instance (this.gameObject).Begin (2f);

		this.gameObject.GetComponent<TuTimer> ().onFinish += onFinishMoveXengFromCuaToOther;
	}


	/// <summary>
	/// Final step. When this user is banker, every winning side's chips go to other players.
	/// Otherwise each winning side's chips are split between this user and the others in proportion
	/// to the stakes. The seat then shows the net change.
	/// </summary>
	private void onFinishMoveXengFromCuaToOther (float timeDiff, GameObject goParent){

		this.gameObject.GetComponent<TuTimer> ().onFinish -= onFinishMoveXengFromCuaToOther;


		//move me to OTHER
		if (isMain) {

			Util.Log ("TOI LA NHA CAI");

			if (isEven) {
				foreach (Transform child in goChan.transform)
				{
					if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
						MoveMoney_FromCua (goChan, child.gameObject, 2);
					}
				}
			} else {
				foreach (Transform child in goLe.transform) {
					if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
						MoveMoney_FromCua (goLe, child.gameObject, 2);
					}
				}
			}
			

			if (isThreeBlack) {
				foreach (Transform child in goPhu4.transform) {
					if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
						MoveMoney_FromCua (goPhu4, child.gameObject, 2);
					}
				}
			}

			if (isThreeWhite) {
				foreach (Transform child in goPhu3.transform) {
					if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
						MoveMoney_FromCua (goPhu3, child.gameObject, 2);
					}
				}
			}

			if (isFourBlack) {
				foreach (Transform child in goPhu2.transform) {
					if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
						MoveMoney_FromCua (goPhu2, child.gameObject, 2);
					}
				}
			}
			if (isFourWhite) {
				foreach (Transform child in goPhu1.transform) {
					if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {
						MoveMoney_FromCua (goPhu1, child.gameObject, 2);
					}
				}
			}

		} else {

			Util.Log ("TOI KO PHAI LA NHA CAI");

			if (isEven) {
				//move chan to me

				Util.Log ("Tra toi cua chan");

				// The total is checked first because chiaDeuTien divides by it.
				if (even > 0) {
					chiaDeuTien (goChan, evenMe, even);
				}

			} else {

				Util.Log ("Tra toi cua le");

				if (odd > 0) {
					chiaDeuTien (goLe, oddMe, odd);
				}
			}

			if (isThreeBlack && threeBlack > 0 ) {
				chiaDeuTien (goPhu4, threeBlackMe, threeBlack);
			}

			if (isThreeWhite && threeWhite > 0 ) {
				chiaDeuTien (goPhu3, threeWhiteMe, threeWhite);
			}
			
			if (isFourBlack && fourBlack > 0)
			{
				chiaDeuTien (goPhu2, fourBlackMe, fourBlack);
			}
			
			if (isFourWhite && fourWhite > 0) {
				chiaDeuTien (goPhu1, fourWhiteMe, fourWhite);
			}
		}

		goGheMe.GetComponent<playView> ().money.text = convertMoney(User.money);

		GameObject textMe = goGheMe.GetComponent<playView>().textChat;
		if (subMoney != 0) {
			// The sign is chosen before the unit is added: +500 is shown as "+500" and -500 as
			// "-500 V". A zero change shows nothing.
			goGheMe.GetComponent<playView>().setTextChat (subMoney>0?"+" +subMoney:"" + subMoney + " V");
			if(subMoney<0)
			{
				textMe.GetComponent<UILabel>().color = new Color(1,0.7607843f,0,1);
			}
			else
			{
				textMe.GetComponent<UILabel>().color = new Color(1,0,0,1);
			}
			textMe.transform.localPosition = new Vector3(textMe.transform.localPosition.x, -90 ,0);
			textMe.GetComponent<UILabel>().alpha = 0.5f;
			TweenAlpha.Begin (textMe, 2f,1f);
			TweenPosition.Begin (textMe, 2f, new Vector3(textMe.transform.localPosition.x, 60 ,0));

		}
	}

	/// <summary>
	/// Formats a numeric string with invariant thousands separators and a " V" suffix. The "0,0"
	/// format pads single digits to two, so the length-2 check reparses them: 5 gives "05", then "5
	/// V", and 0 gives "0 V". Larger values keep the grouping, so 1234567 gives "1,234,567 V".
	/// Empty input comes back unchanged.
	/// </summary>
	private string convertMoney(string value){
		if (!value.Equals (string.Empty)) {

			string result = Convert.ToInt64 (value).ToString ("0,0", System.Globalization.CultureInfo.InvariantCulture);
			if(result.Length==2)
				result = Convert.ToInt32(result)+""; 
			return result + " V";
		} else {
			return value;
		}
	}
	private void addObject2Pool(GameObject goChild){
		poolList.Add(goChild);
	}

	/// <summary>
	/// The reparent happens now, while the given position is applied one frame later, after the
	/// caller has already set its own start position and tween.
	/// </summary>
	private void moveChild2Parent(GameObject goChild, GameObject goParent, Vector3 pos){

		StartCoroutine (setPositionAgain (goChild, pos));

		goChild.gameObject.transform.parent = goParent.transform;

	}

	private IEnumerator setPositionAgain(GameObject gochild, Vector3 pos)
	{
		yield return null;
		gochild.transform.localPosition = pos;
	}

	/// <summary>
	/// Returns null when the pool is empty. Callers then instantiate a new chip directly under the
	/// target side.
	/// </summary>
	private GameObject useObjectInPool(){

		if(poolList.Count>0){
			GameObject goChild  = poolList[0];
			poolList.RemoveAt(0);
			return goChild;
		}
		else{
			return null;
		}
	}

	/// <summary>
	/// A chip returned here goes back to the end of the queue and under goPool at its origin.
	/// </summary>
	private void returnPool(GameObject goChild){
		poolList.Add(goChild);
		moveChild2Parent(goChild,goPool,new Vector3(0,0,0));
	}

	private void addPool(){
		goPool.transform.parent = goPool.transform;
	}
	/// <summary>
	/// Splits a side's chips in proportion to the stakes: the first me*chips/total chips go to this
	/// seat and the rest to other players. Example: own 1000, total 4000 and 12 chips give 3 to
	/// this user and 9 to the others. total must be positive, which the callers check.
	/// </summary>
	private void chiaDeuTien(GameObject goGoGo, long me, long total)
	{
		//chia tien
		if (total > 0) {

			int totalItem = goGoGo.transform.childCount - 3;
			int numberBack = (int)me * totalItem / (int)total;
			int numberEnd = 0;
			foreach (Transform child in goGoGo.transform)
			{
				if (!child.gameObject.name.Equals ("total") && !child.gameObject.name.Equals ("userTotal") && !child.gameObject.name.Equals ("name")) {

					if(numberEnd < numberBack)
					{
						MoveMoney_FromCua (goGoGo, child.gameObject, 1);
					}
					else
					{
						MoveMoney_FromCua (goGoGo, child.gameObject, 2);
					}

					numberEnd++;
				}
			}

		}
	}

	/// <summary>
	/// Runs when the lid tween ends: the lid is hidden and the plate scales up from 0.8 to 1 over 2
	/// seconds.
	/// </summary>
	private void moveFinish()
	{
		Debug.Log ("hoang an");
		goBat.GetComponent<UISprite> ().alpha = 0;

		ZoomInDia();
	}

	private void ZoomInDia(){

		goBatDia.GetComponent<TweenScale>().enabled = true;
		goBatDia.GetComponent<TweenScale> ().from = new Vector3 (0.8f, 0.8f, 1f);
		goBatDia.GetComponent<TweenScale> ().to = new Vector3 (1f, 1f, 1f);
		goBatDia.GetComponent<TweenScale> ().style = UITweener.Style.Once;
		goBatDia.GetComponent<TweenScale> ().duration = 2f;

	}

	/// <summary>
	/// Puts the plate back at the 0.8 shake scale and the lid back at the origin.
	/// </summary>
	void resetBatDia()
	{
		goBatDia.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
		goBat.transform.localPosition = new Vector3 (0f, 0f, 0f);
		goBat.transform.localScale = new Vector3 (1,1,1);
	}

	/// <summary>
	/// Starts a round from scratch: all totals and stakes are zeroed, rebet is blocked until
	/// betting opens, every chip is returned to the pool and the bowl is reset. The auto-quit
	/// request, when enabled, is sent last.
	/// </summary>
	public void ResetGame() {

		even = 0;
		odd = 0;
		threeBlack = 0;
		threeWhite = 0;
		fourBlack = 0;
		fourWhite = 0;
		
		evenMe = 0;
		oddMe = 0;
		threeBlackMe = 0;
		threeWhiteMe = 0;
		fourBlackMe = 0;
		fourWhiteMe = 0;
		// My chips go back to the pool below, so they are no longer mine to fly back.
		listXengMe.Clear ();

		// Zeroing these makes the first bet message of a new round animate every side that has a
		// stake.
		evenOtherOld = 0;
		oddOtherOld = 0;
		threeBlackOtherOld = 0;
		threeWhiteOtherOld = 0;
		fourBlackOtherOld = 0;
		fourWhiteOtherOld = 0;

		isDatLai = true;

		_btnBanCuaChan.SetActive (false);
		_btnBanCuaLe.SetActive (false);

		// GetChild(3) is always the first chip, because each returnPool call moves that chip away
		// from the side.
		while (goChan.transform.childCount > 3) {
			returnPool(goChan.transform.GetChild(3).gameObject);
		}
		
		while (goLe.transform.childCount > 3) {
			returnPool(goLe.transform.GetChild(3).gameObject);
		}
		
		while (goPhu1.transform.childCount > 3) {
			returnPool(goPhu1.transform.GetChild(3).gameObject);
		}
		
		while (goPhu2.transform.childCount > 3) {
			returnPool(goPhu2.transform.GetChild(3).gameObject);
		}
		
		while (goPhu3.transform.childCount > 3) {
			returnPool(goPhu3.transform.GetChild(3).gameObject);
		}
		
		while (goPhu4.transform.childCount > 3) {
			returnPool(goPhu4.transform.GetChild(3).gameObject);
		}

		resetBatDia ();

		goBatDia.GetComponent<TweenScale>().enabled = false;
		goBatDia.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		goBat.transform.localPosition = new Vector3(0,0,0);
		goBat.GetComponent<UISprite> ().alpha = 1;
		goBat.transform.localScale = new Vector3 (1, 1, 1);

        if (isTudongthoat)
        {
            quytGame();
        }
    }

  	/// <summary>
  	/// Starts the shake: a random rotation of 0..359 degrees is added to the current one, and the
  	/// plate pulses between y scales 0.75 and 0.85 every 0.1 s. Update stops it after timeSoc runs
  	/// out.
  	/// </summary>
  	public void SocLo(){

		foreach (Transform child in goBatDia.transform)
		{
			string childName = child.gameObject.name;
			Vector3 pos = child.localPosition;
			Debug.Log(childName+pos.ToString());
		}

		isSoc = true;
		timeSoc = 3f;

		goBatDia.GetComponent<TweenScale>().enabled = true;

		goBatDia.transform.Rotate (new Vector3(0, 0, Random.Range(0,360)));
		goBatDia.GetComponent<TweenScale> ().from = new Vector3 (0.8f, 0.75f, 1f);
		goBatDia.GetComponent<TweenScale> ().to = new Vector3 (0.8f, 0.85f, 1f);
		goBatDia.GetComponent<TweenScale> ().style = UITweener.Style.Loop;
		goBatDia.GetComponent<TweenScale> ().duration = 0.1f;

	}

	/// <summary>
	/// Places four beads on four different spots chosen at random from eight fixed ones; each spot
	/// is removed after it is picked. type picks the sprite mix: 4 all gp_dot_trang, 40 all
	/// gp_dot_do, 13 one gp_dot_do and three gp_dot_trang, 31 the reverse, and any other value two
	/// of each.
	/// </summary>
	private void OrderHat(int numHatWhite, int type){

		List<Vector3> dotXocDia = new List<Vector3>();

		dotXocDia.Add (new Vector3 (-4,9,0));
		dotXocDia.Add (new Vector3 (26,33,0));
		dotXocDia.Add (new Vector3 (-9,40,0));
		dotXocDia.Add (new Vector3 (-35,22,0));
		dotXocDia.Add (new Vector3 (34,7,0));
		dotXocDia.Add (new Vector3 (19,-19,0));
		dotXocDia.Add (new Vector3 (-16,-16,0));
		dotXocDia.Add (new Vector3 (0,-40,0));

		List<Vector3> dotXocDiatemp = dotXocDia;
		if (type == 4) {
			for(int i =0;i<4;i++){
				int temp = Random.Range(0, dotXocDiatemp.Count);

				listHat[i].transform.localPosition = dotXocDiatemp[temp];
				dotXocDiatemp.RemoveAt(temp);
				listHat [i].GetComponent<UISprite> ().spriteName = "gp_dot_trang";
			}
		}else if(type == 40){

			for(int i =0;i<4;i++){
				int temp = Random.Range(0, dotXocDiatemp.Count);
				listHat[i].transform.localPosition = dotXocDiatemp[temp];
				dotXocDiatemp.RemoveAt(temp);
				listHat [i].GetComponent<UISprite> ().spriteName = "gp_dot_do";
			}
		}else if(type == 13){
			for(int i =0;i<4;i++){
				int temp = Random.Range(0, dotXocDiatemp.Count);
				listHat[i].transform.localPosition = dotXocDiatemp[temp];
				dotXocDiatemp.RemoveAt(temp);

				if(i==0)
				{
					listHat [i].GetComponent<UISprite> ().spriteName = "gp_dot_do";
				}else
				{
					listHat [i].GetComponent<UISprite> ().spriteName = "gp_dot_trang";
				}
			}
		}else if(type == 31){
			
			for(int i =0;i<4;i++){
				int temp = Random.Range(0, dotXocDiatemp.Count);
				listHat[i].transform.localPosition = dotXocDiatemp[temp];
				dotXocDiatemp.RemoveAt(temp);
				
				if(i==0)
				{
					listHat [i].GetComponent<UISprite> ().spriteName = "gp_dot_trang";
				}else
				{
					listHat [i].GetComponent<UISprite> ().spriteName = "gp_dot_do";
				}

			}
		}else{
			for(int i =0;i<4;i++){
				int temp = Random.Range(0, dotXocDiatemp.Count);
				listHat[i].transform.localPosition = dotXocDiatemp[temp];
				dotXocDiatemp.RemoveAt(temp);
				
				if(i<2)
				{
				
					listHat [i].GetComponent<UISprite> ().spriteName = "gp_dot_trang";
				}else
				{
					listHat [i].GetComponent<UISprite> ().spriteName = "gp_dot_do";
				}
				
			}
		}
	}

	/// <summary>
	/// Index 5, and any value outside 0..4, resolves to goPhu4.
	/// </summary>
	private GameObject GetTypeCua(int typeCua){
		GameObject goCua;
		if (typeCua == 0) {
			goCua = goChan;
		} else if (typeCua == 1) {
			goCua = goLe;
		} else if (typeCua == 2) {
			goCua = goPhu1;
		} else if (typeCua == 3) {
			goCua = goPhu2;
		} else if (typeCua == 4) {
			goCua = goPhu3;
		} else {
			goCua = goPhu4;
		}
		return goCua;
	}

	/// <summary>
	/// Any value outside 0..2 resolves to goMomey4.
	/// </summary>
	private GameObject GetTypeMoney(int typeMoney){
		GameObject goMoneyFrom;

		if (typeMoney == 0) {
			goMoneyFrom = goMomey1;
		} else if (typeMoney == 1) {
			goMoneyFrom = goMomey2;
		} else if (typeMoney == 2) {
			goMoneyFrom = goMomey3;
		} else{
			goMoneyFrom = goMomey4;
		}
		return goMoneyFrom;
	}

	/// <summary>
	/// 0 and any value outside 1..3 give the first chip sprite.
	/// </summary>
	private string GetNameMoney(int typeMoney){
		string spriteName = "gp_xeng1";

		if (typeMoney == 1) {
			spriteName = "gp_xeng2";
		} else if (typeMoney == 2) {
			spriteName = "gp_xeng3";
		} else if (typeMoney == 3) {
			spriteName = "gp_xeng4";
		}
		return spriteName;
	}

	/// <summary>
	/// The tween target is the destination minus the side's position, which works because the chip
	/// stays a child of the side. The chip goes back to the pool after 2 seconds.
	/// </summary>
	private void MoveMoneyToMain(GameObject goMoneyFrom, GameObject xeng, bool isMe)
	{
		if (isMain) {
			Util.Log("CHUYEN TIEN VE TÔI");
			goTo = goGheMe;
		} else {
			Util.Log("CHUYEN TIEN VE NHA CAI");
			goTo = goNhaCai;
		}

		TweenPosition.Begin (xeng, 0.4f , goTo.transform.localPosition-goMoneyFrom.transform.localPosition);

		TuTimer.instance(xeng).Begin (2f);
		
		xeng.GetComponent<TuTimer> ().onFinish += onFinishMoveMoneyToMainItem;
	}

	/// <summary>
	/// The chip keeps its parent and tweens by the offset to the destination. After 2.5 s it
	/// returns to the pool, so it never stays at the destination.
	/// </summary>
	private void MoveMoney_FromCua(GameObject goMoneyFrom, GameObject xeng, int typeTo)
	{
		if (typeTo == 1) {
			goToDich = goGheMe;
		} else if (typeTo == 2) {
			goToDich = goMomeyOther;
		}else if (typeTo == 3) {
			goToDich = goNhaCai;
		}

		TweenPosition.Begin (xeng, 0.4f, goToDich.transform.localPosition-goMoneyFrom.transform.localPosition);

		TuTimer.instance(xeng).Begin (2.5f);

		xeng.GetComponent<TuTimer> ().onFinish += onFinishMoveXengFromCua;
	}

	/// <summary>
	/// Sends the chip to other players when this user is banker and to this seat otherwise. The
	/// chip is pooled after 2.5 s.
	/// </summary>
	private void MoveMoneyFromCuaToMe(GameObject goMoneyFrom, GameObject xeng, bool isMe)
	{
		if (isMain) {
			goToDich = goMomeyOther;
		} else {
			goToDich = goGheMe;
		}

		TweenPosition.Begin (xeng, 0.4f, goToDich.transform.localPosition-goMoneyFrom.transform.localPosition);

		TuTimer.instance(xeng).Begin (2.5f);

		xeng.GetComponent<TuTimer> ().onFinish += onFinishMoveXengToMe;
	}


	private void onFinishMoveXengFromCua(float time,GameObject goXeng)
	{
		goXeng.GetComponent<TuTimer> ().onFinish -= onFinishMoveXengFromCua;
		returnPool (goXeng);
	}

	private void onFinishMoveXengToMe(float time,GameObject goXeng)
	{
		goXeng.GetComponent<TuTimer> ().onFinish -= onFinishMoveXengToMe;
		returnPool (goXeng);
	}

	private void onFinishMoveMoneyToMainItem(float time, GameObject goXeng){
		goXeng.GetComponent<TuTimer> ().onFinish -= onFinishMoveMoneyToMainItem;
		returnPool (goXeng);
	}

	/// <summary>
	/// Used for other players' bets. Unlike MoveMoney_ToCua it plays no sound, does not record the
	/// chip as this user's, and waits a random 0..3 s before the chip moves, so a batch of chips
	/// arrives spread out.
	/// </summary>
	private void MoveMoney_ToCua_Tuyen(int typeCua, int typeMoney, int typeFrom){
		GameObject goCua = GetTypeCua (typeCua);
		GameObject xeng = useObjectInPool ();
		bool isCreat = false;
		
		if (xeng == null) {
			isCreat = true;
			xeng = (GameObject)Instantiate (Resources.Load ("xeng"));
			xeng.transform.parent = goCua.transform;
		}
		
		xeng.GetComponent<UISprite> ().spriteName = GetNameMoney (typeMoney);
		
		xeng.GetComponent<UIWidget> ().width = 50;
		xeng.GetComponent<UIWidget> ().height = 50;
		
		// Each new chip draws above the ones already on the side because its depth grows with the
		// child count.
		xeng.GetComponent<UISprite> ().depth = goCua.transform.childCount + 10;
		
		GameObject goFrom;
		
		if (typeFrom == 0) {
			goFrom = GetTypeMoney (typeMoney);
		} else if (typeFrom == 1) {
			goFrom = goGheMe;
		} else if (typeFrom == 2) {
			goFrom = goMomeyOther;
		} else {
			goFrom = goNhaCai;
		}
		
		if (isCreat) {
			// The start position is the source's position relative to the side, so the chip
			// appears over the source and then tweens into the side.
			Vector3 their = goCua.transform.localPosition - goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(-their.x, -their.y, 0 );
		} else {
			moveChild2Parent(xeng, goCua, new Vector3(0, 0, 0));
			Vector3 their = goCua.transform.localPosition - goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(-their.x, -their.y, 0 );
		}

		//random vi tri
		Vector3 toPost;
		// The even/odd sides scatter chips over x -100..99 and y -40..39. The four-bead sides use
		// x -50..81 and y -22..21, since Random.Range with ints excludes the upper bound.
		if (typeCua == 0 || typeCua == 1) {
			toPost = new Vector3 (Random.Range (-100, 100), Random.Range (-40, 40), 0);
		}else{
			toPost = new Vector3 (Random.Range(-50, 82), Random.Range(-22, 22), 0);
		}
		
		TweenPosition.Begin (xeng, 0.4f , toPost);
		
		//delay
		
		float delay = Random.Range (0.0f, 3f);
		xeng.GetComponent<TweenPosition> ().delay = delay;
	}

	/// <summary>
	/// Flies one chip of the given value onto a side from a button (typeFrom 0), this seat (1),
	/// other players (2) or the banker (3), and plays the chip sound when sound is on. With
	/// isAddLSME true, the chip is recorded as this user's own.
	/// </summary>
	private void MoveMoney_ToCua(int typeCua, int typeMoney, int typeFrom, bool isAddLSME){

		GameObject goCua = GetTypeCua (typeCua);

		GameObject xeng = useObjectInPool ();
		
		bool isCreat = false;
		
		if (xeng == null) {
			isCreat = true;
			xeng = (GameObject)Instantiate (Resources.Load ("xeng"));
			xeng.transform.parent = goCua.transform;
		}
		if (Save.isSound) {
			goMomey1.GetComponent<AudioSource> ().Play ();
		}

		xeng.GetComponent<UISprite>().spriteName = GetNameMoney (typeMoney);

		xeng.GetComponent<UIWidget>().width = 50;
		xeng.GetComponent<UIWidget>().height = 50;

		xeng.GetComponent<UISprite>().depth = goCua.transform.childCount + 10;
		
		GameObject goFrom;

		if (typeFrom == 0) {
			goFrom = GetTypeMoney (typeMoney);
		} else if (typeFrom == 1) {
			goFrom = goGheMe;
		} else if (typeFrom == 2) {
			goFrom = goMomeyOther;
		} else {
			goFrom = goNhaCai;
		}

        if (isCreat) {
			Vector3 their = goCua.transform.localPosition - goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(-their.x, -their.y, 0 );
		} else {
			// A reused chip is parented to the side now. The (0, -6000, 0) position lands one
			// frame later, after the start position and tween set below.
			moveChild2Parent (xeng, goCua, new Vector3(0, -6000, 0));
			Vector3 their = goCua.transform.localPosition - goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(-their.x, -their.y, 0 );
		}

		if (isAddLSME) {
			listXengMe.Add (xeng);
		}
		//random vi tri
		Vector3 toPost;
		if (typeCua == 0 || typeCua == 1) {
			toPost = new Vector3 (Random.Range (-100, 100), Random.Range (-40, 40), 0);
		}else{
			toPost = new Vector3 (Random.Range(-50, 82), Random.Range(-22, 22), 0);
		}
		
		TweenPosition.Begin (xeng, 0.4f , toPost);
	
	}

	/// <summary>
	/// A variant that shrinks the chip to 0.3 and picks its source from flags: the selected button
	/// for this user, this seat when this user is banker, then the banker's seat, then other
	/// players.
	/// </summary>
	private void MoveMoneyBet(int typeCua, int typeMoney, bool isMe, bool isNhacai)
	{
		GameObject goCua = GetTypeCua (typeCua);

		GameObject xeng = useObjectInPool ();

		bool isCreat = false;

		if (xeng == null) {
			isCreat = true;
			xeng = (GameObject)Instantiate (Resources.Load ("xeng"));
			xeng.transform.parent = goCua.transform;
		}

        xeng.GetComponent<UISprite> ().spriteName = GetNameMoney (typeMoney);
		xeng.transform.parent = goCua.transform;
		xeng.transform.localScale = new Vector3(0.3f,0.3f,1);

		xeng.GetComponent<UIWidget>().width = 50;
		xeng.GetComponent<UIWidget>().height = 50;

		xeng.GetComponent<UISprite>().depth = goCua.transform.childCount + 10;

		GameObject goFrom;

		if (isMe) {
			goFrom = GetTypeMoney (typeMoney);
		} else if (isMain) {
			goFrom = goGheMe;
		}else if(isNhacai){
			Util.Log("CHUYEN TU NHA CAI");
			goFrom = goNhaCai;
		} else {
			goFrom = goMomeyOther;
		}

        if (isCreat) {
			Vector3 their = goCua.transform.localPosition - goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(-their.x, -their.y, 0 );
				} else {
			moveChild2Parent(xeng, goCua, new Vector3(0, 0, 0));
			Vector3 their = goCua.transform.localPosition - goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(-their.x, -their.y, 0 );
				}


		//random vi tri
		Vector3 toPost;
		if (typeCua == 0 || typeCua == 1) {
			toPost = new Vector3 (Random.Range (-100, 100), Random.Range (-40, 40), 0);
				}else{
			toPost = new Vector3 (Random.Range (-50, 82), Random.Range (-22, 22), 0);
				}

		TweenPosition.Begin (xeng, 0.4f , toPost);
			
		}

  	/// <summary>
  	/// Each bet button sends one chip of the selected value. The side codes match the ones
  	/// onDatCuocThanhCong maps back to sides: 1, 2, then 6, 5, 4 and 3 for goPhu1..goPhu4.
  	/// </summary>
  	public void BetChan()
  	{
		betting [0] = 1;
		betting [1] = GameInfo.rangeBetting[typeMoney];
  		goSocket.GetComponent<PelviRexSocket> () .sendEsMess ( PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, betting));
  	}

	public void BetLe()
  	{
  		betting [0] = 2;

		betting [1] = GameInfo.rangeBetting[typeMoney];
  		goSocket.GetComponent<PelviRexSocket> () .sendEsMess ( PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, betting));
  	}

  	public void BetPhu1()
  	{
  		betting [0] = 6;

		betting [1] = GameInfo.rangeBetting[typeMoney];
  		goSocket.GetComponent<PelviRexSocket> () .sendEsMess ( PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, betting));
  	}

  	public void BetPhu2()
  	{
  		betting [0] = 5;

		betting [1] = GameInfo.rangeBetting[typeMoney];
  		goSocket.GetComponent<PelviRexSocket> () .sendEsMess ( PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, betting));
  	}

  	public void BetPhu3()
  	{
  		betting [0] = 4;

		betting [1] = GameInfo.rangeBetting[typeMoney];
  		goSocket.GetComponent<PelviRexSocket> () .sendEsMess ( PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, betting));
  	}

  	public void BetPhu4()
  	{
  		betting [0] = 3;

		betting [1] = GameInfo.rangeBetting[typeMoney];
  		goSocket.GetComponent<PelviRexSocket> () .sendEsMess ( PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, betting));
  	}
  	
  	//------------------ select money
  	public void selectMoney1()
  	{
  		typeMoney = 0;

		goOverPot.transform.localPosition = goMomey1.transform.localPosition;

  		changeImageMoneySelect ();
  	}

  	/// <summary>
  	/// Resets all four chip buttons to the normal sprite, scale 1 and y -300, then enlarges the
  	/// selected one to scale 1.5 at y -280 with its _z sprite. A typeMoney outside 0..3 leaves them
  	/// all normal.
  	/// </summary>
  	private void changeImageMoneySelect(){

  		//change all 2 small size normal
  		goMomey1.GetComponent<UIButton> ().normalSprite = "gp_xeng1";
		goMomey2.GetComponent<UIButton> ().normalSprite = "gp_xeng2";
		goMomey3.GetComponent<UIButton> ().normalSprite = "gp_xeng3";
		goMomey4.GetComponent<UIButton> ().normalSprite = "gp_xeng4";

		goMomey4.transform.localScale = new Vector3 (1,1,1);
		goMomey4.transform.localPosition = new Vector3(goMomey4.transform.localPosition.x, -300 ,1);
		goMomey3.transform.localScale = new Vector3 (1,1,1);
		goMomey3.transform.localPosition = new Vector3(goMomey3.transform.localPosition.x, -300 ,1);
		goMomey2.transform.localScale = new Vector3 (1,1,1);
		goMomey2.transform.localPosition = new Vector3(goMomey2.transform.localPosition.x, -300 ,1);
		goMomey1.transform.localScale = new Vector3 (1,1,1);
		goMomey1.transform.localPosition = new Vector3(goMomey1.transform.localPosition.x, -300 ,1);

  		switch (typeMoney){
  			case 0:
  			goMomey1.GetComponent<UIButton> ().normalSprite = "gp_xeng1_z";
				goMomey1.transform.localScale = new Vector3(1.5f,1.5f,1);
				goMomey1.transform.localPosition = new Vector3(goMomey1.transform.localPosition.x, -280 ,1);
  				break;
  			case 1:
  			goMomey2.GetComponent<UIButton> ().normalSprite = "gp_xeng2_z";
				goMomey2.transform.localScale = new Vector3(1.5f,1.5f,1);
				goMomey2.transform.localPosition = new Vector3(goMomey2.transform.localPosition.x, -280 ,1);
  				break;
  			case 2:
  			goMomey3.GetComponent<UIButton> ().normalSprite = "gp_xeng3_z";
				goMomey3.transform.localScale = new Vector3(1.5f,1.5f,1);
				goMomey3.transform.localPosition = new Vector3(goMomey3.transform.localPosition.x, -280 ,1);
	  			break;
  			case 3:
  			goMomey4.GetComponent<UIButton> ().normalSprite = "gp_xeng4_z";
				goMomey4.transform.localScale = new Vector3(1.5f,1.5f,1);
				goMomey4.transform.localPosition = new Vector3(goMomey4.transform.localPosition.x, -280 ,1);
  				break;
  			default:
  			break;
  		}
  	}

  	public void selectMoney2()
  	{
  		typeMoney = 1;

		goOverPot.transform.localPosition = goMomey2.transform.localPosition;

  		changeImageMoneySelect ();
  	}

  	public void selectMoney3()
  	{
  		typeMoney = 2;

		goOverPot.transform.localPosition = goMomey3.transform.localPosition;

  		changeImageMoneySelect ();
  	}

  	public void selectMoney4()
  	{
  		typeMoney = 3;

		goOverPot.transform.localPosition = goMomey4.transform.localPosition;

  		changeImageMoneySelect ();
  	}



  	/// <summary>
  	/// Fills every side with a fixed 250 and animates it as if other players had bet. Unlike
  	/// onDatCuocByOther there is no 20-chip cap: with rangeBetting[2] at 100, each side gets 2
  	/// chips.
  	/// </summary>
  	private void onDatCuocByOtherMophong(){

  		even = 250;
  		odd = 250;
  		threeBlack = 250;
  		threeWhite = 250;
  		fourBlack = 250;
  		fourWhite = 250;

 		int numberEven = (int)(even - evenMe) / GameInfo.rangeBetting[2];
 		if (numberEven == 0) {
 			numberEven = 1;
 		}
 		for (int i = 0; i < numberEven; i++) {
 			Debug.Log ("dsds");
 			MoveMoney_ToCua_Tuyen (0, i%4, 2);
 		}

  		goChan.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(even+"");

 		int numberOdd = (int)(odd - oddMe) / GameInfo.rangeBetting[2];
 		if (numberOdd == 0) {
 			numberOdd = 1;
 		}
 		for (int i = 0; i < numberOdd; i++) {
 			
 			MoveMoney_ToCua_Tuyen (1, i%4, 2);
 		}

  		goLe.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(odd+"");

 		int numberThreeBlack = (int)(threeBlack - threeBlackMe) / GameInfo.rangeBetting[2];
 		if (numberThreeBlack == 0) {
 			numberThreeBlack = 1;
 		}
 		for (int i = 0; i < numberThreeBlack; i++) {
 			
 			MoveMoney_ToCua_Tuyen (5, i%4, 2);
 		}

  		goPhu4.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(threeBlack+"");

 		int numberThreeWhite = (int)(threeWhite - threeWhiteMe) / GameInfo.rangeBetting[2];
 		if (numberThreeWhite == 0) {
 			numberThreeWhite = 1;
 		}
 		for (int i = 0; i < numberThreeWhite; i++) {
 			
 			MoveMoney_ToCua_Tuyen (4, i%4, 2);
 		}

  		goPhu3.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(threeWhite+"");

 		int numberFourBlack = (int)(fourBlack - fourBlackMe) / GameInfo.rangeBetting[2];
 		if (numberFourBlack == 0) {
 			numberFourBlack = 1;
 		}
 		for (int i = 0; i < numberFourBlack; i++) {
 			
 			MoveMoney_ToCua_Tuyen (3, i%4, 2);
 		}

  		goPhu2.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(fourBlack+"");

 		int numberFourWhite = (int)(fourWhite - fourWhiteMe) / GameInfo.rangeBetting[2];
 		if (numberFourWhite == 0) {
 			numberFourWhite = 1;
 		}
 		for (int i = 0; i < numberFourWhite; i++) {
 			
 			MoveMoney_ToCua_Tuyen (2, i%4, 2);
 		}

  		goPhu1.transform.GetChild (1).GetComponent<UILabel> ().text = Save.convertMoney(fourWhite+"");

  		evenOtherOld = even;
  		oddOtherOld = odd;
  		threeBlackOtherOld = threeBlack;
  		threeWhiteOtherOld = threeWhite;
  		fourBlackOtherOld = fourBlack;
  		fourWhiteOtherOld = fourWhite;
 	}

 	/// <summary>
 	/// With bantien, forms an endless cycle: fill the sides, wait 5 s, reset, wait 1 s, then fill
 	/// again.
 	/// </summary>
 	void thangchoi(){
  Debug.Log ("here");
  		onDatCuocByOtherMophong ();

  		StartCoroutine (bantien());
	}

  	IEnumerator bantien(){
  		yield return new WaitForSeconds(5f);
  		ResetGame ();
  		yield return new WaitForSeconds(1f);
  		thangchoi();
  	}

  	/// <summary>
  	/// Shows the loading view until the quit reply arrives; onQuitGame then loads another scene.
  	/// </summary>
  	public void quytGame(){
        goQuitGame.SetActive (false);
  		PelviRexLoadView.instance.showLoading ();
  		goSocket.GetComponent<PelviRexSocket> () .sendEsMess(PelviRexBussinessMessage.quitGameXocdia(GameInfo.zoneID, GameInfo.roomID));
  	}

  	public void clickHuyCuoc(){
  		//kiểm tra can huy khong da dat hay chua?

  			if(evenMe>0 | oddMe>0 | fourWhiteMe>0 | fourBlackMe>0 | threeWhiteMe>0 | threeBlackMe>0){

	  			PelviRexLoadView.instance.showLoading ();
	  			goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.huyCuocXocDia (GameInfo.zoneID, GameInfo.roomID));
  		}
  		else
  		{
  			PelviRexMess.instance.setText ("Bạn chưa đặt cược.");
  		}
  	}



  	public void clickDatlai(){
		Util.Log ("CLICK DAT LAI");

  		// Repeats last round's stakes only when nothing has been staked this round and no rebet
  		// was made since betting opened. Each side is sent as one request for its whole old
  		// amount, and chips fly right away. Example: an old even stake of 1500 with
  		// rangeBetting[2] 500 flies 3 chips and sends {1, 1500}.
  		if (evenMe == 0 & oddMe == 0 & fourWhiteMe == 0 & fourBlackMe == 0 & threeWhiteMe == 0 & threeBlackMe == 0) {

  			if (!isDatLai) {

  				//can move all xeng
  				if (evenOld > 0) {

  					int numberMoveEvenOld = (int)evenOld / GameInfo.rangeBetting [2];

  					for (int i = 0; i < numberMoveEvenOld; i++) {
  						// The chip sprite is random among the first three values. Chips are not
  						// recorded as this user's here; a bet-success reply adds its own recorded
  						// chip.
  						MoveMoney_ToCua (0, UnityEngine.Random.Range (0, 3), 0, false);
  					}

  					goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, new int[] { 1, (int)evenOld }));
  				}


  				if (oddOld > 0) {

  					int numberMoveEvenOld = (int)oddOld / GameInfo.rangeBetting [2];

  					for (int i = 0; i < numberMoveEvenOld; i++) {
  						MoveMoney_ToCua (1, UnityEngine.Random.Range (0, 3), 0, false);
  					}

  					goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, new int[] { 2, (int)oddOld }));
  				}

  				if (fourWhiteOld > 0) {

  					int numberMoveEvenOld = (int)fourWhiteOld / GameInfo.rangeBetting [2];

  					for (int i = 0; i < numberMoveEvenOld; i++) {
  						MoveMoney_ToCua (2, UnityEngine.Random.Range (0, 3), 0, false);
  					}

  					goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, new int[] { 6, (int)fourWhiteOld }));
  				}

  				if (fourBlackOld > 0) {

  					int numberMoveEvenOld = (int)fourBlackOld / GameInfo.rangeBetting [2];

  					for (int i = 0; i < numberMoveEvenOld; i++) {
  						MoveMoney_ToCua (3, UnityEngine.Random.Range (0, 3), 0, false);
  					}

  					goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, new int[] { 5, (int)fourBlackOld }));
  				}

  				if (threeWhiteOld > 0) {

  					int numberMoveEvenOld = (int)threeWhiteOld / GameInfo.rangeBetting [2];

  					for (int i = 0; i < numberMoveEvenOld; i++) {
  						MoveMoney_ToCua (4, UnityEngine.Random.Range (0, 3), 0, false);
  					}

  					goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, new int[] { 4, (int)threeWhiteOld }));
  				}

  				if (threeBlackOld > 0) {

  					int numberMoveEvenOld = (int)threeBlackOld / GameInfo.rangeBetting [2];

  					for (int i = 0; i < numberMoveEvenOld; i++) {
  						MoveMoney_ToCua (5, UnityEngine.Random.Range (0, 3), 0, false);
  					}

  					goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.datCuocXocDia (GameInfo.zoneID, GameInfo.roomID, new int[] { 3, (int)threeBlackOld }));
  				}

  				isDatLai = true;
  			}

  		} else {
  			
  			PelviRexMess.instance.setText ("Bạn đã đặt cược rồi.");
  		}
  	}

  	public void clickXinCai(){
		Util.Log ("CLICK XIN CAI");

  		PelviRexLoadView.instance.showLoading ();
  		// Shows the loading view; the banker-success message or an error hides it.
  		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.xinCaiXocDia (GameInfo.zoneID, GameInfo.roomID));

  	}

  	public void clickHuyCai(){
		Util.Log ("CLICK HUY CAI");

  		PelviRexLoadView.instance.showLoading ();
  		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.huyCaiXocDia (GameInfo.zoneID, GameInfo.roomID));
  	}

  	//----------------- ban cua bat dia

  	public void clickBanCuaChan(){
		Util.Log ("CLICK BAN CUA");


		// The slider's maximum is the whole current total of the side, and the slider is reset
		// before the dialog opens.
		maxMoneyBet = even;
		resetSlider ();
        transfer[0] = 1;
		ten_Cua = "Bán cửa chẵn";
		goBanCua.SetActive (true);


  	}
  	public void clickBanCuaLe(){
		Util.Log ("CLICK BAN CUA");


        transfer[0] = 2;
		maxMoneyBet = odd;
		resetSlider ();

		ten_Cua = "Bán cửa lẻ";
		goBanCua.SetActive (true);

  	}
	public void sendBanCua()
    {
        // Sends the rounded amount last formatted by convertMoney, truncated to int, then closes
        // the dialog without waiting for the reply.
        transfer[1] = (int)moneyBetGame;
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.banCuaXocDia(GameInfo.zoneID, GameInfo.roomID, transfer));
        goBanCua.SetActive(false);
    }

  	/// <summary>
  	/// While shaking, the device vibrates every frame when vibration is on. After 3 s the plate
  	/// returns to its rest scale and the pulse stops.
  	/// </summary>
  	void Update(){
  		if (isSoc) {
			if(Save.isVibrate){
				Handheld.Vibrate();
			}

  			timeSoc -= Time.deltaTime;

  			if (timeSoc <= 0) {
  				isSoc = false;

  				resetBatDia ();
				goBatDia.GetComponent<TweenScale>().enabled = false;

  			}
  		}
  	}

  	/// <summary>
  	/// The banker gets only the cancel-banker button; a player gets rebet and cancel-bet. Both
  	/// cases hide the sell buttons, which only the result-wait state shows.
  	/// </summary>
  	private void setVisibleButton(bool isCai){
  		if (isCai) {
  			
  			_btnHuyCai.SetActive (true);
  			_btnBanCuaChan.SetActive (false);
  			_btnBanCuaLe.SetActive (false);
  			_btnDatLai.SetActive (false);
  			_btnHuyCuoc.SetActive (false);

  		} else {
  			_btnHuyCai.SetActive (false);
  			_btnBanCuaChan.SetActive (false);
  			_btnBanCuaLe.SetActive (false);
  			_btnDatLai.SetActive (true);
  			_btnHuyCuoc.SetActive (true);
  		}
  	}

    public void showHuongdan(GameObject go)
    {
        go.SetActive(true);

    }
    public void SendUserInfo() {
		Util.Log ("CLICK SendUserInfo ");
          UserInfoVC.instance.setShow(this.gameObject);
    }
    public void Close(GameObject go)
    {
        go.SetActive(false);
    }
    public void clickQuitGame()
    {
		Util.Log ("click Quit Game ");
        goQuitGame.SetActive(true);
    }

    public void autoOut()
    {
        // Each click flips auto-quit and swaps the button sprite to match.
        isTudongthoat = !isTudongthoat;
        btnAuto.GetComponent<UIButton>().normalSprite = !isTudongthoat ? "pp_thoat_auto_off" : "pp_thoat_auto_on";
    }

  	public void clickUserOther(){
		Util.Log ("clickUserOther");
  		PelviRexLoadView.instance.showLoading ();
  		// Shows the loading view until the user-list message arrives and rebuilds the grid.
  		goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.getUserXocDia (GameInfo.zoneID, GameInfo.roomID));
  	}

  	public void showBuyGold(){
        PelviRexNapThe.instance.setShow();
  	}
  	public void clickThoatHayKo(){
		Util.Log ("clickThoatHayKo ");
  		goQuitGame.SetActive (false);
  		goThoatHayKo.SetActive (true);
  	}
  	public void clickChat(){
		Util.Log ("clickChat");

  		goChat.SetActive (true);
  	}
  	/// <summary>
  	/// Removes the two handlers added in inItUI so that socket events no longer reach this
  	/// destroyed component.
  	/// </summary>
  	void OnDestroy () {
  		if(goSocket != null){
  			goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= onPluginMessageEvent;
			goSocket.GetComponent<PelviRexSocket> ().MyPrivateMessageEvent -= onPrivateMessageEvent;
  		}
    }
}
