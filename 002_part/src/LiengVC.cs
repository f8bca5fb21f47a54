/*
 * Drives one Liêng card table scene. After setup it waits one second and then deals face-down
 * hands to opponents who are already playing. From then on it reacts to server plugin messages
 * that deal cards, reveal hands, show bets, track the room's players and end matches. Players in
 * _arrPlayers are mapped onto the arrPlayerView seats by fillPosition so the local user sits at
 * index 0, and most handlers find a seat by uuid with getGheFromName and drive its playView and
 * TUPhom hand. A countdown started by onGetPokerLieng runs down in Update, and both onMatchEnd and
 * onResetMatch check the auto-quit flag to leave the table.
 */
using System.Collections;
using System.Collections.Generic;
using Electrotank.Electroserver5.Api;
using UnityEngine;

/// <summary>
/// Table view for Liêng. It subscribes to PelviRexSocket events in Start and removes them in
/// OnDestroy. Plugin messages from "NodePlugin" are routed by their "cmd" value through
/// handleBaCay.
/// </summary>
public class LiengVC : MonoBehaviour
{
    /// <summary>
    /// Players of this table as the scene sees them. It is assigned from GameInfo.arrPlayer by
    /// reference, so joins and leaves handled here also change that shared list until it is
    /// replaced.
    /// </summary>
    private List<Player> _arrPlayers;

    /// <summary>
    /// Seat views indexed by Player.positionNew. After fillPosition, index 0 is the local user's
    /// seat and the others follow in server order.
    /// </summary>
    public GameObject[] arrPlayerView;
    /// <summary>
    /// Current bet chosen with tangTien and giamTien. It only takes 1, 2, 3 or 5 times
    /// _betBaseMoney and goes back to the base at match end.
    /// </summary>
    private long moneyBet;
    private bool isTudongthoat;
    private string banker = string.Empty;
    private bool isPlaying;
    public GameObject btnAuto;
    private GameObject goSocket;
    public GameObject goQuitGame;
    public GameObject goUserInfor;
    public GameObject mePhom;
    public GameObject goKetQuaVIew;
    public GameObject btn_LatBai;
    public long _betBaseMoney;
    private long moneyMin;
    public GameObject goClock;
    public UILabel lblClock;
    private bool isEnbleKCVsDD;
    /// <summary>
    /// Seconds left until the next one-second tick of the countdown in Update.
    /// </summary>
    private float intevalTime = 1;
    /// <summary>
    /// Night-bet requests received with status 0 in onDiDemSuccess.
    /// </summary>
    private List<EsObject> listDiDem;
    public GameObject title;
    public GameObject gameState;
    private int myPositon;
    private bool isActiveClock;
    /// <summary>
    /// Whole seconds shown on lblClock while isActiveClock is set.
    /// </summary>
    private float timeClock;
    /// <summary>
    /// Scratch list built by onUpdateGame and then published to GameInfo.arrPlayer.
    /// </summary>
    private List<Player> arrPlayer;
    void Start()
    {
        // Setup is skipped while a level is still loading. In that case goSocket stays null and
        // OnDestroy has no handlers to remove.
        if (!Application.isLoadingLevel)
        {
            PelviRexLoadView.instance.hiddenLoading();
            listDiDem = new List<EsObject>();
            _betBaseMoney = GameInfo.minbet;
            Debug.Log("so tien la " + _betBaseMoney.ToString());
            goUserInfor.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            goUserInfor.SetActive(false);
            // The quit confirmation panel is moved under this object at its origin with unit scale
            // and kept hidden until clickQuitGame shows it.
            goQuitGame.transform.parent = gameObject.transform;
            goQuitGame.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            goQuitGame.transform.localScale = new Vector3(1, 1, 1);
            goQuitGame.SetActive(false);
            // The socket object is found by name, so the scene needs a persistent object called
            // "PelviRexSocket" or the next line throws.
            goSocket = GameObject.Find("PelviRexSocket");
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += onPrivateMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent += onPublicMessageEvent;
            _arrPlayers = GameInfo.arrPlayer;
            // Seats are filled before inItUI and before the per-seat panels are hidden, so every
            // seat view already has its player when the table first draws.
            fillPosition();
            inItUI();
            btn_LatBai.SetActive(false);
            moneyBet = _betBaseMoney;
            foreach (var item in arrPlayerView)
            {
                item.GetComponent<playView>().goMoneyBet.SetActive(false);
                item.GetComponent<playView>().rankOfHand.SetActive(false);
            }
        }
        Util.Log("GAME STATE TRONG GAME LA " + GameInfo.gameState);
        // Starts a one-second timer on this object. When it finishes, onFinishChiaBai deals hands
        // for a game that is already running.
        TuTimer.instance(this.gameObject).Begin(1f);
        this.gameObject.GetComponent<TuTimer>().onFinish += onFinishChiaBai;
    }


