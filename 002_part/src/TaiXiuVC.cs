/*
 * Runs one table view of a dice betting game. It formats money, flies chip sprites between seats,
 * bet slots and a pool, and reacts to server messages. Start calls inItUI, which sizes the
 * per-slot arrays to 32, subscribes onPluginMessageEvent and onPrivateMessageEvent on the
 * PelviRexSocket object, and builds the table either from reconnect data or after a one-frame
 * delay. Server commands reach handleXocDia, which updates shared state such as betMe, betAll,
 * betOld, isCua, isMain and isDatCuoc, while button handlers send requests through the same
 * socket. A result starts a timed chain: onResult, then DevicePotToMain,
 * onFinishMoveXengFromMainToCua and onFinishMoveXengFromCuaToOther, each run by a TuTimer on this
 * object finishing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Electrotank.Electroserver5.Api;
using UnityEngine;

/// <summary>
/// Scene-level view whose public references come from the inspector. listCua and listCuaOver need
/// at least 32 entries, because the loops index them up to 31. In each listCua entry the first
/// three children are labels and any chips come after them, so the chip count is childCount - 3.
/// </summary>
public class TaiXiuVC : MonoBehaviour
{
	private int moneyBet = 2;

	/// <summary>
	/// Upper end of the sell slider. clickBanCuaChan and clickBanCuaLe overwrite it with even or
	/// odd before they call resetSlider.
	/// </summary>
	private long maxMoneyBet = 10000L;

	/// <summary>
	/// Idle chip objects kept for reuse. useObjectInPool takes from the front and returnPool
	/// appends at the end, so chips are reused first-in, first-out.
	/// </summary>
	private List<GameObject> poolList = new List<GameObject>();

	public GameObject goNotify;

	public UILabel lbNotify;

	public UILabel lbUserOnline;

	public Transform go_Deal;

	public GameObject goTalkAlert;

	public GameObject btnAuto;

	/// <summary>
	/// Toggled by autoOut. ResetGame checks it at each new round and sends the quit request when it
	/// is set.
	/// </summary>
	private bool isTudongthoat;

	private Vector3 dichuyen = new Vector3(0f, 40f, 0f);

	private GameObject goSocket;

	public GameObject popupQuyt;

	public GameObject goChatText;

	public GameObject goUserInfor;

	public GameObject goBanCua;

	public GameObject goQuitGame;

	public GameObject goBatDia;

	public List<GameObject> listHat;

	public List<GameObject> listCua;

	public List<GameObject> listCuaOver;

	public GameObject title;

	public GameObject goBat;

	public GameObject goChan;

	public GameObject goLe;

	public GameObject goPhu1;

	public GameObject goPhu2;

	public GameObject goPhu3;

	public GameObject goPhu4;

	public GameObject goGheMe;

	public GameObject goMomey1;

	public GameObject goMomey2;

	public GameObject goMomey3;

	public GameObject goMomey4;

	public GameObject goOverPot;

	public GameObject goOverFloorBig;

	public GameObject goOverFloorSmall;

	public GameObject goMomeyOther;

	public GameObject goNhaCai;

	public GameObject goNhaCai1;

	public GameObject goTimer;

	public GameObject _btnXinCai;

	public GameObject _btnHuyCai;

	public GameObject _btnBanCuaChan;

	public GameObject _btnBanCuaLe;

	public GameObject _btnDatLai;

	public GameObject _btnHuyCuoc;

	/// <summary>
	/// Index of the chosen chip: 0 to 3 from selectMoney1 to selectMoney4, or 4 from selectMoney5.
	/// OnClickCua reads GameInfo.rangeBetting at this index, so the array must be at least that
	/// long.
	/// </summary>
	private int typeMoney;

	/// <summary>
	/// True while the local user is banker. It is set by the banker-success message that carries
	/// the user's uuid and cleared by the matching banker-out message. It decides where chips fly
	/// and which buttons show.
	/// </summary>
	private bool isMain;

	public GameObject _goSliderBet;

	public GameObject _lbAllIn;

	/// <summary>
	/// Lower end of the sell slider range, used by resetSlider and sliderChange.
	/// </summary>
	private long minMoneyBet;

	public GameObject goMuc1;

	public GameObject goMuc2;

	public GameObject go_btnBuyGold;

	public GameObject goPool;

	public GameObject[] arrPlayerView;

	/// <summary>
	/// Seated players, taken from GameInfo.arrPlayer and changed in place by join and leave
	/// messages. fillPosition maps each player to arrPlayerView by its position.
	/// </summary>
	private List<Player> _arrPlayers;

	private string nameDonvi = " V";

	private GameObject go_SoundManager;

	public GameObject go_double2;

	/// <summary>
	/// Holds the last amount formatted by either float-taking converter, in base units. sendBanCua
	/// sends it as the sell amount.
	/// </summary>
	private float moneyBetGame;

	public GameObject _btnSound;

	public GameObject _btnVibler;

	public GameObject btVqgd;

	/// <summary>
	/// Unit divisor chosen by the last converter call: 1, 1000, 1000000 or 1000000000. It is paired
	/// with the suffix stored in nameDonvi.
	/// </summary>
	private int donvi;

	public GameObject hotline;

	/// <summary>
	/// Seat index of the last sit-down request.
	/// </summary>
	private int indexWhenBuy;

	public GameObject go_standup;

	public GameObject pf_VongQuayGiaiDen;

	private bool isSitDown;

	/// <summary>
	/// Raw user list from the user-list message, kept apart from _arrPlayers. reloadGird builds one
	/// row per entry.
	/// </summary>
	private EsObject[] arrPlayer;

	public GameObject gridUser;

	public GameObject gridChat;

	public GameObject panelHistory;

	public GameObject gridChanLe;

	private int typeHat = 1;

	/// <summary>
	/// Per-slot amounts, indexed 1 to 31 in most loops. betMe is the local user's stake, betAll the
	/// slot total and betOld the previous snapshot. onDatCuocByOther compares betAll with betOld so
	/// chips fly only when a total grows, and onResult copies betMe into betOld for clickDatlai.
	/// </summary>
	private List<long> betMe = new List<long>();

	private List<long> betAll = new List<long>();

	private List<long> betOld = new List<long>();

	/// <summary>
	/// Per-slot winning flags, filled by onResult from keys "1" to "31". The payout chain moves
	/// chips away from slots where the flag is false and into slots where it is true.
	/// </summary>
	private List<bool> isCua = new List<bool>();

	private bool isEven;

	private bool isOdd;

	private bool isThreeBlack;

	private bool isThreeWhite;

	private bool isFourBlack;

	private bool isFourWhite;

	/// <summary>
	/// Caps for the sell slider, read by clickBanCuaChan and clickBanCuaLe.
	/// </summary>
	private long even;

	private long odd;

	private long threeBlack;

	private long threeWhite;

	private long fourBlack;

	private long fourWhite;

	private long evenOtherOld;

	private long oddOtherOld;

	private long threeBlackOtherOld;

	private long threeWhiteOtherOld;

	private long fourBlackOtherOld;

	private long fourWhiteOtherOld;

	/// <summary>
	/// Seat anchor of the last other player who bet. onDatCuocThanhCong sets it just before
	/// MoveMoney_ToCua uses it as the source for typeFrom 11.
	/// </summary>
	private GameObject goPositionGheCuoc;

	private GameObject gheNgoiCuoc;

	/// <summary>
	/// Becomes true 3 s after the server confirms one of the user's own bets, and false on cancel
	/// or match end. It gates clickHuyCuoc and clickDatlai.
	/// </summary>
	private bool isDatCuoc;

	private int typeBanCua = 1;

	private long moneyBanCua;

	public GameObject goMuaChan;

	public GameObject goMuaLe;

	/// <summary>
	/// Last three dice values. onResult replaces them and falls back to 1, 1, 1.
	/// </summary>
	private int[] xiNgau = new int[3]
	{
		1,
		1,
		1
	};

	private int sumResultEven;

	private int sumResultOdd;

	/// <summary>
	/// Net change from the dealer end-of-match message. It is shown after the payout animation.
	/// </summary>
	private int subMoney;

	private bool isCaiRoiCho;

	/// <summary>
	/// Reused request buffer for OnClickCua: the slot index, then the chip amount.
	/// </summary>
	private int[] betting = new int[2]
	{
		1,
		10
	};

	private string ten_Cua = "Bán cửa chẵn";

	/// <summary>
	/// Reused sell request buffer: the side (1 or 2, set by the two sell buttons), then the amount
	/// taken from moneyBetGame.
	/// </summary>
	private int[] transfer = new int[2]
	{
		1,
		50
	};

	/// <summary>
	/// Shake flag and remaining seconds. SocLo sets the time to 3 s and Update counts it down by
	/// Time.deltaTime.
	/// </summary>
	private bool isSoc;

	private float timeSoc;

	/// <summary>
	/// Scratch destination fields for chip moves. MoveMoney_FromCua leaves goToDich unchanged when
	/// typeTo is anything other than 1, 2 or 3.
	/// </summary>
	private GameObject goTo;

	private GameObject goToDich;

	/// <summary>
	/// Blocks clickDatlai while true. ResetGame sets it at round start, the open-betting state
	/// clears it, and a replay sets it again, so only one replay runs per betting window.
	/// </summary>
	private bool isDatLai;

	public UILabel lbTongcuoc;

	public GameObject tfContentChat;

	public GameObject gO_Help;

	/// <summary>
	/// The start-up of the view: it records the balance and room flags, then leaves all remaining
	/// setup to inItUI.
	/// </summary>
	private void Start()
	{
		Util.Log("START TAI XIU");
		go_btnBuyGold.SetActive(Save.m_isHiddenBuyGold);
		// long.Parse throws when User.money is not a whole number, so the balance must arrive as
		// digits before this view starts.
		Save.moneyBeforeInGame = long.Parse(User.money);
		Save.isInRoom = true;
		go_SoundManager = GameObject.Find("SoundManager");
		inItUI();
	}

	public void onClickQuitGame()
	{
		goQuitGame.SetActive(false);
		popupQuyt.SetActive(true);
	}

	/// <summary>
	/// Waits one frame, then fills poolList with 200 chip instances under goPool, so later moves
	/// can reuse them instead of instantiating new ones.
	/// </summary>
	private IEnumerator ceateXengReady()
	{
		yield return null;
		int j = 0;
		while (j < 200)
		{
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("xeng"));
			go.transform.parent = goPool.transform;
			poolList.Add(go);
			j++;
		}
	}

	public void onClickSettings()
	{
		PelviRexSetting.instance.setShow(base.gameObject);
	}

	/// <summary>
	/// The collider stays off until a lucky-cycle reply carries packs. onPluginMessageEvent turns
	/// it back on only then, so the button cannot be clicked again while the request is open.
	/// </summary>
	public void clickVQGD()
	{
		btVqgd.GetComponent<BoxCollider>().enabled = false;
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getItemLuckyCycle());
	}

	/// <summary>
	/// Clears the slider and its label, then labels the two marks at 30% and 60% of the range. With
	/// min 0 and max 10000 they read "3 K" and "6 K".
	/// </summary>
	private void resetSlider()
	{
		_lbAllIn.GetComponent<UILabel>().gradientTop = Color.white;
		_lbAllIn.GetComponent<UILabel>().text = "0 V";
		_goSliderBet.GetComponent<UISlider>().value = 0f;
		// scor3 is computed here, but no label receives it.
		float scor1 = 0.3f * (maxMoneyBet - minMoneyBet) + minMoneyBet;
		float scor2 = 0.6f * (maxMoneyBet - minMoneyBet) + minMoneyBet;
		float scor3 = 0.8f * (maxMoneyBet - minMoneyBet) + minMoneyBet;
		goMuc1.transform.GetChild(0).GetComponent<UILabel>().text = convertMoney(scor1);
		goMuc2.transform.GetChild(0).GetComponent<UILabel>().text = convertMoney(scor2);
		// Set after the marks, because convertMoney stores every amount it formats.
		moneyBetGame = minMoneyBet;
	}

	/// <summary>
	/// Steps the slider down by 0.1 and clamps it to 0, so 0.05 becomes 0 rather than a negative
	/// value.
	/// </summary>
	public void selectSub()
	{
		_goSliderBet.GetComponent<UISlider>().value = ((_goSliderBet.GetComponent<UISlider>().value - 0.1f <= 0f) ? 0f : (_goSliderBet.GetComponent<UISlider>().value - 0.1f));
	}

	/// <summary>
	/// Steps the slider up by 0.1 and clamps it to 1, so 0.95 becomes 1.
	/// </summary>
	public void selectAdd()
	{
		_goSliderBet.GetComponent<UISlider>().value = ((_goSliderBet.GetComponent<UISlider>().value + 0.1f >= 1f) ? 1f : (_goSliderBet.GetComponent<UISlider>().value + 0.1f));
	}

	public void selectall()
	{
		_goSliderBet.GetComponent<UISlider>().value = 1f;
	}

	/// <summary>
	/// Maps the slider value linearly onto min..max. With min 0, max 10000 and value 0.35 the
	/// amount is 3500, which convertMoney shows as "4 K" because 3.5 rounds to the even 4. Nothing
	/// happens when the range is empty or inverted.
	/// </summary>
	public void sliderChange()
	{
		float value = _goSliderBet.GetComponent<UISlider>().value;
		if (maxMoneyBet > minMoneyBet)
		{
			float moneyRegister = value * (maxMoneyBet - minMoneyBet) + minMoneyBet;
			// convertMoney also sets moneyBetGame to the rounded slider amount, and sendBanCua
			// reads that field.
			_lbAllIn.GetComponent<UILabel>().text = convertMoney(moneyRegister);
			Util.Log("moneyRate " + moneyRegister);
			Util.Log("_lbAllIn  " + convertMoney(moneyRegister));
		}
	}

	/// <summary>
	/// Chooses a unit by size and rounds to whole units using Math.Round's default
	/// round-half-to-even rule. As side effects it writes donvi, nameDonvi and moneyBetGame. For
	/// example, 345 gives "300", 2345 gives "2 K", 2500 gives "2 K" and 1500000 gives "2 M".
	/// </summary>
	private string convertMoney(float moneyRate)
	{
		string strMoney = string.Empty;
		float money = 0f;
		// Below 1000 the value is rounded at its leading digit: 47 becomes 50 and 7.4 becomes 7.
		// Negative values fall to the last branch and are rounded to whole units.
		if (moneyRate < 1000f)
		{
			donvi = 1;
			nameDonvi = string.Empty;
			if (moneyRate >= 100f)
			{
				money = (float)Math.Round(moneyRate / 100f, 0) * 100f;
			}
			else if (moneyRate >= 10f)
			{
				money = (float)Math.Round(moneyRate / 10f, 0) * 10f;
			}
			else
			{
				money = (float)Math.Round(moneyRate, 0);
			}
		}
		else if (moneyRate >= 1000f && moneyRate < 1000000f)
		{
			donvi = 1000;
			nameDonvi = " K";
			money = (float)Math.Round(moneyRate / 1000f, 0);
		}
		else if (moneyRate >= 1000000f && moneyRate < 1E+09f)
		{
			donvi = 1000000;
			nameDonvi = " M";
			money = (float)Math.Round(moneyRate / 1000000f, 0);
		}
		else if (moneyRate >= 1E+09f)
		{
			donvi = 1000000000;
			nameDonvi = " B";
			money = (float)Math.Round(moneyRate / 1E+09f, 0);
		}
		// Stores the rounded amount in base units, so "2 K" stores 2000, not the original input.
		moneyBetGame = money * donvi;
		strMoney = money + nameDonvi;
		Util.Log("ket qua " + money * donvi);
		Util.Log("ket qua strMoney " + strMoney);
		return strMoney;
	}

	/// <summary>
	/// Chooses units the same way as convertMoney but does not round, so 2345 shows as 2.345
	/// followed by " K". It also overwrites donvi, nameDonvi and moneyBetGame.
	/// </summary>
	private string convertMoney1(float moneyRate)
	{
		string strMoney = string.Empty;
		float money = 0f;
		if (moneyRate < 1000f)
		{
			donvi = 1;
			nameDonvi = string.Empty;
			if (moneyRate >= 100f)
			{
				money = moneyRate / 100f * 100f;
			}
			else if (moneyRate >= 10f)
			{
				money = moneyRate / 10f * 10f;
			}
			else
			{
				money = moneyRate;
			}
		}
		else if (moneyRate >= 1000f && moneyRate < 1000000f)
		{
			donvi = 1000;
			nameDonvi = " K";
			money = moneyRate / 1000f;
		}
		else if (moneyRate >= 1000000f && moneyRate < 1E+09f)
		{
			donvi = 1000000;
			nameDonvi = " M";
			money = moneyRate / 1000000f;
		}
		else if (moneyRate >= 1E+09f)
		{
			donvi = 1000000000;
			nameDonvi = " B";
			money = moneyRate / 1E+09f;
		}
		moneyBetGame = money * donvi;
		strMoney = money + nameDonvi;
		Util.Log("ket qua1 " + money * donvi);
		Util.Log("ket qua strMoney1 " + strMoney);
		return strMoney;
	}

	/// <summary>
	/// Sets up the view in a fixed order. First come the 32-entry arrays, because resetAllFloor and
	/// later handlers index them. Then the overlays are reparented to this object and hidden, and
	/// the socket events are subscribed. Next either reconnect data or a one-frame-delayed load
	/// fills the table. Last, the stored game state and the chip highlight are applied.
	/// </summary>
	public void inItUI()
	{
		Util.Log("INT INT NHÉ ");
		// Index 0 exists but most loops start at 1; 32 entries allow indexes up to 31.
		for (int i = 0; i < 32; i++)
		{
			betMe.Add(0L);
			betAll.Add(0L);
			betOld.Add(0L);
			isCua.Add(false);
		}
		isMain = false;
		_btnXinCai.SetActive(false);
		setVisibleButton(false);
		PelviRexMess.instance.addTo(base.gameObject);
		PelviRexLoadView.instance.addTo(base.gameObject);
		PelviRexNapThe.instance.addTo(base.gameObject);
		goQuitGame.SetActive(false);
		goUserInfor.transform.parent = base.gameObject.transform;
		goUserInfor.transform.localPosition = new Vector3(0f, 0f, 0f);
		goUserInfor.SetActive(false);
		goBanCua.transform.parent = base.gameObject.transform;
		goBanCua.transform.localPosition = new Vector3(0f, 0f, 0f);
		goBanCua.SetActive(false);
		gO_Help.SetActive(false);
		_btnDatLai.SetActive(false);
		_btnHuyCuoc.SetActive(false);
		goSocket = GameObject.Find("PelviRexSocket");
		// OnDestroy removes these subscriptions, so the socket object stops calling into this view
		// once it is destroyed.
		goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
		goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += onPrivateMessageEvent;
		goGheMe.GetComponent<playView>().username.text = User.userName;
		// User.money is a string, so this call uses the string overload: "1234567" becomes
		// "1,234,567 V".
		goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
		goOverPot.transform.localPosition = goMomey1.transform.localPosition;
		// Once the array is non-empty it needs at least four entries, because indexes 0 to 3 are
		// read. These int arguments use the float overload, so 1000 shows as "1 K", and
		// moneyBetGame ends up holding the fourth chip value.
		if (GameInfo.rangeBetting != null && GameInfo.rangeBetting.Length > 0)
		{
			moneyBet = GameInfo.rangeBetting[0];
			goMomey1.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty + convertMoney(GameInfo.rangeBetting[0]);
			goMomey2.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty + convertMoney(GameInfo.rangeBetting[1]);
			goMomey3.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty + convertMoney(GameInfo.rangeBetting[2]);
			goMomey4.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty + convertMoney(GameInfo.rangeBetting[3]);
		}
		resetAllFloor();
		// On reconnect the player list and slot buttons are set up at once. The stored reconnect
		// event is replayed and then cleared, so it runs only once.
		if (User.isReconnect)
		{
			_arrPlayers = GameInfo.arrPlayer;
			setUpEventClickButton();
			if (GameInfo.evReconnect != null)
			{
				handelePluginReconnect(GameInfo.evReconnect);
			}
			GameInfo.evReconnect = null;
		}
		else
		{
			StartCoroutine(loadElementDelay());
		}
		// A charing value of "-1" hides the first child of the quit popup.
		if (User.charing.Equals("-1"))
		{
			goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
		}
		if (!GameInfo.nameNhaCai.Equals(string.Empty))
		{
			go_Deal.GetChild(0).GetComponent<UILabel>().text = "Nhà cái: " + GameInfo.nameNhaCai;
		}
		// Applies the last known numeric state through onGameStateInt, whose S_BET timer is 5 s
		// where onGameState uses 3 s.
		onGameStateInt(GameInfo.stateGameINT);
		changeImageMoneySelect();
	}

	/// <summary>
	/// Clears every seat view, then fills one seat per player at arrPlayerView[player.position], so
	/// each position must be a valid index. A null list leaves every seat empty.
	/// </summary>
	private void fillPosition()
	{
		foreach (GameObject ghe in arrPlayerView)
		{
			ghe.GetComponent<playView>().player = null;
			ghe.GetComponent<playView>().bg_ghe.SetActive(false);
		}
		if (_arrPlayers == null)
		{
			return;
		}
		for (int j = 0; j < _arrPlayers.Count; j++)
		{
			Player player = _arrPlayers[j];
			GameObject ghe = arrPlayerView[player.position];
			ghe.GetComponent<playView>().player = player;
			ghe.GetComponent<playView>().bg_ghe.SetActive(true);
		}
	}

	public void onClickSound()
	{
		PelviRexSetting.instance.setShow(base.gameObject);
	}

	/// <summary>
	/// Stores the seat index and sends the sit request. The seat is only filled when the server
	/// broadcasts command 98, which onPlayerJoinRoom handles.
	/// </summary>
	public void clickSitDown(int index)
	{
		indexWhenBuy = index;
		go_standup.transform.GetChild(0).GetComponent<UISprite>().spriteName = "pp_dunglen_off";
		go_standup.GetComponent<UIButton>().normalSprite = "pp_dunglen_off";
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.ngoiXuongXocDia(GameInfo.zoneID, GameInfo.roomID, indexWhenBuy));
	}

	/// <summary>
	/// Sends the stand request. The seat clears when command 99 arrives in onPlayerLeaveRoom.
	/// </summary>
	public void clickStandUp()
	{
		go_standup.transform.GetChild(0).GetComponent<UISprite>().spriteName = "pp_dunglen_off";
		go_standup.GetComponent<UIButton>().normalSprite = "pp_dunglen_off";
		goQuitGame.SetActive(false);
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.dungLenXocDia(GameInfo.zoneID, GameInfo.roomID));
	}

	/// <summary>
	/// Runs one frame after inItUI. The title uses the string overload, so a minbet of 1000 reads
	/// "1,000 V". Both waiting-state texts are replaced by one fixed prompt, and any other
	/// non-empty state is shown as sent.
	/// </summary>
	private IEnumerator loadElementDelay()
	{
		yield return null;
		panelHistory.SetActive(false);
		setUpEventClickButton();
		title.transform.GetChild(0).GetComponent<UILabel>().text = "MỨC CƯỢC : " + convertMoney(string.Empty + GameInfo.minbet);
		lbUserOnline.text = GameInfo.userOnline + "/30";
		PelviRexLoadView.instance.hiddenLoading();
		goChatText.transform.parent = base.gameObject.transform;
		goChatText.transform.localPosition = new Vector3(0f, 0f, 0f);
		goChatText.transform.localScale = new Vector3(1f, 1f, 1f);
		goChatText.SetActive(false);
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
		_arrPlayers = GameInfo.arrPlayer;
		fillPosition();
	}

	public void clickNapthe()
	{
		PelviRexNapThe.instance.setShow();
	}

	/// <summary>
	/// Key "58" set to true shows the local user as banker in the label only; isMain is not changed
	/// here. The chip labels use the string overload, so 1000 reads "1,000 V" here but "1 K" after
	/// inItUI. The state comes from key "16", with -1 when the key is missing.
	/// </summary>
	private void handelePluginReconnect(PluginMessageEvent ev)
	{
		Util.Log("RECONNECT ON GAME");
		if (ev.Parameters.getBoolean("58", false))
		{
			go_Deal.GetChild(0).GetComponent<UILabel>().text = "Nhà cái: " + User.userName;
		}
		// Overwrites GameInfo.rangeBetting. A reply without key "88" therefore sets it to null and
		// leaves the chip labels as they were.
		GameInfo.rangeBetting = ev.Parameters.getIntegerArray("88", null);
		if (GameInfo.rangeBetting != null)
		{
			moneyBet = GameInfo.rangeBetting[0];
			goMomey1.transform.GetChild(0).GetComponent<UILabel>().text = convertMoney(string.Concat(GameInfo.rangeBetting[0], string.Empty));
			goMomey2.transform.GetChild(0).GetComponent<UILabel>().text = convertMoney(string.Concat(GameInfo.rangeBetting[1], string.Empty));
			goMomey3.transform.GetChild(0).GetComponent<UILabel>().text = convertMoney(string.Concat(GameInfo.rangeBetting[2], string.Empty));
			goMomey4.transform.GetChild(0).GetComponent<UILabel>().text = convertMoney(string.Concat(GameInfo.rangeBetting[3], string.Empty));
		}
		onGameStateInt(ev.Parameters.getInteger("16", -1));
	}

	/// <summary>
	/// Applies a numeric round state to the buttons, the status text and the countdown; onGameState
	/// does the same for live messages with small differences. S_START clears the table through
	/// resetAllFloor and then ResetGame, which also carries out any pending auto-quit.
	/// </summary>
	private void onGameStateInt(int state)
	{
		switch (state)
		{
		case (int)ServerResoucesConfig.state.S_BET_CAN_CONTINUE:
			_btnXinCai.SetActive(false);
			_btnHuyCai.SetActive(false);
			goTalkAlert.GetComponent<TapTalk>().setText("Đặt cược đi anh ơi!");
			isDatLai = false;
			// Starts a 30 s betting countdown. Only non-bankers get the replay and cancel buttons.
			goTimer.GetComponent<TimerProgress>().setTimer(30);
			if (!isMain)
			{
				_btnDatLai.SetActive(true);
				_btnHuyCuoc.SetActive(true);
			}
			break;
		case (int)ServerResoucesConfig.state.S_END:
			goTalkAlert.GetComponent<TapTalk>().setText("Tính tiền");
			break;
		case (int)ServerResoucesConfig.state.S_BET:
			_btnXinCai.SetActive(false);
			goTalkAlert.GetComponent<TapTalk>().setText("Nhà cái xóc đĩa.");
			goTimer.GetComponent<TimerProgress>().setTimer(5);
			SocLo();
			break;
		case (int)ServerResoucesConfig.state.S_START:
			_btnDatLai.SetActive(false);
			_btnHuyCuoc.SetActive(false);
			isCaiRoiCho = false;
			goTalkAlert.GetComponent<TapTalk>().setText("Chuẩn bị ván mới.");
			if (isMain)
			{
				_btnHuyCai.SetActive(true);
			}
			resetAllFloor();
			ResetGame();
			break;
		case (int)ServerResoucesConfig.state.S_WAIT_RESULT:
			goTalkAlert.GetComponent<TapTalk>().setText("Thời gian cái thừa thiếu ...");
			_btnDatLai.SetActive(false);
			_btnHuyCuoc.SetActive(false);
			goTimer.GetComponent<TimerProgress>().setTimer(10);
			if (isMain)
			{
				_btnBanCuaChan.SetActive(true);
				_btnBanCuaLe.SetActive(true);
			}
			break;
		// State 11 only shows the settling text with a 10 s timer.
		case 11:
			goTalkAlert.GetComponent<TapTalk>().setText("Tính tiền");
			goTimer.GetComponent<TimerProgress>().setTimer(10);
			break;
		}
	}

	/// <summary>
	/// Messages of six characters or fewer, and messages starting with "invite", are ignored. Every
	/// other message scrolls across the notice bar.
	/// </summary>
	private void onPrivateMessageEvent(PrivateMessageEvent ev)
	{
		Util.Log("sTai xiu " + ev.Message);
		if (ev.Message.Length > 6 && !ev.Message.Substring(0, 6).Equals("invite"))
		{
			goNotify.SetActive(true);
			lbNotify.text = ev.Message;
			// The scroll starts half the label width plus 500 off centre on each side, and its
			// duration grows with the distance. A 400-wide label gives width 700 and a 14 s tween.
			// The notice itself is hidden after 10 s by onFinishNotify.
			float width = lbNotify.GetComponent<UILabel>().width / 2 + 500;
			lbNotify.GetComponent<TweenPosition>().from = new Vector3(width, 0f, 0f);
			lbNotify.GetComponent<TweenPosition>().to = new Vector3(0f - width, 0f, 0f);
			lbNotify.GetComponent<TweenPosition>().duration = 10f * width / 500f;
			StartCoroutine(onFinishNotify());
		}
	}

	/// <summary>
	/// Hides the bar 10 s after a scroll starts. Each message starts its own timer, so with several
	/// messages in a row the earliest timer hides the bar.
	/// </summary>
	private IEnumerator onFinishNotify()
	{
		yield return new WaitForSeconds(10f);
		goNotify.SetActive(false);
	}

	/// <summary>
	/// Clears the local chat bubble and, for slots 1 to 31, hides the win highlight and empties
	/// both amount labels. Chips stay in place for ResetGame to collect.
	/// </summary>
	public void resetAllFloor()
	{
		goGheMe.GetComponent<playView>().textChat.GetComponent<UILabel>().text = string.Empty;
		for (int i = 1; i < 32; i++)
		{
			listCuaOver[i].SetActive(false);
			listCua[i].transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
			listCua[i].transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
		}
	}

	/// <summary>
	/// Stores the zone and room ids that every outgoing request reads.
	/// </summary>
	private void onJoinRoomEvent(JoinRoomEvent ev)
	{
		Util.Log("onJoinRoomEvent  zoneId " + ev.ZoneId + "roomd:" + ev.RoomId);
		GameInfo.roomID = ev.RoomId;
		GameInfo.zoneID = ev.ZoneId;
	}

	/// <summary>
	/// Entry point for plugin messages; a missing "cmd" reads as 7777. A core-plugin login reply or
	/// command 5 ends processing early. Game messages go to handleXocDia, lucky-cycle replies open
	/// the wheel, and command 127 from any plugin plays the bonus animation.
	/// </summary>
	private void onPluginMessageEvent(PluginMessageEvent ev)
	{
		Util.Log("onPluginMessageEvent " + ev.Parameters);
		PelviRexLoadView.instance.hiddenLoading();
		EsObject parameters = ev.Parameters;
		string pluginName = ev.PluginName;
		int cmd = ev.Parameters.getInteger("cmd", 7777);
		if (ev.PluginName.Equals("LaGenteCore"))
		{
			if (ev.Parameters.getString("l", null) != null && ev.Parameters.getString("l").Equals("ok"))
			{
				goSocket.GetComponent<PelviRexSocket>().handleLoginAgain(ev);
				return;
			}
			if (cmd == 5)
			{
				Application.LoadLevel("SelectZone");
				return;
			}
		}
		if (pluginName.Equals("NodePlugin"))
		{
			handleXocDia(ev);
		}
		else if (pluginName.Contains("LuckyCyclePlugin"))
		{
			PelviRexLoadView.instance.hiddenLoading();
			switch (cmd)
			{
			case ServerResoucesConfig.MSG_GET_ITEM_LUCKY_CYCLE_RESULT:
				GameInfo.arrPacks = parameters.getEsObjectArray("packs");
				// The wheel button's collider, turned off in clickVQGD, comes back only when packs
				// are present.
				if (GameInfo.arrPacks != null)
				{
					btVqgd.GetComponent<BoxCollider>().enabled = true;
					pf_VongQuayGiaiDen.SetActive(true);
				}
				break;
			}
		}
		if (cmd == 127)
		{
			OnStartAnimation();
		}
	}

	/// <summary>
	/// Resets the label to y 18, full alpha and scale 1, then fades it out over 3 s while it rises
	/// to y 174 and grows to 1.5 over 2 s. Resetting first lets the animation replay from the same
	/// start each time.
	/// </summary>
	public void OnStartAnimation()
	{
		go_double2.transform.localPosition = new Vector3(go_double2.transform.localPosition.x, 18f, 0f);
		go_double2.GetComponent<UILabel>().alpha = 1f;
		go_double2.transform.localScale = new Vector3(1f, 1f, 1f);
		TweenAlpha.Begin(go_double2, 3f, 0f);
		TweenPosition.Begin(go_double2, 2f, new Vector3(go_double2.transform.localPosition.x, 174f, 0f));
		TweenScale.Begin(go_double2, 2f, new Vector3(1.5f, 1.5f, 0f));
	}

	/// <summary>
	/// Dispatches table commands by "cmd" and drops 7777, the fallback for a missing key. Banker
	/// messages identify the local user by uuid; the other handlers compare userName.
	/// </summary>
	private void handleXocDia(PluginMessageEvent ev)
	{
		EsObject parameters = ev.Parameters;
		int cmd = ev.Parameters.getInteger("cmd", 7777);
		if (cmd == 7777)
		{
			return;
		}
		switch (cmd)
		{
		case ServerResoucesConfig.MSG_ERROR_RESULT:
			PelviRexLoadView.instance.hiddenLoading();
			onError(ev);
			break;
		case ServerResoucesConfig.MSG_QUIT_GAME_RESULT:
			onQuitGame(ev);
			break;
		case ServerResoucesConfig.MSG_GAME_STATE:
			Util.Log("TRẠNG THÁI BÀN CHƠI");
			onGameState(ev);
			break;
		case ServerResoucesConfig.MSG_UPDATE_ROOM_STATE:
			updateRoom(ev, ServerResoucesConfig.MSG_UPDATE_ROOM_STATE);
			break;
		case ServerResoucesConfig.MSG_ADD_ROOM:
			updateRoom(ev, ServerResoucesConfig.MSG_ADD_ROOM);
			break;
		case ServerResoucesConfig.MSG_REMOVE_ROOM:
			Util.Log("XOA BAN");
			updateRoom(ev, ServerResoucesConfig.MSG_REMOVE_ROOM);
			break;
		case ServerResoucesConfig.MSG_RECONNECT_SUCCESS:
			handelePluginReconnect(ev);
			break;
		case ServerResoucesConfig.MSG_END_MATCH:
			Util.Log("KẾT THÚC VÁN ĐẤU NHA CAI");
			onMatchEndDealer(ev);
			break;
		case ServerResoucesConfig.MSG_XOCDIA_BET_SUCCESS:
			Util.Log("ĐẶT CƯỢC THÀNH CÔNG");
			onDatCuocThanhCong(ev);
			// A confirmed bet also clears isCaiRoiCho, which is set when the banker leaves.
			isCaiRoiCho = false;
			break;
		case ServerResoucesConfig.MSG_XOCDIA_BANKER_SUCCESS:
		{
			Util.Log("Xin cái thành công");
			// GameInfo.hasBanker decides whether onGameState starts the timer in S_WAIT_RESULT.
			GameInfo.hasBanker = true;
			_btnXinCai.SetActive(false);
			string uid = parameters.getString("5", string.Empty);
			string newMoney = parameters.getString("6", string.Empty);
			string uName = parameters.getString("u", string.Empty);
			go_Deal.GetChild(0).GetComponent<UILabel>().text = "Nhà cái: " + uName;
			// Only the new banker switches to the banker buttons and takes the balance sent in key
			// "6"; everyone else just sees the message.
			if (User.uuid.Equals(uid))
			{
				PelviRexMess.instance.setText("Bạn đã trở thành nhà cái.");
				setVisibleButton(true);
				isMain = true;
				User.money = newMoney;
				goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
			}
			else
			{
				PelviRexMess.instance.setText(parameters.getString("u", string.Empty) + " đã trở thành nhà cái.");
			}
			break;
		}
		case ServerResoucesConfig.MSG_XOCDIA_BANKER_OUT_SUCCESS:
		{
			Util.Log("BỎ CÁI THÀNH CÔNG");
			GameInfo.hasBanker = false;
			go_Deal.GetChild(0).GetComponent<UILabel>().text = "Nhà cái:  Luca";
			string uidOut = parameters.getString("5", string.Empty);
			// Only the leaving banker returns to the player buttons, but every client shows the
			// departure text and sets isCaiRoiCho.
			if (User.uuid.Equals(uidOut))
			{
				isMain = false;
				setVisibleButton(false);
			}
			goTalkAlert.GetComponent<TapTalk>().setText("Nhà cái đã rời chỗ");
			isCaiRoiCho = true;
			break;
		}
		case ServerResoucesConfig.MSG_XOCDIA_BETRESULT_SUCCESS:
			Util.Log("KẾT QUẢ TRẬN ĐẤU");
			// Stops the countdown before the result animation starts.
			goTimer.GetComponent<TimerProgress>().setTimer(0);
			onResult(ev);
			break;
		case ServerResoucesConfig.MSG_XOCDIA_BANCUA_SUCCESS:
			Util.Log("BANS CUA THANH CONG");
			goBanCua.SetActive(false);
			break;
		case ServerResoucesConfig.MSG_XOCDIA_HUYCUOC_SUCCESS:
			Util.Log("HUY CUOC THANH CONG");
			onHuyCuocThanhCong(ev);
			break;
		case ServerResoucesConfig.MSG_XOCDIA_CHANGEBANKER_REQUEST:
			Util.Log("MOI LAM NHA CAi");
			_btnXinCai.SetActive(true);
			break;
		case ServerResoucesConfig.MSG_XOCDIA_NEWBET:
			Util.Log("NGUOI KHAC CUOC");
			onDatCuocByOther(ev);
			break;
		case ServerResoucesConfig.MSG_XOCDIA_USER_LIST:
			Util.Log("DANH SACHS USER");
			// Key "18" holds the user list. The panel opens and reloadGird rebuilds its rows.
			arrPlayer = parameters.getEsObjectArray("18");
			goUserInfor.SetActive(true);
			reloadGird();
			break;
		case 98:
			Util.Log("CÓ NGƯỜI NGỒI XUỐNG");
			onPlayerJoinRoom(ev);
			break;
		case 99:
			Util.Log("CÓ NGƯỜI DUNG LEN");
			onPlayerLeaveRoom(ev);
			break;
		case 100:
		{
			Util.Log("ON CHATROM");
			string userName = ev.Parameters.getString("u", string.Empty);
			int typeChat = ev.Parameters.getInteger("27", 0);
			string message = ev.Parameters.getString("m", string.Empty);
			GameObject gheFromName = getGheFromName(userName);
			// Chat type 2 is not listed. For every other type the input box is cleared, the whole
			// parameter object is appended to GameInfo.arrChatRoom, and the list is rebuilt.
			if (typeChat != 2)
			{
				Util.Log("RUN CHTA 1");
				tfContentChat.GetComponent<UIInput>().value = string.Empty;
				tfContentChat.GetComponent<UIInput>().text = string.Empty;
				GameInfo.arrChatRoom.Add(ev.Parameters);
				reloadGirdChat();
			}
			break;
		}
		case 107:
			Util.Log("onMatchEnd BINH THUONG");
			onMatchEnd(ev);
			break;
		case 108:
		{
			Util.Log("on mua cua thanh cong");
			goMuaChan.SetActive(false);
			goMuaLe.SetActive(false);
			string moneyBuy = ev.Parameters.getString("100", string.Empty);
			string newMoney = ev.Parameters.getString("6", string.Empty);
			// An empty "100" means nothing was bought, so the balance and labels stay unchanged.
			// Otherwise the new balance is applied, and a grey "-amount" label fades in while
			// rising from y -90 to 60 over 2 s.
			if (!moneyBuy.Equals(string.Empty))
			{
				User.money = newMoney;
				goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
				PelviRexMess.instance.setText("Bạn đã mua thành công " + convertMoney(moneyBuy));
				GameObject textChat = goGheMe.GetComponent<playView>().textChat;
				goGheMe.GetComponent<playView>().setTextChat("-" + convertMoney(moneyBuy));
				textChat.GetComponent<UILabel>().gradientTop = new Color32(0, 0, 0, byte.MaxValue);
				textChat.GetComponent<UILabel>().gradientBottom = new Color32(184, 184, 184, byte.MaxValue);
				textChat.transform.localPosition = new Vector3(textChat.transform.localPosition.x, -90f, 0f);
				textChat.GetComponent<UILabel>().alpha = 0.5f;
				TweenAlpha.Begin(textChat, 2f, 1f);
				TweenPosition.Begin(textChat, 2f, new Vector3(textChat.transform.localPosition.x, 60f, 0f));
			}
			break;
		}
		case 112:
		{
			// Removes the player the same way onPlayerLeaveRoom does, and also updates the online
			// count shown as count/30.
			GameInfo.userOnline = parameters.getInteger("4", 0);
			lbUserOnline.text = GameInfo.userOnline + "/30";
			Util.Log("CO NGUOI ROI PHONG");
			string uName = ev.Parameters.getString("u", string.Empty);
			if (uName.Equals(User.userName))
			{
			}
			GameObject gheFromName = getGheFromName(uName);
			if (User.userName.Equals(uName))
			{
				isSitDown = false;
			}
			if (gheFromName != null)
			{
				gheFromName.GetComponent<playView>().player = null;
				foreach (Player player in _arrPlayers)
				{
					if (player.userName.Equals(uName))
					{
						// The break follows Remove at once, so the enumerator never moves on after
						// the list has changed.
						_arrPlayers.Remove(player);
						break;
					}
				}
			}
			fillPosition();
			break;
		}
		case ServerResoucesConfig.MSG_JOIN_ZONE:
		{
			// Both zone-join replies resend the join, using the zone and room ids from keys "1"
			// and "2".
			int zoneID = ev.Parameters.getInteger("1", 0);
			int roomID = ev.Parameters.getInteger("2", 0);
			int curZoneId = GameInfo.zoneID;
			int curroomId = GameInfo.roomID;
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
			break;
		}
		case ServerResoucesConfig.MSG_JOIN_ZONE_ERROR:
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
			break;
		}
	}

	/// <summary>
	/// Builds a Player from the seat message and refills the seats. A missing "9" places the player
	/// at index 4, and the avatar name is "avata" plus key "a", for example "avata3". A second join
	/// for the same name adds a second entry.
	/// </summary>
	private void onPlayerJoinRoom(PluginMessageEvent ev)
	{
		Util.Log("=== >> CO NGUOI JOIN PHONG");
		EsObject parameters = ev.Parameters;
		if (parameters.getString("u", string.Empty).Equals(User.userName))
		{
		}
		Player player = new Player();
		player.uuid = parameters.getString("5", string.Empty);
		player.userName = parameters.getString("u", string.Empty);
		player.money = parameters.getString("6", string.Empty);
		player.position = parameters.getInteger("9", 4);
		player.isOwner = parameters.getBoolean("11", false);
		player.avatar = "avata" + parameters.getInteger("a", 0);
		_arrPlayers.Add(player);
		if (player.userName.Equals(User.userName))
		{
			Util.Log("NGUOI NGOI XUONG LA TOI 1");
			isSitDown = true;
		}
		fillPosition();
	}

	/// <summary>
	/// Removes only the first player with that name, and only when a seat view shows that name.
	/// fillPosition then redraws every seat.
	/// </summary>
	private void onPlayerLeaveRoom(PluginMessageEvent ev)
	{
		Util.Log("CO NGUOI ROI PHONG");
		string uName = ev.Parameters.getString("u", string.Empty);
		if (uName.Equals(User.userName))
		{
		}
		GameObject gheFromName = getGheFromName(uName);
		if (User.userName.Equals(uName))
		{
			isSitDown = false;
		}
		if (gheFromName != null)
		{
			gheFromName.GetComponent<playView>().player = null;
			foreach (Player player in _arrPlayers)
			{
				if (player.userName.Equals(uName))
				{
					_arrPlayers.Remove(player);
					break;
				}
			}
		}
		fillPosition();
	}

	/// <summary>
	/// Returns the first seat view whose player has this name, or null when no seat does.
	/// </summary>
	private GameObject getGheFromName(string userName)
	{
		foreach (GameObject ghe in arrPlayerView)
		{
			if (ghe.GetComponent<playView>().player != null && ghe.GetComponent<playView>().player.userName.Equals(userName))
			{
				return ghe;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches _arrPlayers in order for the first matching name and returns null when there is
	/// none.
	/// </summary>
	private Player getPlayer(string userName)
	{
		Player result = null;
		foreach (Player player in _arrPlayers)
		{
			if (player.userName.Equals(userName))
			{
				result = player;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Keeps GameInfo.listBanTrongPhong in step with the lobby while this view is open, matching
	/// entries by key "3". An update copies key "4" into the first match, a removal drops the first
	/// match, and an add appends "data", with null as its fallback.
	/// </summary>
	private void updateRoom(PluginMessageEvent ev, int type)
	{
		if (type == ServerResoucesConfig.MSG_UPDATE_ROOM_STATE)
		{
			int index1 = ev.Parameters.getInteger("3", 0);
			for (int j = 0; j < GameInfo.listBanTrongPhong.Count; j++)
			{
				EsObject ban1 = GameInfo.listBanTrongPhong[j];
				if (ban1.getInteger("3") == index1)
				{
					ban1.setInteger("4", ev.Parameters.getInteger("4", 0));
					GameInfo.listBanTrongPhong[j] = ban1;
					break;
				}
			}
		}
		else if (type == ServerResoucesConfig.MSG_REMOVE_ROOM)
		{
			Util.Log("XOA BAN NHE");
			int index1 = ev.Parameters.getInteger("3");
			for (int k = 0; k < GameInfo.listBanTrongPhong.Count; k++)
			{
				EsObject ban1 = GameInfo.listBanTrongPhong[k];
				if (ban1.getInteger("3") == index1)
				{
					// Removes the entry and breaks at once, so the loop never continues over the
					// changed list.
					GameInfo.listBanTrongPhong.Remove(ban1);
					break;
				}
			}
		}
		else if (type == ServerResoucesConfig.MSG_ADD_ROOM)
		{
			EsObject obj = ev.Parameters.getEsObject("data", null);
			GameInfo.listBanTrongPhong.Add(obj);
		}
	}

	/// <summary>
	/// Gives each slot button its own index in MyButtonData and points its click at OnClickCua,
	/// which reads the index back through UIButton.current.
	/// </summary>
	private void setUpEventClickButton()
	{
		Util.Log("setUpEventClickButton ");
		for (int j = 0; j < listCua.Count; j++)
		{
			GameObject goCua = listCua[j];
			goCua.transform.GetComponent<MyButtonData>().ButtonIntValue = j;
			EventDelegate.Add(goCua.transform.GetComponent<UIButton>().onClick, OnClickCua);
		}
	}

	/// <summary>
	/// Sends a bet of the chosen chip value on the clicked slot. For example, slot 5 with typeMoney
	/// 2 and rangeBetting {1000, 5000, 10000, 50000} sends {5, 10000}. No chip flies here; that
	/// waits for the server's confirmation in onDatCuocThanhCong.
	/// </summary>
	public void OnClickCua()
	{
		int buttonIntValue = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
		Util.Log("CLIC CUA " + buttonIntValue);
		betting[0] = buttonIntValue;
		betting[1] = GameInfo.rangeBetting[typeMoney];
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, betting));
	}

	/// <summary>
	/// Rebuilds the user list from arrPlayer, two per row. Each row's button stores the row index
	/// and calls onClickRoom. When arrPlayer is null the grid keeps its old rows.
	/// </summary>
	private void reloadGird()
	{
		char[] separator = new char[1]
		{
			'_'
		};
		if (arrPlayer != null)
		{
			// This loop only ends if each destroy call takes the child out of the grid at once,
			// since Unity's own object destruction waits until the end of the frame.
			while (gridUser.transform.childCount > 0)
			{
				NGUITools.Destroy(gridUser.transform.GetChild(0).gameObject);
			}
			for (int j = 0; j < arrPlayer.Length; j++)
			{
				EsObject item = arrPlayer[j];
				GameObject _goItem = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("pf_userOther"));
				_goItem.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = j;
				_goItem.transform.GetChild(1).GetComponent<UILabel>().text = item.getString("u", string.Empty);
				_goItem.transform.GetChild(2).GetComponent<UILabel>().text = Save.convertMoney(item.getString("6", string.Empty));
				_goItem.transform.parent = gridUser.transform;
				_goItem.transform.localScale = new Vector3(1f, 1f, 1f);
				EventDelegate.Add(_goItem.transform.GetChild(0).GetComponent<UIButton>().onClick, onClickRoom);
			}
		}
		int maxPerLine = 2;
		gridUser.GetComponent<UIGrid>().maxPerLine = maxPerLine;
		gridUser.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Rebuilds the chat list from all of GameInfo.arrChatRoom each time, one message per row,
	/// showing keys "u" and "m".
	/// </summary>
	private void reloadGirdChat()
	{
		Util.Log("RUN reloadGirdChat " + GameInfo.arrChatRoom.Count);
		if (GameInfo.arrChatRoom != null)
		{
			while (gridChat.transform.childCount > 0)
			{
				NGUITools.Destroy(gridChat.transform.GetChild(0).gameObject);
			}
			for (int j = 0; j < GameInfo.arrChatRoom.Count; j++)
			{
				EsObject item = GameInfo.arrChatRoom[j];
				GameObject _goItem = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("tf_content_item_chat"));
				_goItem.transform.GetChild(0).GetComponent<UILabel>().text = item.getString("u", string.Empty);
				_goItem.transform.GetChild(1).GetComponent<UILabel>().text = item.getString("m", string.Empty);
				_goItem.transform.parent = gridChat.transform;
				_goItem.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
		int maxPerLine = 1;
		gridChat.GetComponent<UIGrid>().maxPerLine = maxPerLine;
		gridChat.GetComponent<UIGrid>().repositionNow = true;
	}

	public void clickHistory()
	{
		panelHistory.SetActive(true);
	}

	public void closeHistory()
	{
		panelHistory.SetActive(false);
	}

	/// <summary>
	/// Adds one history row for the dice of a round. Once the grid holds nine or more rows it is
	/// emptied first, so it cycles between one and nine rows.
	/// </summary>
	private void reloadGirdHistory(int[] xiNgau)
	{
		Debug.Log("1");
		if (gridChanLe.transform.childCount >= 9)
		{
			while (gridChanLe.transform.childCount > 0)
			{
				NGUITools.Destroy(gridChanLe.transform.GetChild(0).gameObject);
			}
		}
		int totalXiNgau = 0;
		GameObject _goItem = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("pf_dot_taixiu"));
		Debug.Log("totalXiNgau" + totalXiNgau);
		for (int j = 0; j < xiNgau.Length; j++)
		{
			totalXiNgau += xiNgau[j];
			_goItem.transform.GetChild(j).GetComponent<UIButton>().normalSprite = "gp_xx" + xiNgau[j];
		}
		Debug.Log("totalXiNgau" + totalXiNgau);
		_goItem.transform.GetChild(3).GetComponent<UILabel>().text = totalXiNgau.ToString();
		// Sums above 10 get the TÀI text in green and the rest XỈU in yellow: 4, 5, 2 sums to 11
		// for TÀI, and 3, 3, 4 sums to 10 for XỈU.
		if (totalXiNgau > 10)
		{
			_goItem.transform.GetChild(4).GetComponent<UILabel>().text = "TÀI";
			_goItem.transform.GetChild(4).GetComponent<UILabel>().color = new Color32(31, 181, 16, byte.MaxValue);
		}
		else
		{
			_goItem.transform.GetChild(4).GetComponent<UILabel>().color = new Color32(244, 186, 1, byte.MaxValue);
			_goItem.transform.GetChild(4).GetComponent<UILabel>().text = "XỈU";
		}
		Debug.Log("totalXiNga2u" + totalXiNgau);
		_goItem.transform.parent = gridChanLe.transform;
		_goItem.transform.localScale = new Vector3(1f, 1f, 1f);
		int maxPerLine = 1;
		gridChanLe.GetComponent<UIGrid>().maxPerLine = maxPerLine;
		gridChanLe.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Puts all four chip buttons back to their normal sprite, scale 1 and y -316.2, then enlarges
	/// the selected one to 1.7 at y -290 with its "_z" sprite. typeMoney 4 matches no case, so no
	/// chip is highlighted.
	/// </summary>
	private void changeImageMoneySelect()
	{
		goMomey1.GetComponent<UIButton>().normalSprite = "gp_xeng1";
		goMomey2.GetComponent<UIButton>().normalSprite = "gp_xeng2";
		goMomey3.GetComponent<UIButton>().normalSprite = "gp_xeng3";
		goMomey4.GetComponent<UIButton>().normalSprite = "gp_xeng4";
		goMomey4.transform.localScale = new Vector3(1f, 1f, 1f);
		goMomey4.transform.localPosition = new Vector3(goMomey4.transform.localPosition.x, -316.2f, 1f);
		goMomey3.transform.localScale = new Vector3(1f, 1f, 1f);
		goMomey3.transform.localPosition = new Vector3(goMomey3.transform.localPosition.x, -316.2f, 1f);
		goMomey2.transform.localScale = new Vector3(1f, 1f, 1f);
		goMomey2.transform.localPosition = new Vector3(goMomey2.transform.localPosition.x, -316.2f, 1f);
		goMomey1.transform.localScale = new Vector3(1f, 1f, 1f);
		goMomey1.transform.localPosition = new Vector3(goMomey1.transform.localPosition.x, -316.2f, 1f);
		switch (typeMoney)
		{
		case 0:
			goMomey1.GetComponent<UIButton>().normalSprite = "gp_xeng1_z";
			goMomey1.transform.localScale = new Vector3(1.7f, 1.7f, 1f);
			goMomey1.transform.localPosition = new Vector3(goMomey1.transform.localPosition.x, -290f, 1f);
			break;
		case 1:
			goMomey2.GetComponent<UIButton>().normalSprite = "gp_xeng2_z";
			goMomey2.transform.localScale = new Vector3(1.7f, 1.7f, 1f);
			goMomey2.transform.localPosition = new Vector3(goMomey2.transform.localPosition.x, -290f, 1f);
			break;
		case 2:
			goMomey3.GetComponent<UIButton>().normalSprite = "gp_xeng3_z";
			goMomey3.transform.localScale = new Vector3(1.7f, 1.7f, 1f);
			goMomey3.transform.localPosition = new Vector3(goMomey3.transform.localPosition.x, -290f, 1f);
			break;
		case 3:
			goMomey4.GetComponent<UIButton>().normalSprite = "gp_xeng4_z";
			goMomey4.transform.localScale = new Vector3(1.7f, 1.7f, 1f);
			goMomey4.transform.localPosition = new Vector3(goMomey4.transform.localPosition.x, -290f, 1f);
			break;
		}
	}

	/// <summary>
	/// Click target for the user list rows; it does nothing.
	/// </summary>
	public void onClickRoom()
	{
	}

	/// <summary>
	/// Live counterpart of onGameStateInt, reading the state from key "15". Its S_BET timer is 3 s
	/// instead of 5 s. S_WAIT_RESULT starts the 10 s timer only while a banker is present, and the
	/// waiting and playing states change nothing.
	/// </summary>
	private void onGameState(PluginMessageEvent ev)
	{
		EsObject parameters = ev.Parameters;
		int state = ev.Parameters.getInteger("15", 0);
		switch (state)
		{
		case (int)ServerResoucesConfig.state.S_BET_CAN_CONTINUE:
			_btnXinCai.SetActive(false);
			_btnHuyCai.SetActive(false);
			goTalkAlert.GetComponent<TapTalk>().setText("Đặt cược đi anh ơi!");
			isDatLai = false;
			goTimer.GetComponent<TimerProgress>().setTimer(30);
			if (!isMain)
			{
				_btnDatLai.SetActive(true);
				_btnHuyCuoc.SetActive(true);
			}
			break;
		case (int)ServerResoucesConfig.state.S_END:
			goTalkAlert.GetComponent<TapTalk>().setText("Tính tiền");
			break;
		case (int)ServerResoucesConfig.state.S_BET:
			_btnXinCai.SetActive(false);
			goTalkAlert.GetComponent<TapTalk>().setText("Nhà cái xóc đĩa.");
			goTimer.GetComponent<TimerProgress>().setTimer(3);
			SocLo();
			break;
		case (int)ServerResoucesConfig.state.S_START:
			_btnDatLai.SetActive(false);
			_btnHuyCuoc.SetActive(false);
			isCaiRoiCho = false;
			goTalkAlert.GetComponent<TapTalk>().setText("Chuẩn bị ván mới.");
			if (isMain)
			{
				_btnHuyCai.SetActive(true);
			}
			resetAllFloor();
			ResetGame();
			break;
		case (int)ServerResoucesConfig.state.S_WAIT_RESULT:
			goTalkAlert.GetComponent<TapTalk>().setText("Thời gian cái thừa thiếu ...");
			_btnDatLai.SetActive(false);
			_btnHuyCuoc.SetActive(false);
			if (GameInfo.hasBanker)
			{
				goTimer.GetComponent<TimerProgress>().setTimer(10);
			}
			if (isMain)
			{
				_btnBanCuaChan.SetActive(true);
				_btnBanCuaLe.SetActive(true);
			}
			break;
		case (int)ServerResoucesConfig.state.S_WAITTING:
			break;
		case (int)ServerResoucesConfig.state.S_PLAYING:
			break;
		case 11:
			goTimer.GetComponent<TimerProgress>().setTimer(10);
			goTalkAlert.GetComponent<TapTalk>().setText("Tính tiền");
			break;
		}
	}

	/// <summary>
	/// Updates the slot totals from keys "1" to "31" and flies chips from goMomeyOther to show
	/// other players' bets. A slot gets chips when its total exceeds the local stake and has grown
	/// since the last message. The count is the other players' share divided by the fourth chip
	/// value, with a minimum of 1.
	/// </summary>
	private void onDatCuocByOther(PluginMessageEvent ev)
	{
		EsObject parameters = ev.Parameters;
		for (int j = 1; j < 32; j++)
		{
			betAll[j] = Convert.ToInt32(parameters.getString(j.ToString(), "0"));
		}
		for (int k = 0; k < 32; k++)
		{
			// This loop reads the key one above its index, so slot k+1 gets a label only when its
			// value is not "0".
			if (!parameters.getString((k + 1).ToString(), "0").Equals("0"))
			{
				listCua[k + 1].transform.GetChild(1).GetComponent<UILabel>().text = string.Empty + convertMoney1(float.Parse(parameters.getString((k + 1).ToString(), "0")));
			}
		}
		for (int l = 1; l < 32; l++)
		{
			betAll[l] = Convert.ToInt64(parameters.getString(string.Empty + l, "0"));
			if (betAll[l] - betMe[l] > 0L && betAll[l] > betOld[l])
			{
				// For example, betAll 5000, betMe 1000 and rangeBetting[3] 1000 give 4 chips,
				// drawn with sprites 0, 1, 2 and 3 through m % 4. A share of 300 still gives one
				// chip.
				int numberXeng = (int)(betAll[l] - betMe[l]) / GameInfo.rangeBetting[3];
				if (numberXeng == 0)
				{
					numberXeng = 1;
				}
				for (int m = 0; m < numberXeng; m++)
				{
					MoveMoney_ToCua_Tuyen(l, m % 4, 2);
				}
			}
		}
		// Saving the totals means the next message flies chips only for slots that grow again.
		for (int n = 1; n < 32; n++)
		{
			betOld[n] = betAll[n];
		}
	}

	/// <summary>
	/// Waits 3 s after a confirmed own bet, then sets the flag that allows cancelling and blocks
	/// replay.
	/// </summary>
	private IEnumerator onFinishDatcuoc()
	{
		yield return new WaitForSeconds(3f);
		isDatCuoc = true;
	}

	/// <summary>
	/// Handles a confirmed bet. For the local user it updates the balance, flies one chip from the
	/// chosen chip button, and takes the stake from "61" and the slot total from "60". For another
	/// player it updates their Player money and, if they have a seat, flies a chip from that seat
	/// and stores "61" in betOld.
	/// </summary>
	private void onDatCuocThanhCong(PluginMessageEvent ev)
	{
		EsObject parameters = ev.Parameters;
		string uid = parameters.getString("5", string.Empty);
		string uName = parameters.getString("u", string.Empty);
		int cua = parameters.getInteger("27", 0);
		int betValue = parameters.getInteger("b", 0);
		if (User.userName.Equals(uName))
		{
			StartCoroutine(onFinishDatcuoc());
			User.money = parameters.getString("6", string.Empty);
			goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
			MoveMoney_ToCua(cua, typeMoney, 0);
			betMe[cua] = Convert.ToInt64(parameters.getInteger("61", 0));
			// Child 0 shows the "61" amount followed by " / ", and child 1 shows the "60" amount.
			// Both are unrounded because they go through convertMoney1.
			listCua[cua].transform.GetChild(0).GetComponent<UILabel>().text = convertMoney1(float.Parse(parameters.getInteger("61", 0).ToString())) + " / ";
			listCua[cua].transform.GetChild(1).GetComponent<UILabel>().text = string.Empty + convertMoney1(float.Parse(parameters.getInteger("60", 0).ToString()));
		}
		else
		{
			gheNgoiCuoc = getGheFromName(uName);
			if (gheNgoiCuoc != null)
			{
				goPositionGheCuoc = gheNgoiCuoc.GetComponent<playView>().goPosition;
			}
			Player player = getPlayer(uName);
			if (player != null)
			{
				player.money = parameters.getString("6", string.Empty);
				if (gheNgoiCuoc != null)
				{
					gheNgoiCuoc.GetComponent<playView>().player = player;
				}
			}
			// Chooses the chip sprite from the bet value "b", leaving the user's own chip as it is.
			int typeMoney = this.typeMoney;
			if (betValue == GameInfo.rangeBetting[0])
			{
				typeMoney = 0;
			}
			else if (betValue == GameInfo.rangeBetting[1])
			{
				typeMoney = 1;
			}
			else if (betValue == GameInfo.rangeBetting[2])
			{
				typeMoney = 2;
			}
			else if (betValue == GameInfo.rangeBetting[3])
			{
				typeMoney = 3;
			}
			else if (betValue == GameInfo.rangeBetting[4])
			{
				typeMoney = 4;
			}
			// The seat check also guarantees that goPositionGheCuoc was refreshed above before
			// MoveMoney_ToCua reads it for typeFrom 11.
			if (gheNgoiCuoc != null)
			{
				MoveMoney_ToCua(cua, typeMoney, 11);
				betOld[cua] = Convert.ToInt64(parameters.getInteger("61", 0));
				listCua[cua].transform.GetChild(1).GetComponent<UILabel>().text = Save.convertMoney(parameters.getInteger("60", 0) + string.Empty);
			}
		}
	}

	/// <summary>
	/// After a cancel the balance comes from "6" and a "+" bubble shows key "39". For each slot 0
	/// to 31 that holds a stake, part of its chips fly home before betMe is zeroed. Both flags are
	/// cleared, so a replay is allowed again.
	/// </summary>
	private void onHuyCuocThanhCong(PluginMessageEvent ev)
	{
		isDatLai = false;
		isDatCuoc = false;
		goTalkAlert.GetComponent<TapTalk>().setText("Bạn đã hủy cược");
		User.money = ev.Parameters.getString("6", string.Empty);
		goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
		goGheMe.GetComponent<playView>().setTextChat("+" + ev.Parameters.getString("39", string.Empty));
		for (int j = 0; j < 32; j++)
		{
			listCua[j].transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
			if (betMe[j] > 0)
			{
				layLaiTienDaDat(listCua[j], betMe[j], betAll[j]);
			}
			betMe[j] = 0L;
		}
	}

	/// <summary>
	/// Returns the local share of a slot's chips to goGheMe. Chips number childCount - 3, and the
	/// count returned is me * chips / total, rounded down: me 2000, total 8000 and 12 chips return
	/// 3. A zero total becomes 1, which sends all the chips back.
	/// </summary>
	private void layLaiTienDaDat(GameObject goGoGo, long me, long total)
	{
		Util.Log("RUN LAY LAIJ TIEN DA DAT");
		if (me > 0)
		{
			if (total == 0)
			{
				total = 1L;
			}
			Util.Log("TOTAL > 0");
			int totalItem = goGoGo.transform.childCount - 3;
			int numberBack = (int)me * totalItem / (int)total;
			int numberEnd = 0;
			foreach (Transform child in goGoGo.transform)
			{
				if (!child.gameObject.name.Equals("total") && !child.gameObject.name.Equals("userTotal") && !child.gameObject.name.Equals("name"))
				{
					if (numberEnd < numberBack)
					{
						MoveMoney_FromCua(goGoGo, child.gameObject, 1);
					}
					numberEnd++;
				}
			}
		}
	}

	/// <summary>
	/// Starts the reveal. Stakes are copied to betOld first, so clickDatlai can replay them next
	/// round. The dice come from key "0", with 1, 1, 1 as fallback, and the winning slots are
	/// flagged and highlighted. Then the lid lifts, and after 1.5 s the chip payout chain begins.
	/// </summary>
	private void onResult(PluginMessageEvent ev)
	{
		for (int j = 1; j < 32; j++)
		{
			betOld[j] = betMe[j];
		}
		goTalkAlert.GetComponent<TapTalk>().setText("Mở Xúc Xắc.");
		EsObject parameters = ev.Parameters;
		xiNgau = parameters.getIntegerArray("0", new int[3]
		{
			1,
			1,
			1
		});
		reloadGirdHistory(xiNgau);
		for (int k = 1; k < 32; k++)
		{
			isCua[k] = parameters.getBoolean(string.Empty + k, false);
			if (isCua[k])
			{
				listCuaOver[k].SetActive(true);
			}
		}
		// Random.Range with int arguments excludes the upper bound, so this passes a value from 1
		// to 4.
		OrderHat(UnityEngine.Random.Range(1, 5), xiNgau);
		MoBat();
		TuTimer.instance(base.gameObject).Begin(1.5f);
		// Each stage of the chain removes its own handler before it adds the next, so one TuTimer
		// on this object drives three stages in turn.
		base.gameObject.GetComponent<TuTimer>().onFinish += onFinishMoveXengToMain;
	}

	/// <summary>
	/// Ends betting and hides the sell and buy buttons. It stores the net change from "40" for the
	/// payout chain to show; Convert.ToInt32 throws on a non-numeric value or one outside int
	/// range.
	/// </summary>
	private void onMatchEndDealer(PluginMessageEvent ev)
	{
		isDatCuoc = false;
		_btnBanCuaChan.SetActive(false);
		_btnBanCuaLe.SetActive(false);
		goMuaChan.SetActive(false);
		goMuaLe.SetActive(false);
		EsObject parameters = ev.Parameters;
		subMoney = Convert.ToInt32(parameters.getString("40", "0"));
		User.money = parameters.getString("6", string.Empty);
		goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
	}

	/// <summary>
	/// Groups thousands with commas under the invariant culture, with no unit: "-1500" gives
	/// "-1,500". The "0,0" format gives one-digit values a leading zero, so a two-character result
	/// is parsed back, turning "05" into "5".
	/// </summary>
	private string convertMoneyNew(string value)
	{
		if (!value.Equals(string.Empty))
		{
			string text = Convert.ToInt64(value).ToString("0,0", CultureInfo.InvariantCulture);
			if (text.Length == 2)
			{
				text = string.Concat(Convert.ToInt32(text), string.Empty);
			}
			Debug.Log("lollllllllllllllll" + text);
			return text;
		}
		return value;
	}

	/// <summary>
	/// Applies the per-user results in "18". The local entry updates the balance and floats the
	/// "40" change from y -90 to 60, grey when negative and red otherwise. Every entry with a known
	/// Player refreshes that player. Seated other players with a non-zero change float "+amount",
	/// or the negative amount, up to y 90.
	/// </summary>
	private void onMatchEnd(PluginMessageEvent ev)
	{
		isDatCuoc = false;
		_btnBanCuaChan.SetActive(false);
		_btnBanCuaLe.SetActive(false);
		goMuaChan.SetActive(false);
		goMuaLe.SetActive(false);
		EsObject parameters = ev.Parameters;
		EsObject[] esObjectArray = parameters.getEsObjectArray("18", new EsObject[0]);
		foreach (EsObject esObject in esObjectArray)
		{
			if (esObject.getString("u", string.Empty).Equals(User.userName))
			{
				Util.Log("GIONG TEN TUI ");
				User.money = esObject.getString("6", string.Empty);
				goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
				string strSubMoney = esObject.getString("40", string.Empty);
				GameObject textChat = goGheMe.GetComponent<playView>().textChat;
				if (!strSubMoney.Equals("0"))
				{
					Util.Log("GIONG TEN TUI 1");
					goGheMe.GetComponent<playView>().setTextChat(convertMoneyNew(strSubMoney) + " V");
					if (strSubMoney.Contains("-"))
					{
						textChat.GetComponent<UILabel>().gradientTop = new Color32(0, 0, 0, byte.MaxValue);
						textChat.GetComponent<UILabel>().gradientBottom = new Color32(184, 184, 184, byte.MaxValue);
					}
					else
					{
						textChat.GetComponent<UILabel>().gradientTop = new Color32(137, 12, 11, byte.MaxValue);
						textChat.GetComponent<UILabel>().gradientBottom = new Color32(byte.MaxValue, 62, 86, byte.MaxValue);
					}
					textChat.transform.localPosition = new Vector3(textChat.transform.localPosition.x, -90f, 0f);
					textChat.GetComponent<UILabel>().alpha = 0.5f;
					TweenAlpha.Begin(textChat, 2f, 1f);
					TweenPosition.Begin(textChat, 2f, new Vector3(textChat.transform.localPosition.x, 60f, 0f));
				}
				else
				{
					Util.Log("GIONG TEN TUI 2");
				}
			}
			Player player = getPlayer(esObject.getString("u", string.Empty));
			if (player != null)
			{
				player.userName = esObject.getString("u", string.Empty);
				player.money = esObject.getString("6", string.Empty);
				player.isOwner = esObject.getBoolean("11", false);
				string strSubMoney = esObject.getString("40", string.Empty);
				Util.Log("KHAC TEN TUI ");
				GameObject gheFromName = getGheFromName(player.userName);
				if (gheFromName != null)
				{
					gheFromName.GetComponent<playView>().player = player;
					// The & evaluates both sides; both sides only compare strings.
					if (!strSubMoney.Equals("0") & !player.userName.Equals(User.userName))
					{
						gheFromName.GetComponent<playView>().setTextChat(strSubMoney.Contains("-") ? Save.convertMoney(strSubMoney) : ("+" + Save.convertMoney(strSubMoney)));
						GameObject textChat2 = gheFromName.GetComponent<playView>().textChat;
						if (strSubMoney.Contains("-"))
						{
							textChat2.GetComponent<UILabel>().gradientTop = new Color32(0, 0, 0, byte.MaxValue);
							textChat2.GetComponent<UILabel>().gradientBottom = new Color32(184, 184, 184, byte.MaxValue);
						}
						else
						{
							textChat2.GetComponent<UILabel>().gradientTop = new Color32(137, 12, 11, byte.MaxValue);
							textChat2.GetComponent<UILabel>().gradientBottom = new Color32(byte.MaxValue, 62, 86, byte.MaxValue);
						}
						textChat2.transform.localPosition = new Vector3(textChat2.transform.localPosition.x, -90f, 0f);
						textChat2.GetComponent<UILabel>().alpha = 0.5f;
						TweenAlpha.Begin(textChat2, 2f, 1f);
						TweenPosition.Begin(textChat2, 2f, new Vector3(textChat2.transform.localPosition.x, 90f, 0f));
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps the "ec" code to a message; a code without a case shows nothing. Plain numeric codes
	/// are handled alongside the named ones.
	/// </summary>
	private void onError(PluginMessageEvent ev)
	{
		int errorCode = ev.Parameters.getInteger("ec", 0);
		switch (errorCode)
		{
		case (int)ServerResoucesConfig.error.ERROR_NOT_MAIN:
			PelviRexMess.instance.setText("Chỉ chủ phòng mới được  thực hiện");
			break;
		case (int)ServerResoucesConfig.error.ERROR_NOT_REMAIN_1_CARD:
			PelviRexMess.instance.setText("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
			break;
		case (int)ServerResoucesConfig.error.ERROR_ROUND_NEW_CANT_MISS:
			PelviRexMess.instance.setText("Vòng mới không được bỏ lượt.");
			break;
		case (int)ServerResoucesConfig.error.ERROR_UN_ENOUGH:
			PelviRexMess.instance.setText("Không đủ người chơi để bắt đầu");
			break;
		case (int)ServerResoucesConfig.error.ERROR_NOT_READY:
			PelviRexMess.instance.setText("Bàn chơi chưa sẵn sàng để bắt đầu");
			break;
		case (int)ServerResoucesConfig.error.ERROR_INVALID_TURN:
			PelviRexMess.instance.setText("Chưa đến lượt");
			break;
		case (int)ServerResoucesConfig.error.ERROR_INVALID_ATTACK:
			PelviRexMess.instance.setText("Bài đánh không hợp lệ.");
			break;
		case (int)ServerResoucesConfig.error.ERROR_CANT_DRAW:
			PelviRexMess.instance.setText("Không thể ăn bài.");
			break;
		case (int)ServerResoucesConfig.error.ERROR_INVALID_ATTACK_LEVEL:
			PelviRexMess.instance.setText("Hạ bài không hợp lệ..");
			break;
		case (int)ServerResoucesConfig.error.ERROR_MONEY_OVER_RESGISTER:
			PelviRexMess.instance.setText("Cược vượt quá cho phép");
			break;
		case (int)ServerResoucesConfig.error.ERROR_INVALID_ZONE:
			PelviRexMess.instance.setText("Cửa đặt không xác định");
			break;
		case (int)ServerResoucesConfig.error.ERROR_INVALID_AS:
			PelviRexMess.instance.setText("Cửa đặt không xác định");
			break;
		case (int)ServerResoucesConfig.error.ERROR_BANKER_IS_NOT_ENOUGH_COIN:
			PelviRexMess.instance.setText("Không đủ tiền để làm nhà cái ");
			break;
		case (int)ServerResoucesConfig.error.ERROR_ACCOUNT_IS_NOT_BANKER:
			PelviRexMess.instance.setText("Nhà cái mới được bán cửa.");
			break;
		case (int)ServerResoucesConfig.error.ERROR_BANKER_IS_EXIST:
			PelviRexMess.instance.setText("Nhà cái đã tồn tại ");
			break;
		case (int)ServerResoucesConfig.error.ERROR_NOT_READY_BET:
			PelviRexMess.instance.setText("Chưa sẵn sàng để đặt cược");
			break;
		case (int)ServerResoucesConfig.error.ERROR_SWEEP_EVENODD:
			PelviRexMess.instance.setText("Bán chẵn/lẻ không thành công ");
			break;
		case (int)ServerResoucesConfig.error.ERROR_SWEEP_EVENODD_ALREADY:
			PelviRexMess.instance.setText("Bạn đã bán chẵn/lẻ rồi ");
			break;
		case (int)ServerResoucesConfig.error.ERROR_SWEEP_EVENODD_MONEY:
			PelviRexMess.instance.setText("Số tiền bán chẵn/lẻ không hợp lệ");
			break;
		case (int)ServerResoucesConfig.error.ERROR_CANCLE_BET:
			PelviRexMess.instance.setText("Hủy cược không thành công");
			break;
		case (int)ServerResoucesConfig.error.ERROR_BANKER_CANT_BET:
			PelviRexMess.instance.setText("Nhà cái không thể đặt cược ");
			break;
		case (int)ServerResoucesConfig.error.ERROR_BANKER_NOT_EXIST:
			PelviRexMess.instance.setText("Hủy cái không thành công. ");
			break;
		case 90:
			PelviRexMess.instance.setText("Bạn đã ngồi rồi. ");
			break;
		case 91:
			PelviRexMess.instance.setText("Ghế đã có người ngồi rồi. ");
			break;
		case 96:
			PelviRexMess.instance.setText("Chỉ có thể bán cửa Chẵn hoặc Lẻ.");
			break;
		case 97:
			PelviRexMess.instance.setText("Mua cửa không hợp lệ.");
			break;
		case 98:
			PelviRexMess.instance.setText("Không đủ tiền để mua cửa.");
			break;
		case 99:
			PelviRexMess.instance.setText("Đã có người mua rồi.");
			break;
		}
	}

	/// <summary>
	/// "World" in "r" clears the chat history and returns to zone selection. Otherwise the table
	/// list in "7" replaces listBanTrongPhong and the room scene loads. Without that list nothing
	/// happens and the view stays open.
	/// </summary>
	private void onQuitGame(PluginMessageEvent ev)
	{
		if (ev.Parameters.getString("r", string.Empty).Equals("World"))
		{
			GameInfo.arrChatRoom.Clear();
			Application.LoadLevel("SelectZone");
			return;
		}
		GameInfo.arrPhong = ev.Parameters.getEsObjectArray("7", null);
		if (GameInfo.arrPhong != null)
		{
			if (GameInfo.listBanTrongPhong.Count != 0)
			{
				GameInfo.listBanTrongPhong.Clear();
			}
			foreach (EsObject item in GameInfo.arrPhong)
			{
				GameInfo.listBanTrongPhong.Add(item);
			}
			Save.isQuitGame = true;
			Application.LoadLevel("SelectRoom");
			// Application.LoadLevel takes effect on a later frame, so this line still runs.
			Save.isInRoom = false;
		}
	}

	/// <summary>
	/// Undoes the shake rotation, plays the sound if enabled, and lifts the lid to y 280 over 1.5
	/// s. moveFinish then hides the lid and zooms the plate.
	/// </summary>
	public void MoBat()
	{
		goBatDia.transform.localRotation = Quaternion.identity;
		if (Save.isSound)
		{
			goGheMe.GetComponent<AudioSource>().Play();
		}
		TweenPosition.Begin(goBat, 1.5f, new Vector3(0f, 280f, 0f));
		EventDelegate.Add(goBat.GetComponent<TweenPosition>().onFinished, moveFinish);
	}

	/// <summary>
	/// Sends every chip on losing slots to the local seat when the user is banker, and to goNhaCai
	/// otherwise. Children named total, userTotal and name are the labels and stay put. After 2 s
	/// the next stage pays the winning slots.
	/// </summary>
	public void DevicePotToMain()
	{
		for (int j = 1; j < 32; j++)
		{
			if (!isCua[j])
			{
				foreach (Transform item in listCua[j].transform)
				{
					if (!item.gameObject.name.Equals("total") && !item.gameObject.name.Equals("userTotal") && !item.gameObject.name.Equals("name"))
					{
						MoveMoneyToMain(listCua[j], item.gameObject, false);
					}
				}
			}
		}
		TuTimer.instance(base.gameObject).Begin(2f);
		base.gameObject.GetComponent<TuTimer>().onFinish += onFinishMoveXengFromMainToCua;
	}

	/// <summary>
	/// First stage of the result chain, run 1.5 s after onResult.
	/// </summary>
	private void onFinishMoveXengToMain(float time, GameObject goXeng)
	{
		goXeng.GetComponent<TuTimer>().onFinish -= onFinishMoveXengToMain;
		DevicePotToMain();
	}

	/// <summary>
	/// Second stage. Each winning slot that already holds chips gets 10 more, from the local seat
	/// when the user is banker and from goNhaCai otherwise. After 2 s the last stage runs.
	/// </summary>
	private void onFinishMoveXengFromMainToCua(float time, GameObject goXeng)
	{
		goXeng.GetComponent<TuTimer>().onFinish -= onFinishMoveXengFromMainToCua;
		for (int j = 1; j < 32; j++)
		{
			if (isCua[j] && listCua[j].transform.childCount > 3)
			{
				for (int k = 0; k < 10; k++)
				{
					MoveMoney_ToCua(j, k % 4, (!isMain) ? 3 : 1);
				}
			}
		}
		TuTimer.instance(base.gameObject).Begin(2f);
		base.gameObject.GetComponent<TuTimer>().onFinish += onFinishMoveXengFromCuaToOther;
	}

	/// <summary>
	/// Last stage. The banker sends all chips on winning slots to goMomeyOther, while other players
	/// split each winning slot's chips between their seat and goMomeyOther through chiaDeuTien.
	/// Then the balance and the subMoney bubble are shown, so -1500 appears as "-1,500 V" in grey.
	/// </summary>
	private void onFinishMoveXengFromCuaToOther(float timeDiff, GameObject goParent)
	{
		base.gameObject.GetComponent<TuTimer>().onFinish -= onFinishMoveXengFromCuaToOther;
		if (isMain)
		{
			Util.Log("TOI LA NHA CAI");
			for (int j = 1; j < 32; j++)
			{
				if (isCua[j])
				{
					foreach (Transform item in listCua[j].transform)
					{
						if (!item.gameObject.name.Equals("total") && !item.gameObject.name.Equals("userTotal") && !item.gameObject.name.Equals("name"))
						{
							MoveMoney_FromCua(listCua[j], item.gameObject, 2);
						}
					}
				}
			}
		}
		else
		{
			Util.Log("TOI KO PHAI LA NHA CAI");
			for (int k = 1; k < 32; k++)
			{
				if (isCua[k] && betAll[k] > 0L)
				{
					chiaDeuTien(listCua[k], betMe[k], betAll[k]);
				}
			}
		}
		goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
		GameObject textChat = goGheMe.GetComponent<playView>().textChat;
		if (subMoney != 0)
		{
			goGheMe.GetComponent<playView>().setTextChat(convertMoneyNew(subMoney + string.Empty) + " V");
			if (subMoney < 0)
			{
				textChat.GetComponent<UILabel>().gradientTop = new Color32(0, 0, 0, byte.MaxValue);
				textChat.GetComponent<UILabel>().gradientBottom = new Color32(184, 184, 184, byte.MaxValue);
			}
			else
			{
				textChat.GetComponent<UILabel>().gradientTop = new Color32(137, 12, 11, byte.MaxValue);
				textChat.GetComponent<UILabel>().gradientBottom = new Color32(byte.MaxValue, 62, 86, byte.MaxValue);
			}
			textChat.transform.localPosition = new Vector3(textChat.transform.localPosition.x, -90f, 0f);
			textChat.GetComponent<UILabel>().alpha = 0.5f;
			TweenAlpha.Begin(textChat, 2f, 1f);
			TweenPosition.Begin(textChat, 2f, new Vector3(textChat.transform.localPosition.x, 60f, 0f));
		}
	}

	/// <summary>
	/// String overload: adds comma groups plus " V", with no rounding and no side effects.
	/// "1234567" gives "1,234,567 V" and "5" gives "5 V"; empty input comes back empty.
	/// </summary>
	private string convertMoney(string value)
	{
		if (!value.Equals(string.Empty))
		{
			string text = Convert.ToInt64(value).ToString("0,0", CultureInfo.InvariantCulture);
			if (text.Length == 2)
			{
				text = string.Concat(Convert.ToInt32(text), string.Empty);
			}
			return text + " V";
		}
		return value;
	}

	/// <summary>
	/// Adds the object to the pool list without moving it under goPool.
	/// </summary>
	private void addObject2Pool(GameObject goChild)
	{
		poolList.Add(goChild);
	}

	/// <summary>
	/// Reparents now but writes the local position one frame later. A position set right after this
	/// call therefore lasts only until the coroutine runs.
	/// </summary>
	private void moveChild2Parent(GameObject goChild, GameObject goParent, Vector3 pos)
	{
		StartCoroutine(setPositionAgain(goChild, pos));
		goChild.gameObject.transform.parent = goParent.transform;
	}

	private IEnumerator setPositionAgain(GameObject gochild, Vector3 pos)
	{
		yield return null;
		gochild.transform.localPosition = pos;
	}

	/// <summary>
	/// Takes the oldest pooled chip, or returns null when the pool is empty, in which case callers
	/// instantiate a new one.
	/// </summary>
	private GameObject useObjectInPool()
	{
		if (poolList.Count > 0)
		{
			GameObject result = poolList[0];
			poolList.RemoveAt(0);
			return result;
		}
		return null;
	}

	/// <summary>
	/// Makes the chip available again at once and parks it under goPool at the origin on the next
	/// frame.
	/// </summary>
	private void returnPool(GameObject goChild)
	{
		poolList.Add(goChild);
		moveChild2Parent(goChild, goPool, new Vector3(0f, 0f, 0f));
	}

	private void addPool()
	{
		goPool.transform.parent = goPool.transform;
	}

	/// <summary>
	/// Splits a winning slot's chips: the first me * chips / total go to the local seat and the
	/// rest to goMomeyOther. With me 1000, total 4000 and 10 chips, 2 go to the seat and 8 go away.
	/// A zero total moves nothing.
	/// </summary>
	private void chiaDeuTien(GameObject goGoGo, long me, long total)
	{
		if (total > 0)
		{
			int totalItem = goGoGo.transform.childCount - 3;
			int numberBack = (int)me * totalItem / (int)total;
			int numberEnd = 0;
			foreach (Transform child in goGoGo.transform)
			{
				if (!child.gameObject.name.Equals("total") && !child.gameObject.name.Equals("userTotal") && !child.gameObject.name.Equals("name"))
				{
					if (numberEnd < numberBack)
					{
						MoveMoney_FromCua(goGoGo, child.gameObject, 1);
					}
					else
					{
						MoveMoney_FromCua(goGoGo, child.gameObject, 2);
					}
					numberEnd++;
				}
			}
		}
	}

	/// <summary>
	/// Runs when the lid tween ends: it hides the lid by setting its alpha to 0 and starts the
	/// plate zoom.
	/// </summary>
	private void moveFinish()
	{
		Util.Log("pham duc");
		goBat.GetComponent<UISprite>().alpha = 0f;
		ZoomInDia();
	}

	/// <summary>
	/// Reuses the plate's TweenScale, which SocLo had set to loop, as a single 2 s zoom from 0.8 to
	/// 1.
	/// </summary>
	private void ZoomInDia()
	{
		goBatDia.GetComponent<TweenScale>().enabled = true;
		goBatDia.GetComponent<TweenScale>().from = new Vector3(0.8f, 0.8f, 1f);
		goBatDia.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
		goBatDia.GetComponent<TweenScale>().style = UITweener.Style.Once;
		goBatDia.GetComponent<TweenScale>().duration = 2f;
	}

	/// <summary>
	/// Puts the plate back at scale 0.8 and the lid back at the origin with scale 1.
	/// </summary>
	private void resetBatDia()
	{
		goBatDia.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		goBat.transform.localPosition = new Vector3(0f, 0f, 0f);
		goBat.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Clears the per-slot stakes and flags, blocks replay until betting opens, and hides the sell
	/// and buy buttons. It returns every chip beyond the three label children to the pool; because
	/// returnPool reparents at once, child 3 is a different chip each pass and the while loop ends.
	/// It then restores the plate and lid, and sends a quit if auto-quit is on.
	/// </summary>
	public void ResetGame()
	{
		for (int j = 1; j < 32; j++)
		{
			betAll[j] = 0L;
			betMe[j] = 0L;
			isCua[j] = false;
		}
		isDatLai = true;
		_btnBanCuaChan.SetActive(false);
		_btnBanCuaLe.SetActive(false);
		goMuaChan.SetActive(false);
		goMuaLe.SetActive(false);
		for (int k = 1; k < 32; k++)
		{
			while (listCua[k].transform.childCount > 3)
			{
				returnPool(listCua[k].transform.GetChild(3).gameObject);
			}
		}
		resetBatDia();
		goBatDia.GetComponent<TweenScale>().enabled = false;
		goBatDia.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		goBat.transform.localPosition = new Vector3(0f, 0f, 0f);
		goBat.GetComponent<UISprite>().alpha = 1f;
		goBat.transform.localScale = new Vector3(1f, 1f, 1f);
		if (isTudongthoat)
		{
			quytGame();
			return;
		}
	}

	/// <summary>
	/// Starts a 3 s shake: a random turn of 0 to 359 degrees and a looping y-scale pulse between
	/// 0.75 and 0.85 every 0.1 s. Update stops the shake, and MoBat undoes the rotation.
	/// </summary>
	public void SocLo()
	{
		foreach (Transform item in goBatDia.transform)
		{
			string name = item.gameObject.name;
			Vector3 vector = item.localPosition;
			Debug.Log(name + vector.ToString());
		}
		isSoc = true;
		timeSoc = 3f;
		goBatDia.GetComponent<TweenScale>().enabled = true;
		goBatDia.transform.Rotate(new Vector3(0f, 0f, UnityEngine.Random.Range(0, 360)));
		goBatDia.GetComponent<TweenScale>().from = new Vector3(0.8f, 0.75f, 1f);
		goBatDia.GetComponent<TweenScale>().to = new Vector3(0.8f, 0.85f, 1f);
		goBatDia.GetComponent<TweenScale>().style = UITweener.Style.Loop;
		goBatDia.GetComponent<TweenScale>().duration = 0.1f;
	}

	/// <summary>
	/// Sets the three dice sprites from the result, so a 4 shows "gp_xx4"; listHat needs three
	/// entries.
	/// </summary>
	private void OrderHat(int numHatWhite, int[] xiNgau)
	{
		List<Vector3> list = new List<Vector3>();
		list.Add(new Vector3(-4f, 9f, 0f));
		list.Add(new Vector3(26f, 33f, 0f));
		list.Add(new Vector3(-9f, 40f, 0f));
		list.Add(new Vector3(-35f, 22f, 0f));
		list.Add(new Vector3(34f, 7f, 0f));
		list.Add(new Vector3(19f, -19f, 0f));
		list.Add(new Vector3(-16f, -16f, 0f));
		list.Add(new Vector3(0f, -40f, 0f));
		List<Vector3> list2 = list;
		for (int j = 0; j < 3; j++)
		{
			listHat[j].GetComponent<UISprite>().spriteName = "gp_xx" + xiNgau[j];
		}
	}

	/// <summary>
	/// 0 and 1 pick goChan and goLe, 2 to 4 pick goPhu1 to goPhu3, and any other value picks
	/// goPhu4.
	/// </summary>
	private GameObject GetTypeCua(int typeCua)
	{
		return (typeCua == 0) ? goChan : ((typeCua == 1) ? goLe : ((typeCua == 2) ? goPhu1 : ((typeCua == 3) ? goPhu2 : ((typeCua == 4) ? goPhu3 : goPhu4))));
	}

	/// <summary>
	/// 0 to 2 pick their own chip button; any other value, including 4, picks goMomey4.
	/// </summary>
	private GameObject GetTypeMoney(int typeMoney)
	{
		return (typeMoney == 0) ? goMomey1 : ((typeMoney == 1) ? goMomey2 : ((typeMoney == 2) ? goMomey3 : goMomey4));
	}

	/// <summary>
	/// 1 to 4 pick gp_xeng2 to gp_xeng5; 0 and any other value give gp_xeng1.
	/// </summary>
	private string GetNameMoney(int typeMoney)
	{
		string result = "gp_xeng1";
		if (typeMoney == 1)
		{
			result = "gp_xeng2";
		}
		else if (typeMoney == 2)
		{
			result = "gp_xeng3";
		}
		else if (typeMoney == 3)
		{
			result = "gp_xeng4";
		}
		else if (typeMoney == 4)
		{
			result = "gp_xeng5";
		}
		return result;
	}

	/// <summary>
	/// Tweens a chip over 0.4 s by the offset from its slot to the local seat when the user is
	/// banker, or to goNhaCai otherwise. The chip returns to the pool 2 s later.
	/// </summary>
	private void MoveMoneyToMain(GameObject goMoneyFrom, GameObject xeng, bool isMe)
	{
		if (isMain)
		{
			Util.Log("CHUYEN TIEN VE TÔI");
			goTo = goGheMe;
		}
		else
		{
			Util.Log("CHUYEN TIEN VE NHA CAI");
			goTo = goNhaCai;
		}
		TweenPosition.Begin(xeng, 0.4f, goTo.transform.localPosition - goMoneyFrom.transform.localPosition);
		TuTimer.instance(xeng).Begin(2f);
		xeng.GetComponent<TuTimer>().onFinish += onFinishMoveMoneyToMainItem;
	}

	/// <summary>
	/// typeTo 1 sends the chip to the local seat, 2 to goMomeyOther and 3 to goNhaCai; any other
	/// value reuses the previous goToDich. The chip returns to the pool after 1.5 s.
	/// </summary>
	private void MoveMoney_FromCua(GameObject goMoneyFrom, GameObject xeng, int typeTo)
	{
		if (typeTo == 1)
		{
			goToDich = goGheMe;
		}
		else if (typeTo == 2)
		{
			goToDich = goMomeyOther;
		}
		else if (typeTo == 3)
		{
			goToDich = goNhaCai;
		}
		TweenPosition.Begin(xeng, 0.4f, goToDich.transform.localPosition - goMoneyFrom.transform.localPosition);
		TuTimer.instance(xeng).Begin(1.5f);
		xeng.GetComponent<TuTimer>().onFinish += onFinishMoveXengFromCua;
	}

	/// <summary>
	/// When the user is banker the chip goes to goMomeyOther, otherwise to the local seat. The chip
	/// returns to the pool after 2.5 s.
	/// </summary>
	private void MoveMoneyFromCuaToMe(GameObject goMoneyFrom, GameObject xeng, bool isMe)
	{
		if (isMain)
		{
			goToDich = goMomeyOther;
		}
		else
		{
			goToDich = goGheMe;
		}
		TweenPosition.Begin(xeng, 0.4f, goToDich.transform.localPosition - goMoneyFrom.transform.localPosition);
		TuTimer.instance(xeng).Begin(2.5f);
		xeng.GetComponent<TuTimer>().onFinish += onFinishMoveXengToMe;
	}

	/// <summary>
	/// Each completion handler unhooks itself first, so a chip reused from the pool does not carry
	/// an old handler into its next move.
	/// </summary>
	private void onFinishMoveXengFromCua(float time, GameObject goXeng)
	{
		goXeng.GetComponent<TuTimer>().onFinish -= onFinishMoveXengFromCua;
		returnPool(goXeng);
	}

	private void onFinishMoveXengToMe(float time, GameObject goXeng)
	{
		goXeng.GetComponent<TuTimer>().onFinish -= onFinishMoveXengToMe;
		returnPool(goXeng);
	}

	private void onFinishMoveMoneyToMainItem(float time, GameObject goXeng)
	{
		goXeng.GetComponent<TuTimer>().onFinish -= onFinishMoveMoneyToMainItem;
		returnPool(goXeng);
	}

	/// <summary>
	/// Flies one chip into slot typeCua with a random start delay of 0 to 3 s, so a burst from
	/// onDatCuocByOther arrives staggered. A new chip starts at the source's local position. Slots
	/// 28 and 29 aim at the slot's vertical centre; the others aim a fifth of the slot's height
	/// lower.
	/// </summary>
	private void MoveMoney_ToCua_Tuyen(int typeCua, int typeMoney, int typeFrom)
	{
		GameObject goCua = listCua[typeCua];
		GameObject xeng = useObjectInPool();
		bool isCreat = false;
		if (xeng == null)
		{
			isCreat = true;
			xeng = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("xeng"));
			xeng.transform.parent = goCua.transform;
		}
		xeng.GetComponent<UISprite>().spriteName = GetNameMoney(typeMoney);
		xeng.GetComponent<UIWidget>().width = 50;
		xeng.GetComponent<UIWidget>().height = 50;
		// Depth grows with the slot's child count, so each new chip draws above the earlier ones.
		xeng.GetComponent<UISprite>().depth = goCua.transform.childCount + 10;
		GameObject goFrom;
		// typeFrom 0 starts at the chip button, 1 at the local seat, 2 at goMomeyOther, and
		// anything else at goNhaCai.
		if (typeFrom == 0)
		{
			goFrom = GetTypeMoney(typeMoney);
		}
		else if (typeFrom == 1)
		{
			goFrom = goGheMe;
		}
		else if (typeFrom == 2)
		{
			goFrom = goMomeyOther;
		}
		else
		{
			goFrom = goNhaCai;
		}
		if (isCreat)
		{
			Vector3 localPosition = goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(localPosition.x, localPosition.y, 0f);
		}
		else
		{
			moveChild2Parent(xeng, goCua, new Vector3(0f, 0f, 0f));
			Vector3 localPosition = goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(localPosition.x, localPosition.y, 0f);
		}
		Debug.Log("xeng >>>" + goFrom.name);
		Vector3 position;
		if (typeCua == 0 || typeCua == 1)
		{
			position = new Vector3(UnityEngine.Random.Range(-30, -30), UnityEngine.Random.Range(-30, -30), 0f);
		}
		else
		{
			position = new Vector3(UnityEngine.Random.Range(-30, -30), UnityEngine.Random.Range(-30, -30), 0f);
		}
		if (typeCua == 28 || typeCua == 29)
		{
			TweenPosition.Begin(xeng, 0.4f, new Vector3(goCua.transform.position.x - goCua.transform.GetComponent<UISprite>().width / 3, goCua.transform.position.y, 0f));
		}
		else
		{
			TweenPosition.Begin(xeng, 0.4f, new Vector3(goCua.transform.position.x - goCua.transform.GetComponent<UISprite>().width / 3, goCua.transform.position.y - goCua.transform.GetComponent<UISprite>().height / 5, 0f));
		}
		float delay = UnityEngine.Random.Range(0f, 3f);
		xeng.GetComponent<TweenPosition>().delay = delay;
	}

	/// <summary>
	/// Flies one chip into slot typeCua and plays a sound if enabled. The start is the source
	/// position relative to the slot: source (0,-300) and slot (100,50) give a start of
	/// (-100,-350). typeFrom 11 starts from goPositionGheCuoc, so that field must be set first.
	/// </summary>
	private void MoveMoney_ToCua(int typeCua, int typeMoney, int typeFrom)
	{
		GameObject goCua = listCua[typeCua];
		GameObject xeng = useObjectInPool();
		bool isCreat = false;
		if (xeng == null)
		{
			isCreat = true;
			xeng = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("xeng"));
			xeng.transform.parent = goCua.transform;
		}
		if (Save.isSound)
		{
			goMomey1.GetComponent<AudioSource>().Play();
		}
		xeng.transform.parent = goCua.transform;
		xeng.GetComponent<UISprite>().spriteName = GetNameMoney(typeMoney);
		xeng.GetComponent<UIWidget>().width = 50;
		xeng.GetComponent<UIWidget>().height = 50;
		xeng.GetComponent<UISprite>().depth = goCua.transform.childCount + 10;
		GameObject goFrom;
		if (typeFrom == 0)
		{
			goFrom = GetTypeMoney(typeMoney);
		}
		else if (typeFrom == 1)
		{
			goFrom = goGheMe;
		}
		else if (typeFrom == 2)
		{
			goFrom = goMomeyOther;
		}
		else if (typeFrom == 11)
		{
			goFrom = goPositionGheCuoc;
		}
		else
		{
			goFrom = goNhaCai;
		}
		if (isCreat)
		{
			Vector3 localPosition = goCua.transform.localPosition - goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(0f - localPosition.x, 0f - localPosition.y, 0f);
		}
		else
		{
			// For a pooled chip, the deferred write in moveChild2Parent places it at (0,-6000) one
			// frame later.
			moveChild2Parent(xeng, goCua, new Vector3(0f, -6000f, 0f));
			Vector3 localPosition = goCua.transform.localPosition - goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(0f - localPosition.x, 0f - localPosition.y, 0f);
		}
		Vector3 position;
		if (typeCua == 0 || typeCua == 1)
		{
			position = new Vector3(UnityEngine.Random.Range(-30, -30), UnityEngine.Random.Range(-30, -30), 0f);
		}
		else
		{
			position = new Vector3(UnityEngine.Random.Range(-30, -30), UnityEngine.Random.Range(-30, -30), 0f);
		}
		// Slots 28 and 29 aim at the slot's vertical centre; the others aim lower by height/3.5
		// minus 5.
		if (typeCua == 28 || typeCua == 29)
		{
			TweenPosition.Begin(xeng, 0.4f, new Vector3(goCua.transform.position.x - goCua.transform.GetComponent<UISprite>().width / 3 + 10f, goCua.transform.position.y, 0f));
		}
		else
		{
			TweenPosition.Begin(xeng, 0.4f, new Vector3(goCua.transform.position.x - goCua.transform.GetComponent<UISprite>().width / 2 + 10f, goCua.transform.position.y - goCua.transform.GetComponent<UISprite>().height / 3.5f + 5f, 0f));
		}
	}

	/// <summary>
	/// Moves a chip onto the GetTypeCua target at scale 0.3. The start is the chip button when
	/// isMe, otherwise the local seat when the user is banker, otherwise goNhaCai when isNhacai,
	/// and otherwise goMomeyOther.
	/// </summary>
	private void MoveMoneyBet(int typeCua, int typeMoney, bool isMe, bool isNhacai)
	{
		GameObject goCua = GetTypeCua(typeCua);
		GameObject xeng = useObjectInPool();
		bool isCreat = false;
		if (xeng == null)
		{
			isCreat = true;
			xeng = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("xeng"));
			xeng.transform.parent = goCua.transform;
		}
		xeng.GetComponent<UISprite>().spriteName = GetNameMoney(typeMoney);
		xeng.transform.parent = goCua.transform;
		xeng.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
		xeng.GetComponent<UIWidget>().width = 50;
		xeng.GetComponent<UIWidget>().height = 50;
		xeng.GetComponent<UISprite>().depth = goCua.transform.childCount + 10;
		GameObject goFrom;
		if (isMe)
		{
			goFrom = GetTypeMoney(typeMoney);
		}
		else if (isMain)
		{
			goFrom = goGheMe;
		}
		else if (isNhacai)
		{
			Util.Log("CHUYEN TU NHA CAI");
			goFrom = goNhaCai;
		}
		else
		{
			goFrom = goMomeyOther;
		}
		if (isCreat)
		{
			Vector3 localPosition = goCua.transform.localPosition - goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(0f - localPosition.x, 0f - localPosition.y, 0f);
		}
		else
		{
			moveChild2Parent(xeng, goCua, new Vector3(0f, 0f, 0f));
			Vector3 localPosition = goCua.transform.localPosition - goFrom.transform.localPosition;
			xeng.transform.localPosition = new Vector3(0f - localPosition.x, 0f - localPosition.y, 0f);
		}
		Vector3 position;
		if (typeCua == 0 || typeCua == 1)
		{
			position = new Vector3(UnityEngine.Random.Range(-30, -30), UnityEngine.Random.Range(-30, -30), 0f);
		}
		else
		{
			position = new Vector3(UnityEngine.Random.Range(-30, -30), UnityEngine.Random.Range(-30, -30), 0f);
		}
		if (typeCua == 28 || typeCua == 29)
		{
			TweenPosition.Begin(xeng, 0.4f, new Vector3(goCua.transform.position.x - goCua.transform.GetComponent<UISprite>().width / 3, goCua.transform.position.y, 0f));
		}
		else
		{
			TweenPosition.Begin(xeng, 0.4f, new Vector3(goCua.transform.position.x - goCua.transform.GetComponent<UISprite>().width / 3, goCua.transform.position.y - goCua.transform.GetComponent<UISprite>().height / 3, 0f));
		}
	}

	/// <summary>
	/// Each of the first four selectors sets typeMoney, moves goOverPot onto its button and
	/// refreshes the highlight; selectMoney5 only sets the index.
	/// </summary>
	public void selectMoney1()
	{
		typeMoney = 0;
		goOverPot.transform.localPosition = goMomey1.transform.localPosition;
		changeImageMoneySelect();
	}

	public void selectMoney2()
	{
		typeMoney = 1;
		goOverPot.transform.localPosition = goMomey2.transform.localPosition;
		changeImageMoneySelect();
	}

	public void selectMoney3()
	{
		typeMoney = 2;
		goOverPot.transform.localPosition = goMomey3.transform.localPosition;
		changeImageMoneySelect();
	}

	public void selectMoney4()
	{
		typeMoney = 3;
		goOverPot.transform.localPosition = goMomey4.transform.localPosition;
		changeImageMoneySelect();
	}

	public void selectMoney5()
	{
		typeMoney = 4;
	}

	/// <summary>
	/// Shows loading and asks to leave the table; onQuitGame picks the next scene from the reply.
	/// </summary>
	public void quytGame()
	{
		goQuitGame.SetActive(false);
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitGameXocdia(GameInfo.zoneID, GameInfo.roomID));
	}

	/// <summary>
	/// A cancel is only sent once isDatCuoc is true, which happens 3 s after a confirmed own bet.
	/// </summary>
	public void clickHuyCuoc()
	{
		if (isDatCuoc)
		{
			PelviRexLoadView.instance.showLoading();
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.huyCuocXocDia(GameInfo.zoneID, GameInfo.roomID));
		}
		else
		{
			PelviRexMess.instance.setText("Bạn chưa đặt cược.");
		}
	}

	/// <summary>
	/// Replays last round's own stakes with one request per slot that had a stake. It runs only
	/// when no bet is confirmed yet and no replay has run. The chips fly at once: betOld 5000 with
	/// rangeBetting[2] 1000 gives 5 chips, drawn at random from sprites 0 to 2, and one request for
	/// 5000.
	/// </summary>
	public void clickDatlai()
	{
		Util.Log("CLICK DAT LAI");
		if (!isDatCuoc)
		{
			if (!isDatLai)
			{
				Util.Log("CO DAT zzzzzzzzzzzzzzzzz");
				for (int j = 1; j < 32; j++)
				{
					if (betOld[j] > 0)
					{
						Util.Log("CO DAT !!!!");
						int numberXeng = (int)betOld[j] / GameInfo.rangeBetting[2];
						for (int k = 0; k < numberXeng; k++)
						{
							MoveMoney_ToCua(j, UnityEngine.Random.Range(0, 3), 0);
						}
						goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.datCuocXocDia(GameInfo.zoneID, GameInfo.roomID, new int[2]
						{
							j,
							(int)betOld[j]
						}));
					}
				}
				// Set even when no slot had a stake, so the button works only once per betting
				// window.
				isDatLai = true;
			}
			else
			{
				PelviRexMess.instance.setText("Bạn chưa đặt được mức cược trước đó");
			}
		}
		else
		{
			PelviRexMess.instance.setText("Bạn đã đặt cược rồi.");
		}
	}

	public void clickXinCai()
	{
		Util.Log("CLICK XIN CAI");
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.xinCaiXocDia(GameInfo.zoneID, GameInfo.roomID));
	}

	public void clickHuyCai()
	{
		Util.Log("CLICK HUY CAI");
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.huyCaiXocDia(GameInfo.zoneID, GameInfo.roomID));
	}

	/// <summary>
	/// Opens the sell panel for side 1, with the slider running up to even. The label call uses the
	/// float overload after resetSlider, so moneyBetGame becomes the rounded even amount, and
	/// sendBanCua sends that amount unless the slider changes afterwards.
	/// </summary>
	public void clickBanCuaChan()
	{
		Util.Log("CLICK BAN CUA " + even);
		maxMoneyBet = even;
		resetSlider();
		transfer[0] = 1;
		ten_Cua = "Bán cửa chẵn";
		goBanCua.SetActive(true);
		lbTongcuoc.text = convertMoney(maxMoneyBet);
	}

	/// <summary>
	/// Does the same as clickBanCuaChan for side 2, with odd as the cap.
	/// </summary>
	public void clickBanCuaLe()
	{
		Util.Log("CLICK BAN CUA " + even);
		transfer[0] = 2;
		maxMoneyBet = odd;
		resetSlider();
		ten_Cua = "Bán cửa lẻ";
		goBanCua.SetActive(true);
		lbTongcuoc.text = convertMoney(maxMoneyBet);
	}

	/// <summary>
	/// Casts moneyBetGame to int, dropping any fraction, and sends the side and the amount.
	/// </summary>
	public void sendBanCua()
	{
		transfer[1] = (int)moneyBetGame;
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.banCuaXocDia(GameInfo.zoneID, GameInfo.roomID, transfer));
		goBanCua.SetActive(false);
	}

	public void sendMuaCua()
	{
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.muaCuaXocDia(GameInfo.zoneID, GameInfo.roomID));
	}

	/// <summary>
	/// While shaking, it vibrates every frame if vibration is enabled and counts timeSoc down. At
	/// zero it stops the plate tween and restores its scale.
	/// </summary>
	private void Update()
	{
		if (isSoc)
		{
			if (Save.isVibrate)
			{
				Handheld.Vibrate();
			}
			timeSoc -= Time.deltaTime;
			if (timeSoc <= 0f)
			{
				isSoc = false;
				resetBatDia();
				goBatDia.GetComponent<TweenScale>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Rewrites the balance label every frame from User.money through the string overload, which
	/// leaves moneyBetGame alone. Any other text put on that label lasts only one frame.
	/// </summary>
	private void LateUpdate()
	{
		goGheMe.GetComponent<playView>().money.text = convertMoney(User.money);
	}

	/// <summary>
	/// The banker gets only the cancel-banker button; other players get the replay and cancel-bet
	/// buttons. The sell and buy buttons start hidden either way and are shown in S_WAIT_RESULT.
	/// </summary>
	private void setVisibleButton(bool isCai)
	{
		if (isCai)
		{
			_btnHuyCai.SetActive(true);
			_btnBanCuaChan.SetActive(false);
			_btnBanCuaLe.SetActive(false);
			_btnDatLai.SetActive(false);
			_btnHuyCuoc.SetActive(false);
			goMuaChan.SetActive(false);
			goMuaLe.SetActive(false);
		}
		else
		{
			_btnHuyCai.SetActive(false);
			_btnBanCuaChan.SetActive(false);
			_btnBanCuaLe.SetActive(false);
			goMuaChan.SetActive(false);
			goMuaLe.SetActive(false);
			_btnDatLai.SetActive(true);
			_btnHuyCuoc.SetActive(true);
		}
	}

	public void showHuongdan(GameObject go)
	{
		go.SetActive(true);
	}

	public void SendUserInfo()
	{
		Util.Log("CLICK SendUserInfo ");
		UserInfoVC.instance.setShow(base.gameObject);
	}

	public void Close(GameObject go)
	{
		go.SetActive(false);
	}

	public void clickQuitGame()
	{
		Util.Log("click Quit Game ");
		goQuitGame.SetActive(true);
	}

	/// <summary>
	/// Toggles auto-quit and its sprite; ResetGame sends the quit at the next round start.
	/// </summary>
	public void autoOut()
	{
		isTudongthoat = !isTudongthoat;
		btnAuto.GetComponent<UIButton>().normalSprite = ((!isTudongthoat) ? "pp_thoat_auto_off" : "pp_thoat_auto_on");
	}

	/// <summary>
	/// Requests the user list; the panel appears when the user-list command arrives.
	/// </summary>
	public void clickUserOther()
	{
		Util.Log("clickUserOther");
		PelviRexLoadView.instance.showLoading();
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserXocDia(GameInfo.zoneID, GameInfo.roomID));
	}

	public void showBuyGold()
	{
		PelviRexNapThe.instance.setShow();
	}

	/// <summary>
	/// Sends the input text as chat type 1. The box is cleared when a listed chat message comes
	/// back on command 100.
	/// </summary>
	public void clickSendContent()
	{
		goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.senChatXocDia(GameInfo.zoneID, GameInfo.roomID, 1, tfContentChat.GetComponent<UIInput>().value));
	}

	public void clickChat()
	{
		Util.Log("clickChat");
		goChatText.SetActive(true);
	}

	public void clickSmile()
	{
		Util.Log("clickSmile");
	}

	public void clickHelp()
	{
		Util.Log("clickHelp ");
		gO_Help.SetActive(true);
	}

	/// <summary>
	/// Unhooks both socket handlers. The null check covers a view destroyed before inItUI found the
	/// socket.
	/// </summary>
	private void OnDestroy()
	{
		if (goSocket != null)
		{
			goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
			goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
		}
	}
}
