/*
 * Runs the table-selection screen shown after a game and zone are chosen. It lists the tables in
 * GameInfo.listBanTrongPhong as a grid filtered by stake tier, keeps that list current from server
 * messages, and moves the player into a game scene once the server answers a join. Start
 * subscribes four socket handlers, draws the grid and starts two coroutines, and OnDestroy removes
 * the same handlers. Requests go out through the PelviRexSocket found by name, and replies come
 * back through onPluginMessageEvent, which dispatches on plugin name and the "cmd" integer. State
 * passes between scenes through static GameInfo, User and Save fields, and the enterGame flag
 * keeps list updates from redrawing the grid while a join is pending.
 */
using UnityEngine;
using System.Collections;
using ChinesePokerGameLogicLib;
using System.Collections.Generic;
using CardGameCommonLib;
using Electrotank.Electroserver5.Api;

/// <summary>
/// Select room VC.
/// </summary>
public class SelectRoomVC : MonoBehaviour
{
    /// <summary>
    /// Stakes (the "b" value) of tables the player may quick-join. drawTable fills this in step
    /// with listChild, so index n in both lists describes the same table. A stake is added at most
    /// once, and neither list is cleared when the grid is redrawn.
    /// </summary>
    private List<int> listBetting = new List<int>();
    /// <summary>
    /// Child-room ids (the "3" value) that match listBetting entry by entry. joinchild0 to
    /// joinchild3 send listChild[n] and record listBetting[n] as the selected table.
    /// </summary>
    private List<int> listChild = new List<int>();

    //popups
    private bool isPush;
    /// <summary>
    /// Set by outPhong and cleared by onLeveRoom, so only a leave event that follows the player's
    /// own quit request moves back to the SelectZone scene.
    /// </summary>
    private bool isThoat;
    //socket
    private GameObject goSocket;
    public GameObject gridRoom;
    //user
    public UILabel lblUseName;
    public UILabel lbGameName;
    public UILabel lblMoney;
    //notify
    public UILabel lbNotify;
    /// <summary>
    /// Holds the same list object as GameInfo.listBanTrongPhong, assigned in Start. Removals and
    /// additions made by updateRoom and onCoBanBiHuy therefore also change the static list, and an
    /// index drawn here can be looked up again in GameInfo.listBanTrongPhong by onClickRoom.
    /// </summary>
    private List<EsObject> listBanTrongPhong;
    //UIPanel
    public GameObject gO_User;
    public GameObject gO_Help;
    public GameObject gO_ChangeInfo;
    public GameObject gO_ChangePass;
    public GameObject gO_NAPTIEN;
    public GameObject gO_NhanThuong;
    public GameObject gO_DoiThuong;
    public GameObject gO_News;

    /// <summary>
    /// Template cloned once for each table drawTable shows; its children 0 to 5 hold the join
    /// button, stake label, seat label, money label and fill sprite that drawTable writes by index.
    /// </summary>
    public GameObject gO_ItemClone;
    public GameObject gO_ItemCloneSOCLO;
    /// <summary>
    /// Invite popup whose first child label carries the invite text; opened by loadAutoMoi or an
    /// invite message and closed by confirm, decline or any other private message.
    /// </summary>
    public GameObject go_moichoi;
    public GameObject goUserOnline;
    /// <summary>
    /// Table name taken from a private invite. It is copied to GameInfo.name_banchoi_select only
    /// when that invite is accepted in confirmInviteFromPlayer.
    /// </summary>
    private string name_banchoi_select = string.Empty;

    /// <summary>
    /// Child id of the table last clicked in the grid. onListPlayerTLMN and onListPlayerSam hand it
    /// on as GameInfo.childIdRoom; the quick-join buttons and invites do not set it.
    /// </summary>
    private int childRoomID;

    public GameObject goAutoCreateRoom;
    /// <summary>
    /// User names whose invite popup has already been shown. An invite from a listed sender is
    /// ignored, so each sender opens the popup at most once while this screen exists.
    /// </summary>
    private List<string> listInvite;

    /// <summary>
    /// Up to four quick-create buttons. loadAutoMoi turns on button i for each of the first four
    /// entries of listBetting.
    /// </summary>
    public GameObject[] goCroomArr;

    /// <summary>
    /// Panel shown by loadAutoMoi when no stake qualifies for quick-create; clickNapthe hides it
    /// before opening the top-up scene.
    /// </summary>
    public GameObject go_hetTien;
    /// <summary>
    /// Set to true when a private invite is parsed, and this class never resets it. It makes
    /// confirmInviteFromPlayer accept that invite instead of joining roomInvite.
    /// </summary>
    private bool isReciewInvite;
    /// <summary>
    /// Level and VIP progress bars; Start sets their fill from the ratio of current to target
    /// value.
    /// </summary>
    public UISprite spr_progresLev;
    public UISprite spr_progresVip;

    /// <summary>
    /// Zone and room ids parsed from the latest private invite and sent back unchanged by
    /// AcceptInvite.
    /// </summary>
    private int zoneIDInvited;
    private int roomIDInvited;

    /// <summary>
    /// Upper stake bounds of tiers 1 to 3 used by drawTable. reloadGird sets them by game name, and
    /// a game name it does not list keeps the values last set, starting from these defaults.
    /// </summary>
    private int moneyStep1 = 1000;
    private int moneyStep2 = 10000;
    private int moneyStep3 = 50000;

    public GameObject hotline;
    /// <summary>
    /// Child 0 shows the level and child 1 the VIP value; LateUpdate rewrites child 1 every frame.
    /// </summary>
    public GameObject go_Exp;
    public GameObject go_infor;
    private bool isClickNews;
    /// <summary>
    /// Tab buttons for groups 0 to 4; selectedChannel swaps their normal sprites to mark the active
    /// one.
    /// </summary>
    public GameObject goSanh, goBinhdan, goThieugia, goDaigia, goVip;

    /// <summary>
    /// drawTable recomputes this as 1 plus the "4" value of every listed table; reloadGird shows it
    /// plus 50.
    /// </summary>
    private int numberOnline = 1;
    public GameObject scrollView;
    /// <summary>
    /// True from the moment a join is sent until a cmd 4 error or a declined invite. While it is
    /// true, room-list commands 29, 31 and 32 are not applied, so the grid is not rebuilt under a
    /// pending join.
    /// </summary>
    private bool enterGame;
    /// <summary>
    /// Player list built by the latest game loader and published to GameInfo.arrPlayer. cmd 15
    /// appends to it, so a loader must have created it before that message arrives.
    /// </summary>
    private List<Player> arrPlayer;

    /// <summary>
    /// Fills the header from User and GameInfo, hides the reward panels, clears state left from a
    /// previous game and hooks the socket events. It draws the grid before starting loadAutoMoi,
    /// because that coroutine reads the listBetting and roomInvite values drawTable produces.
    /// </summary>
    void Start()
    {
        hotline.GetComponent<UILabel>().text = "HỖ TRỢ : " + User.numberSupport;
        go_Exp.transform.GetChild(0).GetComponent<UILabel>().text = User.level + string.Empty;
        go_Exp.transform.GetChild(1).GetComponent<UILabel>().text = User.vip + string.Empty;
        // The cast makes this a floating-point ratio for the bar. For example, 30 of 100
        // experience gives a fill of 0.3 instead of 0.
        spr_progresLev.fillAmount = (float)User.exp / User.expArchive;
        spr_progresVip.fillAmount = (float)User.point / User.pointArchive;
        User.isReconnect = false;
        // Clearing the stored deal event and the current-turn uuid keeps a game scene opened later
        // from acting on data from an earlier game. cmd 20 and the Poker loader set them again.
        GameInfo.evInforDealCard = null;
        GameInfo.uuidCurrent = string.Empty;
        gO_NAPTIEN.SetActive(false);
        gO_DoiThuong.SetActive(false);
        gO_NhanThuong.SetActive(false);
        // The shared player list is emptied in place rather than replaced, so every holder of this
        // same list object sees it empty.
        if (GameInfo.arrPlayer != null)
        {
            GameInfo.arrPlayer.Clear();
        }
        //set charging active,news ,dothuong nhanthuong
        if (User.charing.Equals("-1"))
        {
            // A charging value of "-1" hides top-up, news and reward exchange, "0" shows only
            // top-up, and any other value shows all three. The receive-reward panel stays hidden
            // in every case.
            gO_NAPTIEN.SetActive(false);
            gO_News.SetActive(false);
            gO_DoiThuong.SetActive(false);
        }
        else if (User.charing.Equals("0"))
        {
            gO_NAPTIEN.SetActive(true);
            gO_News.SetActive(false);
            gO_DoiThuong.SetActive(false);
        }
        else
        {
            gO_NAPTIEN.SetActive(true);
            gO_News.SetActive(true);
            gO_DoiThuong.SetActive(true);
        }
        lblUseName.text = User.userName;
        lbGameName.text = GameInfo.gameName;
        lblMoney.text = GameInfo.convertMoney(User.money);
        // The socket object is looked up by name and is not owned by this screen. The four
        // handlers added below are removed again in OnDestroy.
        goSocket = GameObject.Find("PelviRexSocket");
        isPush = false;
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
        goSocket.GetComponent<PelviRexSocket>().MyLeaveRoomEvent += new PelviRexSocket.DelegateLeaveRoomEvent(onLeveRoom);
        goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);
        goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent += new PelviRexSocket.DelegateJoinRoomEvent(onJoinRoomEvent);
        listBanTrongPhong = GameInfo.listBanTrongPhong;

        // Drawing first fills listBetting, listChild and roomInvite, which loadAutoMoi reads after
        // its first yield.
        reloadGird();