    void onFinishChiaBai(float timeDiff, GameObject goParent)
    {
        // The handler removes itself first, so the late-join deal runs only once per scene.
        this.gameObject.GetComponent<TuTimer>().onFinish -= onFinishChiaBai;
        // GameInfo.gameState holds the table's state text. Only the running and finishing states
        // get hands dealt to seats of players marked isPlayingPlayer.
        if (GameInfo.gameState.Equals("Bàn đang chơi.") | GameInfo.gameState.Equals("Bàn chơi đang kết thúc."))
        {
            Util.Log("RUN CHIA BAI DA CO CHO THANG KHAC ");

            foreach (Player p in _arrPlayers)
            {
                if (!p.uuid.Equals(User.uuid))
                {
                    GameObject currentGhe = getGheFromName(p.uuid);
                    if (currentGhe != null && p.isPlayingPlayer)
                    {
                        GameObject ghe = getGheFromName(p.uuid);
                        // A fixed three-entry array sets how many cards are dealt to an opponent's
                        // seat. The real card values are written to arrCardNuberBaCay later, by
                        // onLatBatSucccess or onMatchEnd, before latbaiAll reveals them.
                        int[] arr = new int[3] { 1, 2, 3 };
                        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = arr;
                        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = true;
                        currentGhe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().isMauBinh = true;
                        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCard();
                        if (ghe != null)
                        {
                            ghe.GetComponent<playView>().hideRankOfHand();
                        }
                    }
                }
            }
        }
        else
        {
            Util.Log("KHONG CHIA BAI NHE");
        }
    }

    public void inItUI()
    {
        // Attaches the shared message view and loading view to this object so they draw over the
        // table.
        PelviRexMess.instance.addTo(gameObject);
        PelviRexLoadView.instance.addTo(gameObject);
        goClock.SetActive(false);
        title.GetComponent<UILabel>().text = "Liêng_" + GameInfo.name_banchoi_select;
        gameState.GetComponent<UILabel>().text = string.Empty;
        // The auto-quit checkbox starts unchecked, matching isTudongthoat's default of false.
        btnAuto.GetComponent<UISprite>().spriteName = "gp_check_off";
        btnAuto.GetComponent<UIButton>().normalSprite = "gp_check_off";
    }

    /// <summary>
    /// Only shows the loading view. Any plugin message hides it again in onPluginMessageEvent.
    /// </summary>
    public void cuocLoL()
    {
        PelviRexLoadView.instance.showLoading();
    }

    public void didem()
    {

    }

    public void kecua()
    {

    }

    public void batDau()
    {
        PelviRexLoadView.instance.showLoading();
    }

    public void latBai()
    {
        // Reveals every card of the local hand.
        mePhom.GetComponent<TUPhom>().latbaiAll();
    }


    public void danhBai()
    {
        // Reads the cards chosen in the local hand and only logs them.
        int[] arrSuDung = mePhom.GetComponent<TUPhom>().getArrCardPush();
        Debug.Log("Nhung con bai danh len " + arrSuDung.ToString());
    }

    public void giamTien()
    {
        // Steps down one base unit and jumps over 4×. For example, with a base of 100: 500 goes to
        // 400, which becomes 300. Anything below the base is clamped back to 100.
        moneyBet = moneyBet - _betBaseMoney;
        if (moneyBet == 4 * _betBaseMoney)
        {
            moneyBet = 3 * _betBaseMoney;
        }
        if (moneyBet < _betBaseMoney)
        {
            moneyBet = _betBaseMoney;
        }
    }

    public void tangTien()
    {
        // Steps up one base unit and jumps over 4×. For example, with a base of 100: 300 goes to
        // 400, which becomes 500. Anything above 5× is clamped to 500.
        moneyBet = moneyBet + _betBaseMoney;
        if (moneyBet == 4 * _betBaseMoney)
        {
            moneyBet = 5 * _betBaseMoney;
        }
        if (moneyBet > _betBaseMoney * 5)
        {
            moneyBet = 5 * _betBaseMoney;
        }
    }