        StartCoroutine(loadAutoMoi());
        StartCoroutine(_didLoad());
        // Both coroutines have already run up to their first yield. onPrivateMessageEvent ignores
        // invites while this list is still null.
        listInvite = new List<string>();
    }

    private void onJoinRoomEvent(JoinRoomEvent ev)
    {

    }

    /// <summary>
    /// Quick-join for the first qualifying stake. It marks a join as pending, shows the loader and
    /// asks to join child listChild[0] of the current zone and room, recording stake listBetting[0]
    /// as the selected table name. The reply arrives in onPluginMessageEvent. The method needs at
    /// least one entry in listChild.
    /// </summary>
    public void joinchild0()
    {
        enterGame = true;
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID, GameInfo.roomID, listChild[0]));
        GameInfo.name_banchoi_select = listBetting[0]+"";
    }
    /// <summary>
    /// Same as joinchild0 for the second qualifying stake; needs at least two entries.
    /// </summary>
    public void joinchild1()
    {
        enterGame = true;
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID, GameInfo.roomID, listChild[1]));
        GameInfo.name_banchoi_select = listBetting[1]+"";
    }
    /// <summary>
    /// Same as joinchild0 for the third qualifying stake; needs at least three entries.
    /// </summary>
    public void joinchild2()
    {
        enterGame = true;
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID, GameInfo.roomID, listChild[2]));
        GameInfo.name_banchoi_select = listBetting[2]+"";
    }
    /// <summary>
    /// Same as joinchild0 for the fourth qualifying stake; needs at least four entries.
    /// </summary>
    public void joinchild3()
    {
        enterGame = true;
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID, GameInfo.roomID, listChild[3]));
        GameInfo.name_banchoi_select = listBetting[3] + "";
    }

    /// <summary>
    /// Declining an invite clears the pending-join flag so room-list updates apply again, sets the
    /// static opt-out flag and hides the popup.
    /// </summary>
    public void notReciewInvite()
    {
        enterGame = false;
        GameInfo.notReceiInvite = true;
        go_moichoi.SetActive(false);
    }

    IEnumerator _reloadGrid()
    {
        yield return null;
    }
    /// <summary>
    /// After one yield, it chooses between two offers. When drawTable found a partly filled table
    /// and auto-invite is on, it offers to join that table. When there is no such table, it shows
    /// quick-create buttons for up to four stakes from listBetting, or the out-of-money panel if
    /// none qualify.
    /// </summary>
    IEnumerator loadAutoMoi()
    {
        yield return new WaitForSeconds(0);
        if (roomInvite != null)
        {
            if (Save.isAutoInvite)
            {
                Debug.Log("roomInvite null");
                // The text shows the stake of roomInvite followed by "V", and the same stake is
                // stored as the selected table name before the player confirms.
                go_moichoi.transform.GetChild(0).GetComponent<UILabel>().text = "Bạn đã nhận được lời mời chơi phòng " + roomInvite.getInteger("b", 0) + "V";
                GameInfo.name_banchoi_select = string.Empty + roomInvite.getInteger("b", 0);
                go_moichoi.SetActive(true);
            }
        }
        else
        {
            //Create Room
            bool isCotheTao = false;
            // Only the first four stakes get a button. Each button's first child label shows the
            // formatted stake, and that child is renamed to the matching child id from listChild.
            for (int i = 0; i < listBetting.Count; i++)
            {
                int temp = listBetting[i];
                if (i < 4)
                {
                    goCroomArr[i].SetActive(true);
                    isCotheTao = true;
                    goCroomArr[i].transform.GetChild(0).GetComponent<UILabel>().text = GameInfo.convertMoney(string.Empty + temp);
                    goCroomArr[i].transform.GetChild(0).name = listChild[i] + string.Empty;
                }
            }
            // isCotheTao ends true exactly when listBetting has at least one entry, because entry
            // 0 always passes the i < 4 test.
            goAutoCreateRoom.SetActive(isCotheTao);

            if (!isCotheTao)
            {
                go_hetTien.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Runs one frame after Start. It starts the notice marquee, attaches the shared message,
    /// loading and top-up views to this object, and wires the user panels through inItUI. It shows
    /// any pending reason text once and finally hides the loader.
    /// </summary>
    IEnumerator _didLoad()
    {

        yield return null;
        lbNotify.GetComponent<TweenPosition>().enabled = false;
        lbNotify.text = Save.strNotify;
        // The tween runs from half the label width plus 300 units on the right to the same
        // distance on the left, at 10 seconds per 300 units. A width of 800 gives 700, so x goes
        // from 700 to -700 over about 23.3 seconds. The width is halved in integer arithmetic, so
        // a width of 801 also gives 700.
        float widthLbl = lbNotify.GetComponent<UILabel>().width / 2 + 300;

        lbNotify.GetComponent<TweenPosition>().from = new Vector3(widthLbl, 0, 0);
        lbNotify.GetComponent<TweenPosition>().to = new Vector3(-widthLbl, 0, 0);
        lbNotify.GetComponent<TweenPosition>().duration = (10 * widthLbl / 300);
        lbNotify.GetComponent<TweenPosition>().PlayForward();
        PelviRexMess.instance.addTo(gameObject);
        PelviRexLoadView.instance.addTo(gameObject);
        PelviRexNapThe.instance.addTo(gameObject);

        inItUI();

        // A non-empty GameInfo.strReason is shown once and then cleared, so it is not repeated on
        // the next visit to this screen.
        if (!GameInfo.strReason.Equals(string.Empty))
        {
            PelviRexMess.instance.setText(GameInfo.strReason);
            GameInfo.strReason = string.Empty;
        }
        PelviRexLoadView.instance.hiddenLoading();
    }

    /// <summary>
    /// Handles two kinds of private message. An "invite" message is split on '|' into table name,
    /// zone id, room id and sender display name at indices 1 to 4. Any other message hides the
    /// invite popup and replays the notice marquee now and again ten seconds later.
    /// </summary>
    private void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        if (ev.Message.StartsWith("invite"))
        {
            if (listInvite != null )
            {
                // A sender already in listInvite is ignored entirely, so repeated invites from one
                // user neither change the stored zone and room nor reopen the popup.
                if(!listInvite.Contains(ev.UserName))
                {
                    isReciewInvite = true;
                    string[] arr = ev.Message.Split('|');
                    name_banchoi_select = arr[1];
                    // int.Parse throws FormatException on a non-numeric part, and a message with
                    // fewer than five parts fails at the index; neither case is caught here.
                    zoneIDInvited = int.Parse(arr[2]);
                    roomIDInvited = int.Parse(arr[3]);
                    // The ids and table name are stored even when auto-invite is off. The sender
                    // is remembered only when the popup is actually shown.
                    if (Save.isAutoInvite)
                    {
                        listInvite.Add(ev.UserName);
                        go_moichoi.transform.GetChild(0).GetComponent<UILabel>().text = "Bạn đã nhận được lời mời chơi bàn " + name_banchoi_select + " từ " + arr[4];
                        go_moichoi.SetActive(true);
                    }
                }
               
            }
        }
        else
        {
            // Any non-invite private message closes a pending invite popup before restarting the
            // notice.
            go_moichoi.SetActive(false);
            lbNotify.GetComponent<TweenPosition>().enabled = false;
            lbNotify.text = Save.strNotify;
            float widthLbl = lbNotify.GetComponent<UILabel>().width / 2 + 300;
            lbNotify.GetComponent<TweenPosition>().from = new Vector3(widthLbl, 0, 0);
            lbNotify.GetComponent<TweenPosition>().to = new Vector3(-widthLbl, 0, 0);
            lbNotify.GetComponent<TweenPosition>().duration = (10 * widthLbl / 300);
            lbNotify.GetComponent<TweenPosition>().PlayForward();
            StartCoroutine(onFinishNotify());
        }
    }

    /// <summary>
    /// Accepts whichever invite the popup shows. Without a private invite, it joins the child id
    /// ("3") of the table drawTable picked as roomInvite. After a private invite, it sends
    /// AcceptInvite with the current and the invited zone and room, and carries the invited table
    /// name into GameInfo.
    /// </summary>
    public void confirmInviteFromPlayer()
    {
        enterGame = true;
        go_moichoi.SetActive(false);
        //joinRoomChild
        PelviRexLoadView.instance.showLoading();
        // The choice depends only on whether any private invite has ever arrived, not on which
        // source opened the popup this time.
        if (!isReciewInvite)
        {
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID, GameInfo.roomID, roomInvite.getInteger("3", 0)));
        }
        else
        {
            GameInfo.name_banchoi_select = name_banchoi_select;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.AcceptInvite(GameInfo.zoneID, GameInfo.roomID, zoneIDInvited, roomIDInvited));
        }
    }

    /// <summary>
    /// Replays the marquee ten seconds after a non-invite private message, reading the text again
    /// from Save.strNotify at that moment.
    /// </summary>
    IEnumerator onFinishNotify()
    {
        yield return new WaitForSeconds(10);
        lbNotify.GetComponent<TweenPosition>().enabled = false;
        lbNotify.text = Save.strNotify;
        float widthLbl = lbNotify.GetComponent<UILabel>().width / 2 + 300;
        lbNotify.GetComponent<TweenPosition>().from = new Vector3(widthLbl, 0, 0);
        lbNotify.GetComponent<TweenPosition>().to = new Vector3(-widthLbl, 0, 0);
        lbNotify.GetComponent<TweenPosition>().duration = (10 * widthLbl / 300);
        lbNotify.GetComponent<TweenPosition>().PlayForward();
    }

    public void onClickSettings()
    {
        PelviRexSetting.instance.setShow(gameObject);
    }

    /// <summary>
    /// Hides the user, help and edit panels and adds clickUIPanel to the onClick list of five
    /// buttons in them; clickUIPanel tells the buttons apart by the btValue of each button's
    /// ButtonControllerVC. It then highlights the tab for GameInfo.roomGroup.
    /// </summary>
    public void inItUI()
    {
        gO_User.SetActive(false);
        gO_Help.SetActive(false);

        // Child 1 of the user panel holds three buttons, registered by index 0 to 2.
        EventDelegate.Add(gO_User.transform.GetChild(1).transform.GetChild(0).gameObject.GetComponent<UIButton>().onClick, clickUIPanel);
        EventDelegate.Add(gO_User.transform.GetChild(1).transform.GetChild(1).gameObject.GetComponent<UIButton>().onClick, clickUIPanel);
        EventDelegate.Add(gO_User.transform.GetChild(1).transform.GetChild(2).gameObject.GetComponent<UIButton>().onClick, clickUIPanel);

        gO_ChangeInfo.SetActive(false);

        EventDelegate.Add(gO_ChangeInfo.transform.GetChild(3).GetComponent<UIButton>().onClick, clickUIPanel);

        gO_ChangePass.SetActive(false);

        EventDelegate.Add(gO_ChangePass.transform.GetChild(4).GetComponent<UIButton>().onClick, clickUIPanel);

        // The tab highlight is restored from the static group, so returning to this screen shows
        // the tier last chosen.
        selectedChannel(GameInfo.roomGroup);
    }

    public void SendExp()
    {
        go_infor.SetActive(true);
    }
    /// <summary>
    /// Dispatches on the clicked button's btValue. 0 requests user info and opens the info editor,
    /// 1 keeps the user panel and shows a notice, 2 opens the password editor, 3 submits phone,
    /// email and address, and 4 submits a password change. Other values do nothing. Replies arrive
    /// through the UpdateUserInfoPlugin branch of onPluginMessageEvent.
    /// </summary>
    void clickUIPanel()
    {
        int a = UIButton.current.gameObject.GetComponent<ButtonControllerVC>().btValue;
        switch (a)
        {
            case 0:
                PelviRexLoadView.instance.showLoading();
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserInfo());

                gO_User.SetActive(false);
                gO_ChangeInfo.SetActive(true);
                gO_ChangePass.SetActive(false);
                break;
            case 1:

                gO_User.SetActive(true);
                gO_ChangeInfo.SetActive(false);
                gO_ChangePass.SetActive(false);
                PelviRexMess.instance.setText("Tính năng đang được hoàn thiện.");
                break;
            case 2:
                gO_User.SetActive(false);
                gO_ChangeInfo.SetActive(false);
                gO_ChangePass.SetActive(true);
                break;
            case 3:
                // The inputs are read by child index: 6 is the phone, 5 the email and 7 the
                // address. The cmd 507 reply fills these same three inputs.
                string sdt = gO_ChangeInfo.transform.GetChild(6).GetComponent<UIInput>().value;
                string email = gO_ChangeInfo.transform.GetChild(5).GetComponent<UIInput>().value;
                string address = gO_ChangeInfo.transform.GetChild(7).GetComponent<UIInput>().value;

                // All three must be non-empty. The single & evaluates every test, which gives the
                // same result as && here because Equals has no side effects.
                if (!sdt.Equals(string.Empty) &
                    !email.Equals(string.Empty) &
                    !address.Equals(string.Empty))
                {
                    PelviRexLoadView.instance.showLoading();
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.changeUserInfo(sdt, email, address));
                }
                else
                {
                    PelviRexMess.instance.setText("Nhập thiếu Số điện thoại, Email hoặc địa chỉ.");
                }

                break;
            case 4:
                // Child 7 holds the old password, 3 the new one and 6 the repeat. A successful cmd
                // 509 clears the same three inputs.
                string oldpass = gO_ChangePass.transform.GetChild(7).GetComponent<UIInput>().value;
                string newpass = gO_ChangePass.transform.GetChild(3).GetComponent<UIInput>().value;
                string repass = gO_ChangePass.transform.GetChild(6).GetComponent<UIInput>().value;

                // Empty fields are reported before the match check. An empty new password with an
                // empty repeat therefore gets the missing-data message instead of passing as
                // equal.
                if (oldpass.Equals(string.Empty) | newpass.Equals(string.Empty) | repass.Equals(string.Empty))
                {
                    PelviRexMess.instance.setText("Nhập thiếu thông tin.");
                }
                else if (!newpass.Equals(repass))
                {
                    PelviRexMess.instance.setText("Pass nhập lại không đúng.");
                }
                else
                {
                    PelviRexLoadView.instance.showLoading();
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.changePass(oldpass, newpass));
                }

                break;
            default:
                break;
        }
    }

    public void SendBxh()
    {
        PelviRexMess.instance.setText("Tính năng này đang được hoàn thiện");
    }

    public void SendNhanThuong()
    {

    }

    /// <summary>
    /// Records "SelectRoom" in Save.lastScene before switching to the reward-exchange scene.
    /// </summary>
    public void SendDoiThuong()
    {
        Save.lastScene = "SelectRoom";
        Application.LoadLevel("DoiThuong");
    }

    public void SendTinTuc()
    {
        isClickNews = true;
        Save.lastScene = "SelectRoom";
        Application.LoadLevel("TinTuc");
    }

    /// <summary>
    /// Each tab stores its group in the static GameInfo.roomGroup, so the choice outlives this
    /// screen. 0 means all tables and 1 to 4 are stake tiers. It then re-highlights the tabs and
    /// rebuilds the grid.
    /// </summary>
    public void clickSanh()
    {
        GameInfo.roomGroup = 0;
        selectedChannel(GameInfo.roomGroup);
        reloadGird();
    }
    public void clickBinhdan()
    {
        GameInfo.roomGroup = 1;
        selectedChannel(GameInfo.roomGroup);
        reloadGird();
    }
    public void clickThieugia()
    {
        GameInfo.roomGroup = 2;
        selectedChannel(GameInfo.roomGroup);
        reloadGird();
    }
    public void clickDaigia()
    {
        GameInfo.roomGroup = 3;
        selectedChannel(GameInfo.roomGroup);
        reloadGird();
    }
    public void clickVip()
    {
        GameInfo.roomGroup = 4;
        selectedChannel(GameInfo.roomGroup);
        reloadGird();
    }
    /// <summary>
    /// Gives exactly one tab the "on" sprite for groups 0 to 4; any other value leaves all five
    /// sprites as they were.
    /// </summary>
    private void selectedChannel(int type)
    {
        switch (type)
        {
            case 0:
                goSanh.GetComponent<UIButton>().normalSprite = "sg_bt_tab_on";
                goBinhdan.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goThieugia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goDaigia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goVip.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                break;
            case 1:
                goSanh.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goBinhdan.GetComponent<UIButton>().normalSprite = "sg_bt_tab_on";
                goThieugia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goDaigia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goVip.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                break;
            case 2:
                goSanh.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goBinhdan.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goThieugia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_on";
                goDaigia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goVip.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                break;
            case 3:
                goSanh.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goBinhdan.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goThieugia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goDaigia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_on";
                goVip.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                break;
            case 4:
                goSanh.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goBinhdan.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goThieugia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goDaigia.GetComponent<UIButton>().normalSprite = "sg_bt_tab_off";
                goVip.GetComponent<UIButton>().normalSprite = "sg_bt_tab_on";
                break;
            default:
                break;
        }
    }

    public void clickUserInfo()
    {
        Util.Log("CLICK clickUserInfo ");
    }
    /// <summary>
    /// Sends the same request as clickUIPanel case 0 without switching panels; the cmd 507 reply
    /// fills the info inputs.
    /// </summary>
    public void sendGetUserInfo()
    {
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserInfo());
    }
    public void clickHelp()
    {
        Util.Log("clickHelp ");
        gO_Help.SetActive(true);
    }

    /// <summary>
    /// Hides the out-of-money panel, records this screen as the last scene and opens the top-up
    /// scene.
    /// </summary>
    public void clickNapthe()
    {
        Util.Log("CLICK VAO NAP THE");
        go_hetTien.SetActive(false);
        Save.lastScene = "SelectRoom";
        Application.LoadLevel("NapVang");
    }

    /// <summary>
    /// Clears the grid, picks tier bounds for the current game, redraws the tables and updates the
    /// online label.
    /// </summary>
    private void reloadGird()
    {
        if (gridRoom.transform.childCount > 0)
        {
            // Destroy takes effect after the current frame's updates, so the old children still
            // exist while drawTable adds new ones and are gone before rendering.
            foreach (Transform c in gridRoom.transform)
            {
                GameObject.Destroy(c.gameObject);
            }
        }

        // Bounds depend on the game name. For Poker, tier 1 is up to 400, tier 2 is above 400 up
        // to 1000, tier 3 is above 1000 up to 10000, and tier 4 is above 10000. The single |
        // evaluates both comparisons, with the same result as ||.
        if (GameInfo.gameName.Equals("Đếm Lá Tự Do") | GameInfo.gameName.Equals("Đếm Lá SoLo"))
        {
            moneyStep1 = 500;
            moneyStep2 = 2000;
            moneyStep3 = 50000;
        }
        else if (GameInfo.gameName.Equals("Phỏm Tự Do") | GameInfo.gameName.Equals("Phỏm SoLo"))
        {
            moneyStep1 = 1000;
            moneyStep2 = 10000;
            moneyStep3 = 50000;
        }
        else if (GameInfo.gameName.Equals("Xóc Đĩa"))
        {
            moneyStep1 = 10;
            moneyStep2 = 5000;
            moneyStep3 = 50000;
        }
        else if (GameInfo.gameName.Equals("Poker"))
        {
            moneyStep1 = 400;
            moneyStep2 = 1000;
            moneyStep3 = 10000;
        }
        else if (GameInfo.gameName.Equals("Binh"))
        {
            moneyStep1 = 1000;
            moneyStep2 = 10000;
            moneyStep3 = 50000;
        }
        else if (GameInfo.gameName.Equals("Ba Cây"))
        {
            moneyStep1 = 1000;
            moneyStep2 = 10000;
            moneyStep3 = 50000;
        }
        else if (GameInfo.gameName.Equals("Sâm"))
        {
            moneyStep1 = 500;
            moneyStep2 = 2000;
            moneyStep3 = 50000;
        }
        else if (GameInfo.gameName.Equals("Tài Xỉu"))
        {
            moneyStep1 = 10;
            moneyStep2 = 5000;
            moneyStep3 = 50000;
        }
        // drawTable also recomputes numberOnline, so the label written next is current.
        drawTable();

        // The label shows the count plus 50. For example, tables holding 2 and 3 give 1 + 5 = 6
        // and a label of 56.
        goUserOnline.transform.GetChild(0).GetComponent<UILabel>().text = (50 + numberOnline) + "";

    }
    public void hiddenAutoCrate()
    {
        goAutoCreateRoom.SetActive(false);
    }
    /// <summary>
    /// For each table, adds its "4" value to numberOnline and uses GameInfo.roomGroup and the "b"
    /// stake to decide whether the table belongs to the current tab. A matching table is cloned
    /// into the grid, its labels are filled and its list index is recorded on its button. If it
    /// qualifies, its stake and child id go into the quick-create lists, and the first partly
    /// filled table shown becomes roomInvite.
    /// </summary>
    public void drawTable()
    {
        GameObject temp = null;
        // The count starts at 1 and includes every table, whatever the tab, so the online figure
        // does not change with filtering.
        numberOnline = 1;
        for (int i = 0; i < listBanTrongPhong.Count; i++)
        {
            EsObject item = listBanTrongPhong[i];
            numberOnline = numberOnline + item.getInteger("4", 0);
            temp = null;
            // The tier test uses "b". Group 1 takes b <= step1, group 2 takes step1 < b <= step2,
            // group 3 takes step2 < b <= step3, and group 4 takes b > step3. With the Poker
            // bounds, a stake of 1000 lands in group 2 and 10001 in group 4. Group 0 takes every
            // table, and any other group value draws nothing.
            if (GameInfo.roomGroup == 0)
            {
                temp = Instantiate(gO_ItemClone) as GameObject;
            }
            else if(GameInfo.roomGroup == 1)
            {
                if(item.getInteger("b", 0)<= moneyStep1)
                {
                    temp = Instantiate(gO_ItemClone) as GameObject;
                }else
                {
                    temp = null;
                }
            }
            else if (GameInfo.roomGroup == 2)
            {
                if (item.getInteger("b", 0) > moneyStep1 & item.getInteger("b", 0) <= moneyStep2)
                {
                    temp = Instantiate(gO_ItemClone) as GameObject;
                }
                else
                {
                    temp = null;
                }
            }
            else if (GameInfo.roomGroup == 3)
            {
                if (item.getInteger("b", 0) > moneyStep2 & item.getInteger("b", 0) <= moneyStep3)
                {
                    temp = Instantiate(gO_ItemClone) as GameObject;
                }
                else
                {
                    temp = null;
                }
            }
            else if (GameInfo.roomGroup == 4)
            {
                if (item.getInteger("b", 0) > moneyStep3)
                {
                    temp = Instantiate(gO_ItemClone) as GameObject;
                }
                else
                {
                    temp = null;
                }
            }
            // Tables outside the current tab add nothing to listBetting and cannot become
            // roomInvite.
            if (temp != null)
            {
                // amount is the "4" value and the limit is "13", defaulting to 4. "83" is read as
                // a string defaulting to "0".
                int amount = item.getInteger("4", 0);
                string tien = item.getString("83", "0");
                int bet = item.getInteger("b", 0);
                // A table adds its stake only if the stake is new, User.money is strictly greater
                // than the "83" value, that value is not "0", and the table is below its limit.
                // Money 5000 with "83" 2000 and 2 of 4 qualifies; 4 of 4, or money 2000, does not.
                // Convert.ToInt64 throws on a non-numeric string, and that is not caught.
                if (!listBetting.Contains(bet))
                {
                    if (System.Convert.ToInt64(User.money) > System.Convert.ToInt64(tien))
                    {
                        if (!tien.Equals("0"))
                        {
                            if (amount < item.getInteger("13", 4))
                            {
                                listBetting.Add(bet);
                                listChild.Add(item.getInteger("3", 0));
                            }
                        }
                    }

                }

                // Poker shows half the stake before the full stake, so 1000 appears as 500/
                // followed by the formatted 1000. The division is integer, so 401 shows 200.
                // Exceptions while setting this label are swallowed for Poker only.
                if (GameInfo.gameName.Equals("Poker"))
                {
                    try
                    {
                        temp.transform.GetChild(1).GetComponent<UILabel>().text = (bet / 2) + "/" + GameInfo.convertMoney("" + bet.ToString());
                    }
                    catch (System.Exception)
                    {
                    }
                }
                else
                {
                    temp.transform.GetChild(1).GetComponent<UILabel>().text = GameInfo.convertMoney("" + bet.ToString());
                }

                // Shows amount/limit and fills the bar with the same ratio in floating point; 3 of
                // 4 gives 0.75.
                temp.transform.GetChild(2).GetComponent<UILabel>().text = amount + "/" + item.getInteger("13", 4);
                temp.transform.GetChild(3).GetComponent<UILabel>().text = GameInfo.convertMoney("" + tien);
                temp.transform.GetChild(5).GetComponent<UISprite>().fillAmount = (float)amount / item.getInteger("13", 4);
                // The button keeps the index into listBanTrongPhong, not the child id. Every list
                // change in this class is followed by a redraw, which keeps these indices aligned
                // with the list.
                temp.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
                // Only the first partly filled table met while roomInvite is null is kept. This
                // class never clears roomInvite, so later redraws do not replace it.
                if (amount > 0 && amount < item.getInteger("13", 4) && roomInvite == null)
                {
                    roomInvite = item;
                }
                // Setting the parent keeps the world transform, so the local scale is reset to 1
                // to take the grid's scale.
                temp.transform.parent = gridRoom.transform;
                temp.transform.localScale = new Vector3(1, 1, 1);

                EventDelegate.Add(temp.transform.GetChild(0).GetComponent<UIButton>().onClick, onClickRoom);

                // The name is 100000000 plus the stake minus the count, so stake 1000 with 2
                // seated gives 100000998. For stakes below 900000000, every name has nine digits,
                // so comparing names as text orders tables by stake and, for equal stakes, puts
                // fuller tables first.
                temp.name = ((100000000 + item.getInteger("b", 0)) - item.getInteger("4", 0)) + string.Empty;
            }

        }
        // maxPerLine is set to the total table count, which is never smaller than the drawn count,
        // so every drawn item fits on one line. repositionNow asks the grid to lay them out again.
        int gridSize = listBanTrongPhong.Count;
        gridRoom.GetComponent<UIGrid>().maxPerLine = gridSize;
        gridRoom.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// Partly filled table picked by drawTable. loadAutoMoi offers it, and confirmInviteFromPlayer
    /// joins its child id when no private invite was received.
    /// </summary>
    EsObject roomInvite;

    /// <summary>
    /// Joins from a grid item. The button's stored index selects the table in
    /// GameInfo.listBanTrongPhong. Its child id is kept in childRoomID for the TLMN and Sam loaders
    /// and sent with joinGameByChild, and its stake becomes the selected table name.
    /// </summary>
    public void onClickRoom()
    {
        enterGame = true;
        int callFrom = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;

        EsObject room = GameInfo.listBanTrongPhong[callFrom];
        PelviRexLoadView.instance.showLoading();
        childRoomID = room.getInteger("3", 0);
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinGameByChild(GameInfo.zoneID, GameInfo.roomID, childRoomID));
        GameInfo.name_banchoi_select = string.Empty + room.getInteger("b", 0);
    }

    /// <summary>
    /// Leave events are ignored unless outPhong set isThoat; the flag is cleared before the scene
    /// change so it applies only once.
    /// </summary>
    private void onLeveRoom(LeaveRoomEvent ev)
    {
        Util.Log("RUN ON LEAVE ROOM ");
        if (isThoat)
        {
            Util.Log("RUN ON LEAVE ROOM 1 ");
            isThoat = false;
            Application.LoadLevel("SelectZone");
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Sends quitGame for the current zone and room after setting isThoat, so the following leave
    /// event takes the player back to SelectZone in onLeveRoom.
    /// </summary>
    public void outPhong()
    {
        Util.Log("SEND OUT ROOM ");
        isThoat = true;

        PelviRexLoadView.instance.showLoading();
        int zoneId = GameInfo.zoneID;
        int roomID = GameInfo.roomID;
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitGame(zoneId, roomID));
    }

    /// <summary>
    /// Looks up a room in GameInfo.arrPhong, which OnjoinChaneelNew fills, using the clicked
    /// button's index.
    /// </summary>
    public void chonPhong1()
    {
        int callFrom = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;

        EsObject phong = GameInfo.arrPhong[callFrom];
        Util.Log("wtf " + phong.ToString() + GameInfo.roomID + GameInfo.zoneID + GameInfo.name_plugin_select);
        // Only a room whose "406" value is 1 shows the loader here.
        if (phong.getInteger("406") == 1)
        {
            PelviRexLoadView.instance.showLoading();

        }
    }

    /// <summary>
    /// Loads the scene and then waits one fixed update; the Phom loader uses this.
    /// </summary>
    private IEnumerator _loadScene(string name)
    {
        Application.LoadLevel(name);
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Sends joinZoneNew with the event's "1" and "2" values after a 0.01 second wait, so the
    /// request leaves in a later frame than the handler that started it.
    /// </summary>
    private IEnumerator delayjoinGame(PluginMessageEvent ev)
    {
        yield return new WaitForSeconds(0.01f);
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
    }

    /// <summary>
    /// Central reply handler. A cmd of 4 from any plugin is an error and clears enterGame;
    /// otherwise the plugin name selects a branch. NodePlugin carries table, player and
    /// scene-change commands, while CashoutPlugin, GetCashoutItemsPlugin, NewsPlugin and
    /// UpdateUserInfoPlugin carry reward, news and account replies. Names after CashoutPlugin are
    /// matched with Contains, so a plugin name only has to include them.
    /// </summary>
    private void onPluginMessageEvent(PluginMessageEvent ev)
    {

        EsObject evt = ev.Parameters;
        int cmd = evt.getInteger("cmd", 0);
        string pluginName = ev.PluginName;

        // The error test comes before the plugin check, so cmd 4 never reaches any plugin branch.
        if (cmd == 4)
        {
            enterGame = false;
            onError(ev);
        }
        else if (pluginName.Equals("NodePlugin"))
        {
            switch (cmd)
            {
                case 0:
                    break;
                // When "r" is "World", the player is sent back to SelectZone; any other value only
                // hides the loader.
                case 5:

                    PelviRexLoadView.instance.hiddenLoading();
                    if (evt.getString("r", string.Empty).Equals("World"))
                    {
                        Application.LoadLevel("SelectZone");
                    }
                    break;
                case 13:
                    // Stores a joined table's settings: minimum stake, stake range, banker flag
                    // and name, and the state code "16".
                    GameInfo.minbet = ev.Parameters.getInteger("b");
                    GameInfo.rangeBetting = ev.Parameters.getIntegerArray("88", null);
                    GameInfo.hasBanker = ev.Parameters.getBoolean("58", false);
                    GameInfo.nameNhaCai = ev.Parameters.getString("u", string.Empty);
                    GameInfo.stateGameINT = ev.Parameters.getInteger("16", 0);
                    // State codes 1 to 12 map to texts and any other code to an empty text. The
                    // same table is repeated in the BaCay, MauBinh and Lieng loaders with an extra
                    // 13, and in the Poker loader without 12.
                    switch (GameInfo.stateGameINT)
                    {
                        case 1:
                            GameInfo.gameState = "Chờ người chơi.";
                            break;
                        case 2:
                            GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                            break;
                        case 3:
                            GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                            break;
                        case 4:
                            GameInfo.gameState = "Bàn đang chơi.";
                            break;
                        case 5:
                            GameInfo.gameState = "Bàn chơi đang kết thúc.";
                            break;
                        case 6:
                            GameInfo.gameState = "Chuẩn bị chia bài.";
                            break;
                        case 7:
                            GameInfo.gameState = "Chia bài";
                            break;
                        case 8:
                            GameInfo.gameState = "Xóc đĩa";
                            break;
                        case 9:
                            GameInfo.gameState = "Thời gian nhận đặt cược";
                            break;
                        case 10:
                            GameInfo.gameState = "Không nhận đặt cược nữa";
                            break;
                        case 11:
                            GameInfo.gameState = "Mở đĩa";
                            break;
                        case 12:
                            GameInfo.gameState = "Úp đĩa";
                            break;
                        default:
                            GameInfo.gameState = string.Empty;
                            break;
                    }
                    User.isReconnect = false;

                    // The game name picks the loader that builds the player list and opens the
                    // scene. Poker, Binh, Ba Cây and Liêng are not handled here; they arrive
                    // through their own commands below.
                    if (GameInfo.gameName.Equals("Đếm Lá Tự Do"))
                    {
                        onListPlayerTLMN(ev);
                    }
                    else if (GameInfo.gameName.Equals("Sâm"))
                    {
                        onListPlayerSam(ev);
                    }
                    else if (GameInfo.gameName.Equals("Phỏm Tự Do"))
                    {
                        Util.Log("RUN ROOM PHOM");
                        onListPlayerPhom(ev);
                    }
                    else if (GameInfo.gameName.Equals("Xóc Đĩa"))
                    {
                        Util.Log("RUN ROOM Xoc Dia");
                        onListPlayerXocDia(ev);
                    }
                    else if (GameInfo.gameName.Equals("Tài Xỉu"))
                    {
                        Util.Log("RUN ROOM Xoc Dia");
                        onListPlayerTaiXiu(ev);
                    }
                    else if (GameInfo.gameName.Equals("Đếm Lá SoLo"))
                    {
                        onListPlayerTLMN(ev);
                    }
                    else if (GameInfo.gameName.Equals("Phỏm SoLo"))
                    {
                        Util.Log("RUN ROOM PHOM");
                        onListPlayerPhom(ev);
                    }
                    break;

                case 14:
                    Util.Log("XOA NGUOI TU NGOAI ROOM");
                    string uuid14 = ev.Parameters.getString("5", string.Empty);
                    // Removes the first player whose uuid matches and leaves the loop at once, so
                    // the foreach does not continue over a list it has just changed. With no
                    // match, the list stays as it is.
                    foreach (Player p in GameInfo.arrPlayer)
                    {
                        if (p.uuid.Equals(uuid14))
                        {
                            GameInfo.arrPlayer.Remove(p);
                            break;
                        }
                    }
                    break;
                case 15:
                    Util.Log("ADD THEM NGUOI TU NGOAI ROOM");
                    EsObject evv15 = ev.Parameters;
                    // Builds a player with position default 4 and the fixed avatar name, appends
                    // it to the arrPlayer list made by the last loader, and republishes that list.
                    Player player15 = new Player();
                    player15.uuid = evv15.getString("5", string.Empty);
                    player15.userName = evv15.getString("u", string.Empty);
                    player15.money = evv15.getString("6", string.Empty);
                    player15.position = evv15.getInteger("9", 4);
                    player15.isOwner = evv15.getBoolean("11", false);
                    player15.avatar = "sg_avata";
                    arrPlayer.Add(player15);
                    GameInfo.arrPlayer = arrPlayer;
                    break;
                case 20:
                    Util.Log("CHIA BAI");
                    PelviRexLoadView.instance.hiddenLoading();
                    // The whole deal event is stored in GameInfo.evInforDealCard and the loader is
                    // hidden; Start clears the stored event on the next visit.
                    GameInfo.evInforDealCard = ev;
                    break;
                case 29:
                    // Commands 29, 31 and 32 change the table list only while no join is pending.
                    // 29 updates a table's "4" value, 31 adds a table and 32 removes one; see
                    // updateRoom.
                    if (!enterGame)
                    {
                        updateRoom(ev, 29);
                    }

                    break;
                case 31:
                    if (!enterGame)
                    {
                        updateRoom(ev, 31);
                    }

                    break;
                case 32:
                    Util.Log("XOA BAN");
                    if (!enterGame)
                    {
                        updateRoom(ev, 32);
                    }

                    break;
                case 105:
                    Debug.Log("Le Van An ");
                    // Only when "97" is true does this rejoin a zone through delayjoinGame. zoomid
                    // and roomid are read only for the log line.
                    if (ev.Parameters.getBoolean("97", false))
                    {
                        int zoomid = GameInfo.zoneID;
                        int roomid = GameInfo.roomID;
                        Debug.Log("send levea" + zoomid + "_" + roomid);
                        StartCoroutine(delayjoinGame(ev));
                    }
                    break;
                case 120:
                    Util.Log("ROOM IN FO");
                    StartCoroutine(delayjoinGame(ev));
                    break;
                case 121:
                    // Resets the remembered previous zone and room to -1 and joins the zone from
                    // "1" and "2" at once, without delayjoinGame's wait.
                    GameInfo.zoneIDOld = -1;
                    GameInfo.roomIDOld = -1;
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
                    break;
                case 111:
                    Util.Log("RUN 111 ROOM 111 ");
                    // Command 111 serves both Poker and Binh, so the game name decides the loader,
                    // and other games ignore it.
                    if (GameInfo.gameName.Equals("Poker"))
                    {
                        Util.Log("RUN ROOM POKER 111 ");
                        onListPlayerPocker(ev, 111);
                    }
                    else if (GameInfo.gameName.Equals("Binh"))
                    {
                        Util.Log("RUN ROOM Maubinh 111 ");
                        onListPlayerMauBinh(ev, 111);
                    }
                    break;
                case 114:
                    if (GameInfo.gameName.Equals("Poker"))
                    {
                        Util.Log("RUN ROOM POCKER 114");
                        onListPlayerPocker(ev, 114);
                    }
                    break;
                case 203:
                    if (GameInfo.gameName.Equals("Binh"))
                    {
                        Util.Log("RUN ROOM BINH 203");
                        onListPlayerMauBinh(ev, 203);
                    }
                    break;
                case 902:
                    if (GameInfo.gameName.Equals("Ba Cây"))
                    {
                        Util.Log("RUN ROOM BA CAY 902");
                        onListPlayerBaCay(ev, 902);
                    }
                    break;
                case 901:
                    if (GameInfo.gameName.Equals("Ba Cây"))
                    {
                        Util.Log("RUN ROOM BA CAY 901");
                        onListPlayerBaCay(ev, 901);
                    }
                    break;
                case 951:
                    if (GameInfo.gameName.Equals("Liêng"))
                    {
                        Util.Log("RUN ROOM GAME_LIENG 951");
                        onListPlayerLieng(ev, 951);
                    }
                    break;
                case 954:
                    if (GameInfo.gameName.Equals("Liêng"))
                    {
                        Util.Log("RUN ROOM GAME_LIENG 954");
                        onListPlayerLieng(ev, 954);
                    }
                    break;
                case 47:
                    // Only User.money changes here; LateUpdate copies it to the label.
                    User.money = ev.Parameters.getString("6", string.Empty);
                    break;
                case 48:
                    // The not-enough-money reply hides the loader but leaves enterGame set, unlike
                    // the cmd 4 error path.
                    PelviRexLoadView.instance.hiddenLoading();
                    PelviRexMess.instance.setText("Bạn không đủ tiền để tham gia phòng.");
                    break;
                default:
                    break;
            }

        }
        else if (pluginName.Equals("CashoutPlugin"))
        {
            // Both cashout replies go to handlers that only log.
            switch (cmd)
            {
                case 501:
                    OnNhanThuong(ev);
                    break;
                case 502:
                    OnDoiThuong(ev);
                    break;
                default:
                    break;
            }
        }
        else if (pluginName.Contains("GetCashoutItemsPlugin"))
        {
            // Any plugin whose name contains GetCashoutItemsPlugin goes to the same handler as cmd
            // 502.
            OnDoiThuong(ev);
        }
        else if (pluginName.Contains("NewsPlugin"))
        {
            OnTinTuc(ev);
        }
        else if (pluginName.Contains("UpdateUserInfoPlugin"))
        {
            PelviRexLoadView.instance.hiddenLoading();
            // 507 fills the info inputs with the "32", "35" and "36" values. 508 and 509 succeed
            // only when "62" is above 0; they then close the editor and reopen the user panel, and
            // 509 also clears the three password inputs.
            if (cmd == 507)
            {
                gO_ChangeInfo.transform.GetChild(5).GetComponent<UIInput>().value = evt.getString("32", string.Empty);
                gO_ChangeInfo.transform.GetChild(6).GetComponent<UIInput>().value = evt.getString("35", string.Empty);
                gO_ChangeInfo.transform.GetChild(7).GetComponent<UIInput>().value = evt.getString("36", string.Empty);

            }
            else if (cmd == 508)
            {
                // A "62" of 0 or less leaves the editor open with no message beyond the hidden
                // loader.
                if (evt.getInteger("62", 0) > 0)
                {
                    PelviRexMess.instance.setText("Cập nhật thông tin thành công.");
                    gO_ChangeInfo.SetActive(false);
                    gO_User.SetActive(true);
                }
            }
            else if (cmd == 509)
            {
                if (evt.getInteger("62", 0) > 0)
                {
                    PelviRexMess.instance.setText("Cập nhật mật khẩu thành công.");

                    gO_ChangePass.transform.GetChild(3).GetComponent<UIInput>().value = string.Empty;
                    gO_ChangePass.transform.GetChild(6).GetComponent<UIInput>().value = string.Empty;
                    gO_ChangePass.transform.GetChild(7).GetComponent<UIInput>().value = string.Empty;

                    gO_ChangePass.SetActive(false);
                    gO_User.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Raises the error event.
    /// </summary>
    private void onError(PluginMessageEvent ev)
    {
        // Hides the loader and maps the "ec" code to a message. Codes 60 to 68 and 80 to 82 have
        // texts; any other code, including a missing one read as 0, shows nothing.
        PelviRexLoadView.instance.hiddenLoading();
        int valuer = ev.Parameters.getInteger("ec", 0);
        switch (valuer)
        {
            case 60:
                PelviRexMess.instance.setText("Đổi thưởng không thành công");
                break;
            case 61:
                PelviRexMess.instance.setText("Không đủ tiền để đổi thưởng");
                break;
            case 62:
                PelviRexMess.instance.setText("Danh sách đổi thưởng trống.");
                break;
            case 63:
                PelviRexMess.instance.setText("Cập nhật thông tin người chơi không thành công.");
                break;
            case 64:
                PelviRexMess.instance.setText("Đổi mật khẩu không thành công");
                break;
            case 65:
                PelviRexMess.instance.setText("Mật khẩu không hợp lệ.");
                break;
            case 66:
                PelviRexMess.instance.setText("Không tìm thấy thông tin người chơi.");
                break;
            case 67:
                PelviRexMess.instance.setText("Mật khẩu trống");
                break;
            case 68:
                PelviRexMess.instance.setText("Không lây được dữ liệu từ facebook.");
                break;
            case 80:
                PelviRexMess.instance.setText("Nạp thẻ không thành công");
                break;
            case 81:
                PelviRexMess.instance.setText("Không đủ tiền để vào bàn.");
                break;
            case 82:
                PelviRexMess.instance.setText("Bàn chơi đã đầy.");
                break;
            default:
                break;
        }
    }

    public void OnNhanThuong(PluginMessageEvent ev)
    {
        Util.Log("RUN ON OnNhanThuong 1");
        Util.Log("RUN ON CHANEL 2");
    }
    public void OnDoiThuong(PluginMessageEvent ev)
    {
        Util.Log("RUN ON OnDoiThuong 1");
        Util.Log("RUN ON CHANEL 2");
    }
    /// <summary>
    /// Only cmd 505 with news type 4 changes anything. In that case the "75" text of the first
    /// element of array "72" becomes the stored notice and the marquee restarts with it.
    /// </summary>
    public void OnTinTuc(PluginMessageEvent ev)
    {
        Util.Log("RUN ON OnTinTuc 1");
        int tinTucType = ev.Parameters.getInteger("27", 0);
        if (ev.Parameters.getInteger("cmd", 0) == 505)
        {
            PelviRexLoadView.instance.hiddenLoading();
            if (tinTucType == 4)
            {
                Util.Log("NHAN BAN THONG BAO");
                EsObject[] listPhong = ev.Parameters.getEsObjectArray("72", null);
                if (listPhong != null)
                {
                    Util.Log("NHAN BAN THONG BAO 1 ");
                    // A missing array is skipped by the null check, while an empty one would fail
                    // here at index 0.
                    Save.strNotify = listPhong[0].getString("75", string.Empty);
                    lbNotify.GetComponent<TweenPosition>().enabled = false;
                    lbNotify.text = Save.strNotify;
                    float widthLbl = lbNotify.GetComponent<UILabel>().width / 2 + 300;
                    lbNotify.GetComponent<TweenPosition>().from = new Vector3(widthLbl, 0, 0);
                    lbNotify.GetComponent<TweenPosition>().to = new Vector3(-widthLbl, 0, 0);
                    lbNotify.GetComponent<TweenPosition>().duration = (10 * widthLbl / 300);
                    lbNotify.GetComponent<TweenPosition>().PlayForward();
                    Util.Log("NHAN BAN THONG BAO 2 " + Save.strNotify);
                }
            }
        }
    }





    /// <summary>
    /// 777 serves as a default to tell whether "300" is present before it is read again without a
    /// default. 305 removes a table through onCoBanBiHuy, and 304 and all other codes do nothing.
    /// </summary>
    private void handleOnChannel(PluginMessageEvent ev)
    {
        if (ev.Parameters.getInteger("300", 777) != 777)
        {
            int valuer = ev.Parameters.getInteger("300");
            switch (valuer)
            {
                case 304:
                    break;
                case 305: //box bi huy
                    onCoBanBiHuy(ev);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Acts only when a "data" object is present, but matches the table by the top-level "3" value.
    /// The first table with that child id is removed, then the grid is emptied and redrawn.
    /// </summary>
    private void onCoBanBiHuy(PluginMessageEvent ev)
    {
        EsObject dataReceive = ev.Parameters.getEsObject("data", null);
        if (dataReceive != null)
        {
            for (int i = 0; i < listBanTrongPhong.Count; i++)
            {
                EsObject item = listBanTrongPhong[i];
                int childIDTemp = ev.Parameters.getInteger("3");
                if (item.getInteger("3") == childIDTemp)
                {
                    listBanTrongPhong.Remove(item);
                    break;
                }
            }
            // Each NGUITools.Destroy call detaches the child from gridRoom at once, which is what
            // makes childCount fall and ends the loop.
            while (gridRoom.transform.childCount > 0)
            {
                NGUITools.Destroy(gridRoom.transform.GetChild(0).gameObject);
            }
            reloadGird();
        }
    }

    /// <summary>
    /// update room when have changed information in room players
    /// </summary>
    private void updateRoom(PluginMessageEvent ev, int type)
    {
        // 29 writes the new "4" value into the matching table in place, and 32 removes the first
        // table with the given child id. 31 appends the "data" object as a new table without
        // checking for a duplicate child id. In every case, matched or not, the grid is emptied
        // and redrawn, which recomputes numberOnline, button indices and any new quick-create
        // stakes.
        if (type == 29)
        {
            int childIDTemp = ev.Parameters.getInteger("3", 0);
            for (int i = 0; i < listBanTrongPhong.Count; i++)
            {
                EsObject item = listBanTrongPhong[i];
                if (item.getInteger("3") == childIDTemp)
                {
                    item.setInteger("4", ev.Parameters.getInteger("4", 0));
                    listBanTrongPhong[i] = item;
                    break;
                }
            }
        }
        else if (type == 32)
        {
            Util.Log("XOA BAN NHE");
            int childIDTemp = ev.Parameters.getInteger("3");
            for (int i = 0; i < listBanTrongPhong.Count; i++)
            {
                EsObject item = listBanTrongPhong[i];
                if (item.getInteger("3") == childIDTemp)
                {
                    listBanTrongPhong.Remove(item);
                    break;
                }
            }
        }
        else if (type == 31)
        {
            // If "data" is absent, the default null is what gets appended to the list.
            EsObject camonObj = ev.Parameters.getEsObject("data", null);
            listBanTrongPhong.Add(camonObj);
        }

        // NGUITools.Destroy detaches each child immediately, so childCount falls and the loop
        // ends. reloadGird then finds the grid already empty.
        while (gridRoom.transform.childCount > 0)
        {
            NGUITools.Destroy(gridRoom.transform.GetChild(0).gameObject);
        }
        reloadGird();
    }

    /// <summary>
    /// Builds the player list from array "18", where an absent array gives an empty list, and
    /// publishes it. It then pings the server and opens the Phom scene through _loadScene.
    /// </summary>
    public void onListPlayerPhom(PluginMessageEvent ev)
    {
        isPush = true;
        Util.Log("load vao game PHOM nao");
        EsObject[] listPlayer = ev.Parameters.getEsObjectArray("18", null);
        arrPlayer = new List<Player>();
        if (listPlayer != null)
        {
            for (int i = 0; i < listPlayer.Length; i++)
            {
                EsObject item = listPlayer[i];
                Player player1 = new Player();
                player1.uuid = item.getString("5", string.Empty);
                player1.userName = item.getString("u", string.Empty);
                player1.money = item.getString("6", string.Empty);
                player1.position = item.getInteger("9", 0);
                player1.isOwner = item.getBoolean("11", false);
                arrPlayer.Add(player1);

            }
        }
        GameInfo.arrPlayer = arrPlayer;

        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
        StartCoroutine(_loadScene("Phom"));
    }

    /// <summary>
    /// 902 describes one player in "p" and opens the BaCay scene. 901 carries the full table: state
    /// "16", then seated players "pP" followed by waiting players "wP" in one list that replaces
    /// GameInfo.arrPlayer; no scene is loaded on that path. Both paths end by turning the state
    /// code into text.
    /// </summary>
    public void onListPlayerBaCay(PluginMessageEvent ev, int type)
    {
        isPush = true;
        int gameState1 = 0;
        Util.Log("load vao game BaCay");
        EsObject evt = ev.Parameters;
        arrPlayer = new List<Player>();
        if (type == 902)
        {
            // The "p" object is read with a null default, so the reads that follow need it to be
            // present.
            EsObject evTemp = evt.getEsObject("p", null);
            Player player1 = new Player();
            player1.uuid = evTemp.getString("5", string.Empty);
            player1.userName = evTemp.getString("u", string.Empty);
            player1.money = evTemp.getString("6", string.Empty);
            player1.position = evTemp.getInteger("9", 0);
            arrPlayer.Add(player1);

            // The single player is added to the existing shared list rather than replacing it; the
            // list is created only if none exists yet.
            if (GameInfo.arrPlayer == null)
            {
                GameInfo.arrPlayer = new List<Player>();
            }
            GameInfo.arrPlayer.Add(player1);
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
            Application.LoadLevel("BaCay");
        }
        else if (type == 901)
        {
            // The per-call arrPlayer is cleared and refilled, seated players first, then waiting
            // ones, before it becomes the shared list.
            Util.Log("load vao game BaCay 901");
            gameState1 = evt.getInteger("16", 0);
            EsObject[] listPlayer = ev.Parameters.getEsObjectArray("pP", null);
            arrPlayer.Clear();
            if (listPlayer != null)
            {
                for (int i = 0; i < listPlayer.Length; i++)
                {
                    EsObject item = listPlayer[i];
                    Player player1 = new Player();
                    player1.uuid = item.getString("5", string.Empty);
                    player1.userName = item.getString("u", string.Empty);
                    player1.money = item.getString("6", string.Empty);
                    player1.position = item.getInteger("9", 0);
                    arrPlayer.Add(player1);

                }
            }

            EsObject[] listPlayerNgoaiBan = ev.Parameters.getEsObjectArray("wP", null);
            if (listPlayerNgoaiBan != null)
            {
                for (int i = 0; i < listPlayerNgoaiBan.Length; i++)
                {
                    EsObject item = listPlayerNgoaiBan[i];
                    Player player1 = new Player();
                    player1.uuid = item.getString("5", string.Empty);
                    player1.userName = item.getString("u", string.Empty);
                    player1.money = item.getString("6", string.Empty);
                    player1.position = item.getInteger("9", 0);
                    arrPlayer.Add(player1);
                }
            }
            GameInfo.arrPlayer = arrPlayer;

            Util.Log("MANG NGOAI ROOM GAME " + GameInfo.arrPlayer.Count);
        }
        // On the 902 path the state stays 0, so the text becomes empty. LoadLevel takes effect
        // later, so this assignment still happens before the new scene starts.
        switch (gameState1)
        {
            case 1:
                GameInfo.gameState = "Chờ người chơi.";
                break;
            case 2:
                GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                break;
            case 3:
                GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                break;
            case 4:
                GameInfo.gameState = "Bàn đang chơi.";
                break;
            case 5:
                GameInfo.gameState = "Bàn chơi đang kết thúc.";
                break;
            case 6:
                GameInfo.gameState = "Chuẩn bị chia bài.";
                break;
            case 7:
                GameInfo.gameState = "Chia bài";
                break;
            case 8:
                GameInfo.gameState = "Xóc đĩa";
                break;
            case 9:
                GameInfo.gameState = "Thời gian nhận đặt cược";
                break;
            case 10:
                GameInfo.gameState = "Không nhận đặt cược nữa";
                break;
            case 11:
                GameInfo.gameState = "Mở đĩa";
                break;
            case 12:
                GameInfo.gameState = "Úp đĩa";
                break;
            case 13:
                GameInfo.gameState = "Đang xếp";
                break;
            default:
                GameInfo.gameState = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Only 114 does full work. It stores community cards, timers, the current player's uuid when
    /// "cP" is present, and the stake and money limits from "gD". It then builds seated players
    /// from "ps" followed by waiting players from "wP", publishes the list, pings and opens the
    /// Pocker scene. For 111 the state stays 0, so only an empty state text results.
    /// </summary>
    public void onListPlayerPocker(PluginMessageEvent ev, int type)
    {
        isPush = true;
        int gameState1 = 0;
        Util.Log("load vao game POCKER");
        EsObject evt = ev.Parameters;
        arrPlayer = new List<Player>();
        if (type == 114)
        {
            gameState1 = evt.getInteger("16", 0);

            GameInfo.communityCards = evt.getIntegerArray("cCs", null);
            GameInfo.remainingTime = evt.getInteger("rmT", 0);
            GameInfo.totalTime = evt.getInteger("tT", 0);
            // The current player's uuid is set only when "cP" exists; otherwise the value cleared
            // in Start remains.
            if (evt.getEsObject("cP", null) != null)
            {
                GameInfo.uuidCurrent = evt.getEsObject("cP").getString("5", string.Empty);

                Debug.Log("coooooooooooooooooooooo " + GameInfo.uuidCurrent + "va" + GameInfo.remainingTime);
            }
            // "gD" is read with a null default, so the minimum stake and money limits need it to
            // be present.
            EsObject evTemp = evt.getEsObject("gD", null);
            GameInfo.minbet = evTemp.getInteger("b", 0);
            GameInfo.minMoney = evTemp.getString("mM", string.Empty);
            GameInfo.maxMoney = evTemp.getString("MM", string.Empty);
            arrPlayer.Clear();
            EsObject[] listPlayer = ev.Parameters.getEsObjectArray("ps", null);
            if (listPlayer != null)
            {
                for (int i = 0; i < listPlayer.Length; i++)
                {
                    EsObject item = listPlayer[i];
                    Player player1 = new Player();
                    player1.uuid = item.getString("5", string.Empty);
                    player1.userName = item.getString("u", string.Empty);
                    player1.money = item.getString("6", string.Empty);
                    player1.moneyUseInGame = item.getString("mU", string.Empty);
                    player1.position = item.getInteger("9", 0);
                    player1.currentBet = item.getString("cB", string.Empty);
                    player1.isOwner = item.getBoolean("11", false);
                    // Seated players get an action text from convertGameState and the card flag;
                    // waiting players from "wP" get neither.
                    player1.stringState = convertGameState(item.getString("16", string.Empty));
                    player1.isHaveCardPoker = true;
                    arrPlayer.Add(player1);
                }
            }

            EsObject[] listPlayerNgoaiBan = ev.Parameters.getEsObjectArray("wP", null);
            if (listPlayerNgoaiBan != null)
            {
                for (int i = 0; i < listPlayerNgoaiBan.Length; i++)
                {
                    EsObject item = listPlayerNgoaiBan[i];
                    Player player1 = new Player();
                    player1.uuid = item.getString("5", string.Empty);
                    player1.userName = item.getString("u", string.Empty);
                    player1.money = item.getString("6", string.Empty);
                    player1.moneyUseInGame = item.getString("mU", string.Empty);
                    player1.position = item.getInteger("9", 0);
                    player1.currentBet = item.getString("cB", string.Empty);
                    player1.isOwner = item.getBoolean("11", false);
                    arrPlayer.Add(player1);
                }
            }
            GameInfo.arrPlayer = arrPlayer;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
            Application.LoadLevel("Pocker");
        }
        // This state table stops at 11, so codes 12 and above give an empty text for Poker.
        switch (gameState1)
        {
            case 1:
                GameInfo.gameState = "Chờ người chơi.";
                break;
            case 2:
                GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                break;
            case 3:
                GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                break;
            case 4:
                GameInfo.gameState = "Bàn đang chơi.";
                break;
            case 5:
                GameInfo.gameState = "Bàn chơi đang kết thúc.";
                break;
            case 6:
                GameInfo.gameState = "Chuẩn bị chia bài.";
                break;
            case 7:
                GameInfo.gameState = "Chia bài";
                break;
            case 8:
                GameInfo.gameState = "Xóc đĩa";
                break;
            case 9:
                GameInfo.gameState = "Thời gian nhận đặt cược";
                break;
            case 10:
                GameInfo.gameState = "Không nhận đặt cược nữa";
                break;
            case 11:
                GameInfo.gameState = "Mở đĩa";
                break;
            default:
                GameInfo.gameState = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Maps action codes "1" to "8" to display words or fixed keys. Any other string, including an
    /// empty one, is returned unchanged, so "9" stays "9".
    /// </summary>
    public string convertGameState(string me)
    {
        string converString = string.Empty;
        if (me.Equals("7"))
        {
            converString = "Xem Bài";
        }
        else if (me.Equals("8"))
        {
            converString = "quitGame";
        }
        else if (me.Equals("6"))
        {
            converString = "Bỏ Bài";
        }
        else if (me.Equals("5"))
        {
            converString = "allIn";
        }
        else if (me.Equals("4"))
        {
            converString = "Thêm cược";
        }
        else if (me.Equals("3"))
        {
            converString = "Theo";
        }
        else if (me.Equals("2"))
        {
            converString = "bigBlind";
        }
        else if (me.Equals("1"))
        {
            converString = "smallBlind";
        }
        else
        {
            converString = me;
        }
        return converString;
    }


    /// <summary>
    /// 111 describes one player in "p", adds it to the existing shared list (created if null) and
    /// opens the Binh scene. 203 carries the full table: state "16", seated players "pP" marked as
    /// playing, then waiting players "wP" marked as not playing, replacing GameInfo.arrPlayer
    /// without loading a scene.
    /// </summary>
    public void onListPlayerMauBinh(PluginMessageEvent ev, int type)
    {
        isPush = true;
        int gameState1 = 0;
        Util.Log("load vao game MauBinh");
        EsObject evt = ev.Parameters;
        arrPlayer = new List<Player>();
        if (type == 111)
        {
            Util.Log("load vao game MauBinh111");

            // getEsObject is called here without a default, so the event must carry "p".
            EsObject esok = evt.getEsObject("p");
            Player player1 = new Player();
            player1.uuid = esok.getString("5", string.Empty);
            player1.userName = esok.getString("u", string.Empty);
            player1.money = esok.getString("6", string.Empty);
            player1.position = esok.getInteger("9", 0);
            player1.currentBet = esok.getString("cB", string.Empty);
            player1.isOwner = esok.getBoolean("11", false);

            arrPlayer.Add(player1);

            // As in the BaCay loader, the player joins the shared list instead of replacing it.
            if (GameInfo.arrPlayer == null)
            {
                GameInfo.arrPlayer = new List<Player>();
            }

            GameInfo.arrPlayer.Add(player1);
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
            Application.LoadLevel("Binh");
        }
        else if (type == 203)
        {
            // Only this path reads a state code; the 111 path leaves it at 0, which gives an empty
            // state text.
            Util.Log("load vao game MauBinh203");
            gameState1 = evt.getInteger("16", 0);
            EsObject[] listPlayer = ev.Parameters.getEsObjectArray("pP", null);
            arrPlayer.Clear();
            if (listPlayer != null)
            {
                for (int i = 0; i < listPlayer.Length; i++)
                {
                    EsObject item = listPlayer[i];
                    Player player1 = new Player();
                    player1.uuid = item.getString("5", string.Empty);
                    player1.userName = item.getString("u", string.Empty);
                    player1.money = item.getString("6", string.Empty);
                    player1.position = item.getInteger("9", 0);
                    player1.currentBet = item.getString("cB", string.Empty);
                    player1.isOwner = item.getBoolean("11", false);
                    // isPlayingPlayer separates seated players (true) from waiting ones (false) in
                    // the one combined list.
                    player1.isPlayingPlayer = true;
                    arrPlayer.Add(player1);
                }
            }

            EsObject[] listPlayerNgoaiBan = ev.Parameters.getEsObjectArray("wP", null);
            if (listPlayerNgoaiBan != null)
            {
                for (int i = 0; i < listPlayerNgoaiBan.Length; i++)
                {
                    EsObject item = listPlayerNgoaiBan[i];
                    Player player1 = new Player();
                    player1.uuid = item.getString("5", string.Empty);
                    player1.userName = item.getString("u", string.Empty);
                    player1.money = item.getString("6", string.Empty);
                    player1.position = item.getInteger("9", 0);
                    player1.currentBet = item.getString("cB", string.Empty);
                    player1.isOwner = item.getBoolean("11", false);
                    player1.isPlayingPlayer = false;
                    arrPlayer.Add(player1);
                }
            }
            GameInfo.arrPlayer = arrPlayer;

            Util.Log("MANG NGOAI ROOM GAME " + GameInfo.arrPlayer.Count);

        }
        switch (gameState1)
        {
            case 1:
                GameInfo.gameState = "Chờ người chơi.";
                break;
            case 2:
                GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                break;
            case 3:
                GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                break;
            case 4:
                GameInfo.gameState = "Bàn đang chơi.";
                break;
            case 5:
                GameInfo.gameState = "Bàn chơi đang kết thúc.";
                break;
            case 6:
                GameInfo.gameState = "Chuẩn bị chia bài.";
                break;
            case 7:
                GameInfo.gameState = "Chia bài";
                break;
            case 8:
                GameInfo.gameState = "Xóc đĩa";
                break;
            case 9:
                GameInfo.gameState = "Thời gian nhận đặt cược";
                break;
            case 10:
                GameInfo.gameState = "Không nhận đặt cược nữa";
                break;
            case 11:
                GameInfo.gameState = "Mở đĩa";
                break;
            case 12:
                GameInfo.gameState = "Úp đĩa";
                break;
            case 13:
                GameInfo.gameState = "Đang xếp";
                break;
            default:
                GameInfo.gameState = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Opens the XocDia scene without building a player list or pinging the server;
    /// onListPlayerTaiXiu does the same for the TaiXiu scene.
    /// </summary>
    public void onListPlayerXocDia(PluginMessageEvent ev)
    {
        isPush = true;
        Util.Log("load vao game XocDia");
        Application.LoadLevel("XocDia");
    }
    public void onListPlayerTaiXiu(PluginMessageEvent ev)
    {
        isPush = true;
        Util.Log("load vao game XocDia");
        Application.LoadLevel("TaiXiu");
    }


    /// <summary>
    /// Refreshes the money and VIP labels every frame, so changes from cmd 47 or other code appear
    /// without an explicit redraw.
    /// </summary>
    void LateUpdate()
    {
        lblMoney.text = GameInfo.convertMoney(User.money);
        go_Exp.transform.GetChild(1).GetComponent<UILabel>().text = User.vip + string.Empty;
    }

    /// <summary>
    /// Builds the player list from array "18", where an absent array gives an empty list, and
    /// publishes it with the clicked table's child id. It then pings and opens the TlmnDemLa scene;
    /// both "Đếm Lá" game names use it.
    /// </summary>
    public void onListPlayerTLMN(PluginMessageEvent ev)
    {
        isPush = true;
        Util.Log("load vao game tien len nao");
        EsObject[] listPlayer = ev.Parameters.getEsObjectArray("18", null);
        arrPlayer = new List<Player>();
        if (listPlayer != null)
        {
            for (int i = 0; i < listPlayer.Length; i++)
            {
                EsObject item = listPlayer[i];
                Player player1 = new Player();
                player1.uuid = item.getString("5", string.Empty);
                player1.userName = item.getString("u", string.Empty);
                player1.money = item.getString("6", string.Empty);
                player1.position = item.getInteger("9", 0);
                player1.isOwner = item.getBoolean("11", false);
                arrPlayer.Add(player1);

            }
        }
        GameInfo.arrPlayer = arrPlayer;
        // childRoomID is set only by onClickRoom, so a join started from a quick-create button or
        // an invite passes whatever value was there before.
        GameInfo.childIdRoom = childRoomID;

        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
        Application.LoadLevel("TlmnDemLa");

    }

    /// <summary>
    /// Same steps as onListPlayerTLMN but opens the GameXam scene.
    /// </summary>
    public void onListPlayerSam(PluginMessageEvent ev)
    {
        isPush = true;
        Util.Log("load vao game sam nao");
        EsObject[] listPlayer = ev.Parameters.getEsObjectArray("18", null);
        arrPlayer = new List<Player>();
        if (listPlayer != null)
        {
            for (int i = 0; i < listPlayer.Length; i++)
            {
                EsObject item = listPlayer[i];
                Player player1 = new Player();
                player1.uuid = item.getString("5", string.Empty);
                player1.userName = item.getString("u", string.Empty);
                player1.money = item.getString("6", string.Empty);
                player1.position = item.getInteger("9", 0);
                player1.isOwner = item.getBoolean("11", false);
                arrPlayer.Add(player1);

            }
        }
        GameInfo.arrPlayer = arrPlayer;
        GameInfo.childIdRoom = childRoomID;

        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
        Application.LoadLevel("GameXam");

    }

    /// <summary>
    /// 954 describes one player in "p", adds it to the existing shared list (created if null) and
    /// opens the Lieng scene. 951 carries the full table: state "16", seated "pP" then waiting "wP"
    /// players in one list that replaces GameInfo.arrPlayer, with no scene load.
    /// </summary>
    public void onListPlayerLieng(PluginMessageEvent ev, int type)
    {
        isPush = true;
        int gameState1 = 0;
        Util.Log("load vao game LIENG");
        EsObject evt = ev.Parameters;
        arrPlayer = new List<Player>();
        // On this path the state stays 0, so the switch below sets an empty text.
        if (type == 954)
        {
            EsObject evTemp = evt.getEsObject("p", null);
            Player player1 = new Player();
            player1.uuid = evTemp.getString("5", string.Empty);
            player1.userName = evTemp.getString("u", string.Empty);
            player1.money = evTemp.getString("6", string.Empty);
            player1.position = evTemp.getInteger("9", 0);
            arrPlayer.Add(player1);

            if (GameInfo.arrPlayer == null)
            {
                GameInfo.arrPlayer = new List<Player>();
            }
            GameInfo.arrPlayer.Add(player1);
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
            Application.LoadLevel("Lieng");
        }
        else if (type == 951)
        {
            // The per-call list is cleared and refilled with seated players first and waiting ones
            // after.
            Util.Log("load vao game LIENG 951");
            gameState1 = evt.getInteger("16", 0);
            EsObject[] listPlayer = ev.Parameters.getEsObjectArray("pP", null);
            arrPlayer.Clear();
            if (listPlayer != null)
            {
                for (int i = 0; i < listPlayer.Length; i++)
                {

                    EsObject item = listPlayer[i];
                    Player player1 = new Player();
                    player1.uuid = item.getString("5", string.Empty);
                    player1.userName = item.getString("u", string.Empty);
                    player1.money = item.getString("6", string.Empty);
                    player1.position = item.getInteger("9", 0);
                    arrPlayer.Add(player1);

                }
            }

            EsObject[] listPlayerNgoaiBan = ev.Parameters.getEsObjectArray("wP", null);
            if (listPlayerNgoaiBan != null)
            {
                for (int i = 0; i < listPlayerNgoaiBan.Length; i++)
                {
                    EsObject item = listPlayerNgoaiBan[i];
                    Player player1 = new Player();
                    player1.uuid = item.getString("5", string.Empty);
                    player1.userName = item.getString("u", string.Empty);
                    player1.money = item.getString("6", string.Empty);
                    player1.position = item.getInteger("9", 0);
                    arrPlayer.Add(player1);
                }
            }

            GameInfo.arrPlayer = arrPlayer;

            Util.Log("MANG NGOAI ROOM GAME " + GameInfo.arrPlayer.Count);

        }
        switch (gameState1)
        {
            case 1:
                GameInfo.gameState = "Chờ người chơi.";
                break;
            case 2:
                GameInfo.gameState = "Chờ người chơi sẵn sàng.";
                break;
            case 3:
                GameInfo.gameState = "Chờ chủ bàn bắt đầu.";
                break;
            case 4:
                GameInfo.gameState = "Bàn đang chơi.";
                break;
            case 5:
                GameInfo.gameState = "Bàn chơi đang kết thúc.";
                break;
            case 6:
                GameInfo.gameState = "Chuẩn bị chia bài.";
                break;
            case 7:
                GameInfo.gameState = "Chia bài";
                break;
            case 8:
                GameInfo.gameState = "Xóc đĩa";
                break;
            case 9:
                GameInfo.gameState = "Thời gian nhận đặt cược";
                break;
            case 10:
                GameInfo.gameState = "Không nhận đặt cược nữa";
                break;
            case 11:
                GameInfo.gameState = "Mở đĩa";
                break;
            case 12:
                GameInfo.gameState = "Úp đĩa";
                break;
            case 13:
                GameInfo.gameState = "Đang xếp";
                break;
            default:
                GameInfo.gameState = string.Empty;
                break;
        }
    }



    /// <summary>
    /// Only a "300" value of 400 replaces GameInfo.arrPhong, which chonPhong1 indexes; a missing
    /// "401" stores null.
    /// </summary>
    public void OnjoinChaneelNew(PluginMessageEvent ev)
    {
        if (ev.Parameters.getInteger("300", 0) == 400)
        {
            GameInfo.arrPhong = ev.Parameters.getEsObjectArray("401", null);
        }
    }

    public void donothing()
    {
    }

    /// <summary>
    /// Removes the four handlers added in Start. A new delegate built from the same method and this
    /// instance compares equal to the one added, so -= finds and removes it. The null check skips
    /// removal when goSocket was never set.
    /// </summary>
    void OnDestroy()
    {
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
            goSocket.GetComponent<PelviRexSocket>().MyLeaveRoomEvent -= new PelviRexSocket.DelegateLeaveRoomEvent(onLeveRoom);
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);
            goSocket.GetComponent<PelviRexSocket>().MyJoinRoomEvent -= new PelviRexSocket.DelegateJoinRoomEvent(onJoinRoomEvent);
        }
    }
}