    public void boLuot()
    {
    }
    public void quytGame()
    {
        // The loading view stays up until the server's reply arrives. A reply with cmd 5 leads to
        // onQuitGame, which loads the room list.
        PelviRexLoadView.instance.showLoading();
         goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitGame(GameInfo.zoneID, GameInfo.roomID));
    }

    void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        Debug.Log("sadasda asda sdas" + ev.Message);
    }

    void onJoinRoomEvent(JoinRoomEvent ev)
    {
        Util.Log("onJoinRoomEvent  zoneId " + ev.ZoneId.ToString() + "roomd:" + ev.RoomId.ToString());
        GameInfo.roomID = ev.RoomId;
        GameInfo.zoneID = ev.ZoneId;
    }

    void onPublicMessageEvent(PublicMessageEvent ev)
    {
        // Chat lines are matched to seats by the sender's user name through getGheFromName, which
        // compares uuids. If no seat matches, the line is dropped.
        GameObject ghe = getGheFromName(ev.UserName);
        Debug.Log("sfhaskjfh" + ghe);
        if (ghe != null)
        {
            ghe.GetComponent<playView>().goTapChat.GetComponent<TapChat>().setText(ev.Message);
        }
    }

    void onPluginMessageEvent(PluginMessageEvent ev)
    {
        Util.Log("onPluginMessageEvent BA CAY " + ev.Parameters.ToString());
        Util.Log("PLUGIN NAME " + ev.PluginName);
        // Every plugin message hides the loading view, whatever its plugin name, before only
        // "NodePlugin" messages are routed further.
        PelviRexLoadView.instance.hiddenLoading();
        EsObject esob = ev.Parameters;
        string pluginName = ev.PluginName;
        if (pluginName.Equals("NodePlugin"))
        {
            handleBaCay(ev);
        }
    }

    void onGetPokerLieng(PluginMessageEvent ev)
    {
        isPlaying = true;
        goClock.SetActive(true);
        isActiveClock = true;
        intevalTime = 1f;
        // Key "tS" is read as milliseconds and divided as integers, so 15500 becomes 15 whole
        // seconds on the clock.
        timeClock = ev.Parameters.getInteger("tS", 0) / 1000;
        lblClock.text = timeClock.ToString();
        btn_LatBai.SetActive(true);
        foreach (Player p in _arrPlayers)
        {
            if (p.uuid.Equals(User.uuid))
            {
                // Key "20" holds the local user's own cards. They go into both arrNumberCards for
                // dealing and arrCardNuberBaCay so latBai can later reveal them.
                int[] i = ev.Parameters.getIntegerArray("20");
                mePhom.GetComponent<TUPhom>().clearTuPhom();
                mePhom.GetComponent<TUPhom>()._isBaCay = true;
                mePhom.GetComponent<TUPhom>().arrNumberCards = i;
                mePhom.GetComponent<TUPhom>().arrCardNuberBaCay = i;
                mePhom.GetComponent<TUPhom>().dealCard();

                GameObject ghe = getGheFromName(p.uuid);
                if (ghe != null)
                {
                    ghe.GetComponent<playView>().hideRankOfHand();
                }
            }
            else
            {
                // Players without a seat are skipped. Seated opponents get three face-down cards.
                GameObject ghe = getGheFromName(p.uuid);
                if (ghe == null)
                {
                    continue;
                }
                int[] arr = new int[3] { 1, 2, 3 };
                ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = arr;
                ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = true;
                ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCard();
                if (ghe != null)
                {
                    ghe.GetComponent<playView>().hideRankOfHand();
                }
            }
        }
    }

    /// <summary>
    /// Scores a three-card hand into a label. Each card value c gives rank c/4+1 (1 to 13) and suit
    /// c%4. The rank total is brought into 1 to 10, and an ace or nine of suit 3 adds a special
    /// name. The caller must pass at least three cards.
    /// </summary>
    private string tinhDiem(int[] arrCard)
    {
        string tinhDiem = string.Empty;

        // Example: card 35 gives rank 35/4+1 = 9 and suit 35%4 = 3, so a hand holding it is
        // labelled " Cửu sừng".
        int num1 = arrCard[0] / 4 + 1;
        int type1 = arrCard[0] % 4;
        int num2 = arrCard[1] / 4 + 1;
        int type2 = arrCard[1] % 4;
        int num3 = arrCard[2] / 4 + 1;
        int type3 = arrCard[2] % 4;

        // Totals of 10, 20 and 30 all end as 10, and the highest possible total, 39, ends as 9.
        int tongDiem = num1 + num2 + num3;
        // The tens are removed down to 1 to 10, so 21 becomes 1, 27 becomes 7 and 36 becomes 6.
        if (tongDiem > 30)
        {
            tongDiem -= 30;
        }
        else if (tongDiem > 20)
        {
            tongDiem -= 20;
        }
        else if (tongDiem > 10)
        {
            tongDiem -= 10;
        }
        if (((num1 == 9) && (type1 == 3)) || ((num2 == 9) && (type2 == 3)) || ((num3 == 9) && (type3 == 3)))
        {
            tinhDiem = " Cửu sừng";
        }
        // This check comes after the nine check, so a hand with both named cards gets " Át cụ".
        if (((num1 == 1) && (type1 == 3)) || ((num2 == 1) && (type2 == 3)) || ((num3 == 1) && (type3 == 3)))
        {
            tinhDiem = " Át cụ";
        }
        // A total of 1 without a special card returns " Tịt lòi" without a number in front. All
        // other cases return the number and then the label. For example, cards 0, 5, 10 give ranks
        // 1+2+3 = 6 and return "6 Điểm".
        if (tongDiem == 1 && tinhDiem.Equals(string.Empty))
        {
            tinhDiem = " Tịt lòi";
            return tinhDiem;
        }
        if (tinhDiem.Equals(string.Empty))
        {
            tinhDiem = " Điểm";
        }
        return tongDiem.ToString() + tinhDiem;
    }

    void onLatBatSucccess(PluginMessageEvent ev)
    {
        // Key "37" holds the revealed cards and key "51" the uuid of the player who flipped them.
        // The player must be seated, because the seat found from that uuid is used without a null
        // check.
        string diem = tinhDiem(ev.Parameters.getIntegerArray("37"));
        string name = ev.Parameters.getString("51");
        GameObject ghe = getGheFromName(name);
        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrCardNuberBaCay = ev.Parameters.getIntegerArray("37");
        ghe.GetComponent<playView>().lblDiem.GetComponent<UILabel>().text = diem;
        ghe.GetComponent<playView>().lblDiem.SetActive(true);
        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().latbaiAll();
        // Only the local user's own reveal hides the flip button.
        if (name.Equals(User.uuid))
        {
            btn_LatBai.SetActive(false);
        }
    }

    void onBetSuccess(PluginMessageEvent ev)
    {
        // Shows the bet amount text from key "10" on the seat of the bettor named by uuid in key
        // "51". That bettor must be seated.
        string name = ev.Parameters.getString("51");
        GameObject ghe = getGheFromName(name);
        ghe.GetComponent<playView>().lblMoneyCuoc.SetActive(true);
        ghe.GetComponent<playView>().lblMoneyCuoc.GetComponent<UILabel>().text = ev.Parameters.getString("10");
    }

    void onKeCuaSuccess(PluginMessageEvent ev)
    {
        string message = ev.Parameters.getString("74") + "ké cửa " + ev.Parameters.getString("74") + ":" + ev.Parameters.getString("25") + " Xu";
    }

    void onDiDemSuccess(PluginMessageEvent ev)
    {
        // Status 0 queues the request in listDiDem. Status 1 only builds an acceptance text, and
        // status 2 does nothing.
        int stt = ev.Parameters.getInteger("65");
        if (stt == 0)
        {
            listDiDem.Add(ev.Parameters);
        }
        else if (stt == 1)
        {
            string mess = ev.Parameters.getString("75") + "đồng ý đi đêm " + ev.Parameters.getString("25") + ":" + ev.Parameters.getString("74") + " Xu";
        }
        else if (stt == 2)
        {
        }
    }

    void onChiaChuong(PluginMessageEvent ev)
    {
        isPlaying = true;
        // Every seat's score label and hand are cleared before the single card from key "37" is
        // dealt, face handling off, to the seat named in key "51".
        foreach (var item in arrPlayerView)
        {
            item.GetComponent<playView>().lblDiem.SetActive(false);
            item.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
        }
        string name = ev.Parameters.getString("51");
        GameObject ghe = getGheFromName(name);
        int[] i = new int[1] { ev.Parameters.getInteger("37") };
        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>()._isBaCay = false;
        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrNumberCards = i;
        ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().dealCard();
    }

    void onThitGaSuccess(PluginMessageEvent ev)
    {
    }

    void onGetMucCuocKhiTaoBan(PluginMessageEvent ev)
    {
    }

    void onQuytGameBaCay(PluginMessageEvent ev)
    {
        string name = ev.Parameters.getString("51");
        // Key "51" is compared with the user name here, not the uuid. If the local user is the one
        // leaving, the scene changes to "ChonPhong".
        if (ev.Parameters.getString("51").Equals(User.userName))
        {
			Application.LoadLevel("ChonPhong");
            PelviRexLoadView.instance.showLoading();
        }
        else
        {
            foreach (Player p in _arrPlayers)
            {
                if (p.userName.Equals(name))
                {
                    // Another player's seat is emptied and its round timer set to 0. The player
                    // stays in _arrPlayers.
                    GameObject ghe = arrPlayerView[p.positionNew];
                    ghe.GetComponent<playView>().player = null;
                    ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0f;
                    break;
                }
            }
        }
    }

    IEnumerator delayjoinGame(PluginMessageEvent ev)
    {
        // Waits a hundredth of a second before sending the zone and room join built from keys "1"
        // and "2".
        yield return new WaitForSeconds(0.01f);
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
    }

    void handleBaCay(PluginMessageEvent ev)
    {
        // A missing "cmd" reads as 7777, and such messages are ignored. Key "28" is a sub-code
        // used only by the player-list case.
        int command = ev.Parameters.getInteger("cmd", 7777);
        string message = ev.Parameters.getString("28", string.Empty);
        if (command != 7777)
        {
            switch (command)
            {
                case 4:
                    PelviRexLoadView.instance.hiddenLoading();
                    onError(ev);
                    break;
                case 5:
                    onQuitGame(ev);
                    break;
                // The move to another zone and room is sent through the short delay in
                // delayjoinGame.
                case 120:
                    int zoneId = ev.Parameters.getInteger("1", 0);
                    int roomId = ev.Parameters.getInteger("2", 0);
                    int zoneIdOld = GameInfo.zoneID;
                    int roomIdOld = GameInfo.roomID;
                    StartCoroutine(delayjoinGame(ev));
                    break;
                case 121:
                    // Clears the stored previous zone and room to -1, then sends the join straight
                    // away.
                    GameInfo.zoneIDOld = -1;
                    GameInfo.roomIDOld = -1;
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0),ev.Parameters.getInteger("2", 0)));
                    break;
                case 16:
                    // Key "15" is the table state. Values 1 to 7 each set a status text. 1 also
                    // hides the clock and 2 also sends a ping to the current room. Any other value
                    // leaves the label as it was.
                    int gameStateHien = ev.Parameters.getInteger("15");
                    if (gameStateHien == 1)
                    {
                        gameState.GetComponent<UILabel>().text = "Chờ người chơi.";
                        timeClock = 1f;
                        goClock.SetActive(false);
                    }
                    else if (gameStateHien == 2)
                    {
                        gameState.GetComponent<UILabel>().text = "Chờ người chơi sẵn sàng.";
                        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
                    }
                    else if (gameStateHien == 3)
                    {
                        foreach (Player p in _arrPlayers)
                        {
                            if (p.uuid == User.uuid && p.isOwner)
                            {
                            }
                        }
                        gameState.GetComponent<UILabel>().text = "Chuẩn bị bắt đầu.";
                    }
                    else if (gameStateHien == 4)
                    {
                        gameState.GetComponent<UILabel>().text = "Bàn đang chơi.";
                    }
                    else if (gameStateHien == 5)
                    {
                        gameState.GetComponent<UILabel>().text = "Bàn chơi kết thúc.";
                    }
                    else if (gameStateHien == 6)
                    {
                        gameState.GetComponent<UILabel>().text = "Chuẩn bị chia bài";
                    }
                    else if (gameStateHien == 7)
                    {
                        gameState.GetComponent<UILabel>().text = "Chia bài.";
                    }
                    break;
                    
                case 955:
                    gameState.GetComponent<UILabel>().text = "Nặn bài đi anh em ơi.";
                    // Deals the local hand and starts the countdown.
                    onGetPokerLieng(ev);

                    break;
                case 900:
                    onMatchEnd(ev);
                    break;
                case 951:
                    Util.Log("UPDATE_GAME: cap nhat trang thai game ");
                    PelviRexLoadView.instance.hiddenLoading();
                    onUpdateGame(ev);
                    // onUpdateGame has just replaced GameInfo.arrPlayer, so the list is read back
                    // only after that call and the seats are refilled from it.
                    _arrPlayers = GameInfo.arrPlayer;
                    fillPosition();
                    break;
                case 954:
                    Util.Log("PLAYER_LIST_CHANGED: thay doi nguoi choi trong phong");
                    PelviRexLoadView.instance.hiddenLoading();

                    // Sub-codes "1" and "2" both add a player, while "3" and "4" both remove one.
                    // Other codes change nothing.
                    if (message.Equals("2"))
                    {
                        onPlayerJoinRoom(ev);
                    }
                    else if (message.Equals("1"))
                    {
                        onPlayerJoinRoom(ev);
                    }
                    else if (message.Equals("3"))
                    {
                        onPlayerLeaveRoom(ev);
                    }
                    else if (message.Equals("4"))
                    {
                        onPlayerLeaveRoom(ev);
                    }
                    break;
                case 47:
                    onUpdateMoney(ev);
                    break;
                case 1002:
                    break;
                default:
                    break;
            }
        }
    }

    void onError(PluginMessageEvent ev)
    {
        // A missing error code reads as 0. Codes with no case here show no message.
        int errorCode = ev.Parameters.getInteger("ec", 0);
        switch (errorCode)
        {
            case 10:
                PelviRexMess.instance.setText("Chỉ chủ phòng mới được  thực hiện");
                break;
            case 11:
                PelviRexMess.instance.setText("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
                break;
            case 12:
                PelviRexMess.instance.setText("Vòng mới không được bỏ lượt.");
                break;
            case 13:
                PelviRexMess.instance.setText("Không đủ người chơi để bắt đầu");
                break;
            case 14:
                PelviRexMess.instance.setText("Bàn chơi chưa sẵn sang để bắt đầu");
                break;
            case 15:
                PelviRexMess.instance.setText("Chưa đến lượt");
                break;
            case 16:
                PelviRexMess.instance.setText("Bài đánh không hợp lệ."); // bài đánh ra không hợp lệ
                break;
            case 20:
                PelviRexMess.instance.setText("Không thể ăn bài.");
                break;
            case 21:
                PelviRexMess.instance.setText("Hạ bài không hợp lệ..");
                break;
        }
    }

    void onUpdateMoney(PluginMessageEvent ev)
    {
        // Stores the new balance as the raw string from key "6".
        User.money = ev.Parameters.getString("6", string.Empty);
    }

    void onQuitGame(PluginMessageEvent ev)
    {
        Save.isBack = true;
        // Key "7" holds the room's table list. It replaces listBanTrongPhong before "SelectRoom"
        // loads. If the list is missing, the scene stays.
        GameInfo.arrPhong = ev.Parameters.getEsObjectArray("7");
        if (GameInfo.arrPhong != null)
        {
            if (GameInfo.listBanTrongPhong.Count != 0)
            {
                GameInfo.listBanTrongPhong.Clear();
            }
            foreach (EsObject esb in GameInfo.arrPhong)
            {
                GameInfo.listBanTrongPhong.Add(esb);
            }
            Application.LoadLevel("SelectRoom");
        }
    }

    /// <summary>
    /// Puts each player on a seat view so the local user always lands on index 0, rotating the
    /// others by the same offset. Example with 4 seats: if the local user has position 2, the
    /// offset is 2, so 2→0, 3→1, 0→2 and 1→3. Positions must lie in 0 to Length-1 or indexing a
    /// seat throws.
    /// </summary>
    void fillPosition()
    {
        // All seats are emptied first, so players who have left do not keep a seat.
        foreach (GameObject player in arrPlayerView)
        {
            player.GetComponent<playView>().player = null;
        }
        foreach (Player p in _arrPlayers)
        {
            p.positionNew = p.position;
        }
        foreach (Player p in _arrPlayers)
        {
            if (p.uuid.Equals(User.uuid))
            {
                myPositon = p.positionNew;
                break;
            }
        }

        // If the local user is not in the list, myPositon keeps its value from the last call. A
        // single wrap is enough because both offset and position are below Length.
        int dem = 0;
        if (myPositon != 0)
        {
            dem = arrPlayerView.Length - myPositon;
            foreach (Player p in _arrPlayers)
            {
                int tem = p.positionNew + dem;
                if (tem >= arrPlayerView.Length)
                {
                    tem = tem - arrPlayerView.Length;
                }
                p.positionNew = tem;
            }
        }
        foreach (Player p in _arrPlayers)
        {
            GameObject ghe = arrPlayerView[p.positionNew];
            ghe.GetComponent<playView>().player = p;
        }
    }

    void Update()
    {
        if (isActiveClock)
        {
            // Time is counted down, and each time it crosses zero the counter is reset to a full
            // second without carrying the overshoot. One second is then taken off timeClock, and
            // the clock stops once it reaches 0.
            intevalTime -= Time.deltaTime;
            if (intevalTime <= 0)
            {
                intevalTime = 1f;
                timeClock--;
                lblClock.text = timeClock.ToString();
                if (timeClock <= 0)
                {
                    isActiveClock = false;
                }
            }
        }
    }

    bool isNotFour(Player n, Player m)
    {
        // Returns false only when n == m holds for the two players.
        if (n == m)
        {
            return false;
        }
        return true;
    }

    void onLeveRoom(LeaveRoomEvent ev)
    {

    }

    void onUpdateGame(PluginMessageEvent ev)
    {
        EsObject esob = ev.Parameters;
        // Players from key "pP" come first and players from "wP" follow. Both use the same keys,
        // and missing fields default to empty strings, position 0 and not owner.
        EsObject[] arr = ev.Parameters.getEsObjectArray("pP");
        arrPlayer = new List<Player>();
        if (arr != null)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                EsObject esb = arr[i];
                Player p = new Player();
                p.uuid = esb.getString("5", string.Empty);
                p.userName = esb.getString("u", string.Empty);
                p.money = esb.getString("6", string.Empty);
                p.position = esb.getInteger("9", 0);
                p.currentBet = esb.getString("cB", string.Empty);
                p.isOwner = esb.getBoolean("11", false);
                arrPlayer.Add(p);
            }
        }
        EsObject[] arr2 = ev.Parameters.getEsObjectArray("wP");
        if (arr2 != null)
        {
            for (int i = 0; i < arr2.Length; i++)
            {
                EsObject esb = arr2[i];
                Player p = new Player();
                p.uuid = esb.getString("5", string.Empty);
                p.userName = esb.getString("u", string.Empty);
                p.money = esb.getString("6", string.Empty);
                p.position = esb.getInteger("9", 0);
                p.currentBet = esb.getString("cB", string.Empty);
                p.isOwner = esb.getBoolean("11", false);
                arrPlayer.Add(p);
            }
        }
        // Publishes the new list. handleBaCay reads it back into _arrPlayers right after this
        // call.
        GameInfo.arrPlayer = arrPlayer;
    }

    void onPlayerJoinRoom(PluginMessageEvent ev)
    {
        Util.Log("=== >> CO NGUOI JOIN PHONG");
        EsObject esob = ev.Parameters.getEsObject("p");
        Player p = new Player();
        p.uuid = esob.getString("5", string.Empty);
        p.userName = esob.getString("u", string.Empty);
        p.money = esob.getString("6", string.Empty);
        // A missing position defaults to 4, and the avatar is always "sg_avata".
        p.position = esob.getInteger("9", 4);
        p.currentBet = esob.getString("cB", string.Empty);
        p.isOwner = esob.getBoolean("11", false);
        p.avatar = "sg_avata";
        _arrPlayers.Add(p);
        Util.Log("Danh sach MOI " + _arrPlayers.Count);
        // Refilling the seats puts the newcomer on a seat view. The shared list is also changed,
        // because _arrPlayers refers to GameInfo.arrPlayer.
        fillPosition();
    }

    void onPlayerLeaveRoom(PluginMessageEvent ev)
    {
        Util.Log("CO NGUOI ROI PHONG");
        string outplayer = ev.Parameters.getEsObject("p").getString("5", string.Empty);
        Util.Log("NGUOI OUT " + outplayer);
        GameObject gheOut = getGheFromName(outplayer);
        // A leave by the local user is only logged here. Leaving the scene is handled by the quit
        // commands.
        if (outplayer.Equals(User.uuid))
        {
            Util.Log("RUN onPlayerLeaveRoom 4 ");
        }
        else
        {
            Util.Log("RUN onPlayerLeaveRoom 5 ");
            if (gheOut != null)
            {
                Util.Log("GHEOUT ! NULL MANG _ÀARR LÀ " + _arrPlayers.Count);
                gheOut.GetComponent<playView>().player = null;
                gheOut.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                gheOut.GetComponent<playView>().lblDiem.GetComponent<UILabel>().text = string.Empty;
                gheOut.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0f;
                gheOut.GetComponent<playView>().hideRankOfHand();

                // The loop breaks right after Remove, which keeps the changed list from being
                // enumerated further.
                foreach (Player p in _arrPlayers)
                {
                    if (p.uuid.Equals(outplayer))
                    {
                        Util.Log("UTIL REMOVE");
                        _arrPlayers.Remove(p);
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
    /// Despite its parameter, this matches on the seated player's uuid. It returns the first
    /// matching seat, or null if none matches or the seat is empty.
    /// </summary>
    GameObject getGheFromName(string uuid)
    {
        foreach (GameObject ghe in arrPlayerView)
        {
            if (ghe.GetComponent<playView>().player != null && ghe.GetComponent<playView>().player.uuid.Equals(uuid))
            {
                return ghe;
            }
        }
        return null;
    }

    void onMatchEnd(PluginMessageEvent ev)
    {
        btn_LatBai.SetActive(false);
        isPlaying = false;
        moneyBet = _betBaseMoney;
        // Key "ps" holds one entry per player with uuid "5", money change "mX", rank "rH" and
        // cards "20". Only seated players are updated.
        EsObject[] kqua = ev.Parameters.getEsObjectArray("ps");

        foreach (EsObject esb in kqua)
        {
            string name = esb.getString("5", string.Empty);
            string moneyComeBack = esb.getString("mX", string.Empty);
            int diemSo = esb.getInteger("rH", 0);
            GameObject ghe = getGheFromName(name);
            if (ghe != null)
            {
                int[] arranh = esb.getIntegerArray("20");
                if (arranh != null)
                {
                    // The score label is passed to setRankOfHand. The same text goes into lblDiem
                    // but stays hidden, and the seat's cards are revealed with the received
                    // values.
                    string rankString = tinhDiem(arranh);
                    Util.Log("DIEM LA " + diemSo);
                    ghe.GetComponent<playView>().setRankOfHand(rankString);
                    ghe.GetComponent<playView>().lblDiem.GetComponent<UILabel>().text = rankString;
                    ghe.GetComponent<playView>().lblDiem.SetActive(false);
                    ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().arrCardNuberBaCay = arranh;
                    ghe.GetComponent<playView>().goOnHandCardView.GetComponent<TUPhom>().latbaiAll();
                }
                Player p = getPlayer(esb.getString("5", string.Empty));
                if (p != null)
                {
                    p.uuid = esb.getString("5", string.Empty);
                    p.userName = esb.getString("u", string.Empty);
                    p.money = esb.getString("6", string.Empty);
                    p.isOwner = esb.getBoolean("11", false);
                    GameObject ghe2 = getGheFromName(p.uuid);
                    if (ghe2 != null)
                    {
                        ghe2.GetComponent<playView>().player = p;
                        // A change that already holds "-" is shown as converted. Otherwise "+" is
                        // put in front, so 500 shows as +500 in Save.convertMoney's format.
                        ghe2.GetComponent<playView>().setTextChat(moneyComeBack.Contains("-") ? Save.convertMoney(moneyComeBack) : "+" + Save.convertMoney(moneyComeBack));
                        GameObject txt = ghe2.GetComponent<playView>().textChat;
                        // The money text starts at y = -90 with half alpha, then fades in over two
                        // seconds while rising to 35 for the local user or 90 for others.
                        txt.transform.localPosition = new Vector3(txt.transform.localPosition.x, -90f, 0f);
                        txt.GetComponent<UILabel>().alpha = 0.5f;
                        TweenAlpha.Begin(txt, 2f, 1f);
                        if (p.uuid.Equals(User.uuid))
                        {
                            TweenPosition.Begin(txt, 2f, new Vector3(txt.transform.localPosition.x, 35f, 0f));
                        }
                        else
                        {
                            TweenPosition.Begin(txt, 2f, new Vector3(txt.transform.localPosition.x, 90f, 0f));
                        }
                    }
                }
            }
        }

        // With auto-quit set, leaving starts right after the results are shown.
        if (isTudongthoat)
        {
            quytGame();
            return;
        }
    }

    Player getPlayer(string uuid)
    {
        Player p = null;
        // Searches the list in order and returns the first player with that uuid, or null.
        foreach (Player p6 in _arrPlayers)
        {
            if (p6.uuid.Equals(uuid))
            {
                p = p6;
                break;
            }
        }
        return p;
    }

    public void autoOut()
    {
        // Flips the auto-quit flag and makes the checkbox sprite match it.
        isTudongthoat = !isTudongthoat;
        btnAuto.GetComponent<UISprite>().spriteName = !isTudongthoat ? "gp_check_off" : "gp_check_on";
        btnAuto.GetComponent<UIButton>().normalSprite = !isTudongthoat ? "gp_check_off" : "gp_check_on";
    }

    public void clickQuitGame()
    {
        Util.Log("click Quit Game ");
        goQuitGame.SetActive(true);
    }

    void onResetMatch(PluginMessageEvent ev)
    {
        isPlaying = false;
        // Auto-quit is checked before the list is rebuilt, so a leaving user never refills the
        // seats.
        if (isTudongthoat)
        {
            quytGame();
            return;
        }
        // Key "6" holds the players under other keys than onUpdateGame uses: name "51", money
        // "10", position "26" and owner "61". The result replaces _arrPlayers but not
        // GameInfo.arrPlayer.
        EsObject[] players = ev.Parameters.getEsObjectArray("6");
        List<Player> arrPlayers = new List<Player>();
        for (int i = 0; i < players.Length; i++)
        {
            EsObject esb = players[i];
            Player p = new Player();
            p.userName = esb.getString("51");
            p.money = esb.getString("10");
            p.position = esb.getInteger("26");
            p.isOwner = esb.getBoolean("61");
            p.avatar = esb.getString("11").Equals("1") ? "avatarZ" : "avatarZ";
            arrPlayers.Add(p);

        }
        Debug.Log("so luong nguoi choi" + arrPlayers.Count.ToString());
        this._arrPlayers = arrPlayers;
        if (players.Length == 1)
        {
            foreach (Player p in this._arrPlayers)
            {
                if (p.userName.Equals(User.userName) && p.isOwner && this.isPlaying == false)
                {

                }
            }
        }
        fillPosition();
    }

    void OnDestroy()
    {
        Util.Log("ON DESTROY BA CAY");
        // The handlers are removed only if Start found the socket, so a destroyed table no longer
        // receives server events.
        if (goSocket != null)
        {
            Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent -= onPublicMessageEvent;
        }
    }
}
