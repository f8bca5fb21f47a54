/*
 * Drives the game-selection screen. Start fills labels from static User and Save state and shows
 * or hides the top-up, exchange and news entries by User.charing. It also subscribes
 * onPluginMessageEvent to the socket object's event and starts two coroutines: one sets up the
 * scrolling notice, the other requests news. Button handlers read UI inputs and send requests
 * through the socket, usually with the loading view shown. Replies return through
 * onPluginMessageEvent, which routes them by cmd and plugin name. A zone reply fills listBanChoi,
 * hands it to GameInfo and loads SelectRoom. OnDestroy removes the subscription.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Electrotank.Electroserver5.Api;

/// <summary>
/// Needs an object named PelviRexSocket in the loaded scene, since Start finds it by name and every
/// request goes through its PelviRexSocket component.
/// </summary>
public class SelectZoneVC : MonoBehaviour
{
    /// <summary>
    /// Each child must have a first child carrying both a UIButton and a ButtonControllerVC;
    /// reloadGird attaches clickListener to that button.
    /// </summary>
    public GameObject gridZonesGame;
    public UIAtlas alltesTet;
    // objects
    public UILabel lblUseName;
    public UILabel lblMoney;
    /// <summary>
    /// Assigned in Start and used by every send; OnDestroy checks it for null before unsubscribing.
    /// </summary>
    GameObject goSocket;

    // popo up
    public GameObject gO_User;
    public GameObject gO_Help;
    public GameObject gO_ChangeInfo;
    public GameObject gO_GiftCode;
    public GameObject gO_NAPTIEN;
    public GameObject gO_NhanThuong;
    public GameObject gO_DoiThuong;
    public GameObject gO_News;
    public UIInput tfGiftCode;
    public UILabel lbNotify;
    public delegate void DelegateBuySuccesfulGoldResponse(EsObject obj);
    public event DelegateBuySuccesfulGoldResponse MyDelegateBuyGold;
    /// <summary>
    /// Created in Start and refilled by OnZonesGame and OnjoinChaneelNew. The same instance is
    /// assigned to GameInfo.listBanTrongPhong, so clearing or refilling it here changes what
    /// GameInfo holds as well.
    /// </summary>
    List<EsObject> listBanChoi;

    // button control game
    public GameObject go_btn_giftcode;


    // popup success
    public GameObject go_popupRegisterSuc;

    // popup - Replace UI Button 
    public GameObject go_btChangeInfo;
    public GameObject go_btChangePass;
    public GameObject go_btChangeAvar;
    public GameObject go_btInfomation;

    // popup Views
    public GameObject go_viewChangeInfo;
    public GameObject go_viewChangePass;
    public GameObject go_viewInformation;

    // type button _ Loading data _Info
    int typeButton;

    // level - vip 
    public GameObject go_Exp;
    public UISprite spr_progresLev;
    public UISprite spr_progresVip;

    // Thông Tin
    public GameObject go_Infor;

    // THông Báo
    public GameObject goThongBao;
    public UILabel txtThongBao;

    public GameObject goNotify;
    public GameObject hotline;

    public GameObject goQuitGame;

    /// <summary>
    /// Set by SendTinTuc just before the scene changes; otherwise it is only written to the log.
    /// </summary>
    bool isClickNews;

    // button action
    public void onClickChangePass()
    {
        // Each of the four tab handlers gives its own button sprite pp_bt5 and a pink label, and
        // resets the other three to pp_bt4 with white labels.
        go_btChangePass.GetComponent<UIButton>().normalSprite = "pp_bt5";
        go_btChangeInfo.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btChangeAvar.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btInfomation.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btChangePass.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 159, 159, 255);
        go_btChangeInfo.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        go_btChangeAvar.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        go_btInfomation.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        // typeButton picks the branch onChange takes: 0 reads the password fields, 1 reads the
        // info fields, and 2 (set by the avatar tab) falls to the default, which sends nothing.
        typeButton = 0;
        go_viewChangePass.SetActive(true);
        go_viewChangeInfo.SetActive(false);
        go_viewInformation.SetActive(false);
    }
    public void onClickInformation()
    {
        // typeButton is left unchanged here, so pressing the change button while this tab is shown
        // acts on whichever of the password or info tab was opened last.
        go_btChangeInfo.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btChangePass.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btChangeAvar.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btInfomation.GetComponent<UIButton>().normalSprite = "pp_bt5";
        go_btChangeInfo.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        go_btChangePass.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        go_btChangeAvar.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        go_btInfomation.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 159, 159, 255);
        go_viewInformation.SetActive(true);
        go_viewChangeInfo.SetActive(false);
        go_viewChangePass.SetActive(false);
    }
    public void onClickChangeInfo()
    {
        go_btChangeInfo.GetComponent<UIButton>().normalSprite = "pp_bt5";
        go_btChangePass.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btChangeAvar.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btInfomation.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btChangeInfo.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 159, 159, 255);
        go_btChangePass.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        go_btChangeAvar.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        go_btInfomation.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        typeButton = 1;
        go_viewChangeInfo.SetActive(true);
        go_viewChangePass.SetActive(false);
        go_viewInformation.SetActive(false);
        // Opening the info tab also requests the current user info and shows loading until a reply
        // hides it. The UpdateUserInfoPlugin branch with cmd 507 writes the three fields back.
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserInfo());
    }
    public void onClickChangeAvatar()
    {
        go_btChangeAvar.GetComponent<UIButton>().normalSprite = "pp_bt5";
        go_btChangePass.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btChangeInfo.GetComponent<UIButton>().normalSprite = "pp_bt4";
        go_btInfomation.GetComponent<UIButton>().normalSprite = "pp_bt4";
        // Unlike the other tabs, this one deactivates the whole change-info popup and only shows a
        // message. Its typeButton value of 2 makes onChange do nothing.
        gO_ChangeInfo.SetActive(false);
        typeButton = 2;
        go_btChangeAvar.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 159, 159, 255);
        go_btChangeInfo.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        go_btChangePass.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        go_btInfomation.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(255, 255, 255, 255);
        PelviRexMess.instance.setText("Chức năng này đang được hoàn thiện !");
    }
    /// <summary>
    /// Submits the form that typeButton points at. Checks are local, and a request is sent only
    /// when they pass, with the loading view shown until a reply handler hides it.
    /// </summary>
    public void onChange()
    {
        switch (typeButton)
        {
            case 0:// change pass
                // Fields are read by child index, not by on-screen order: child 2 is the old
                // password, child 0 the new one and child 1 its confirmation. Reordering the
                // children of go_viewChangePass changes which value goes where.
                string oldPass = go_viewChangePass.transform.GetChild(2).GetComponent<UIInput>().value;
                string newPass = go_viewChangePass.transform.GetChild(0).GetComponent<UIInput>().value;
                string conFirmPass = go_viewChangePass.transform.GetChild(1).GetComponent<UIInput>().value;
                // A field counts as missing only when it is exactly empty, so a value of spaces
                // passes this check and is sent.
                if (oldPass.Equals(string.Empty) || newPass.Equals(string.Empty) || conFirmPass.Equals(string.Empty))
                    PelviRexMess.instance.setText("Nhập thiếu thông tin.");
                else
                {
                    // The comparison is exact and case-sensitive, so "abc" against "Abc" is
                    // rejected before anything is sent.
                    if (!newPass.Equals(conFirmPass))
                        PelviRexMess.instance.setText("Pass nhập lại không đúng.");
                    else
                    {
                        PelviRexLoadView.instance.showLoading();
                        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.changePass(oldPass, newPass));
                    }
                }
                break;
            case 1:// change info

                // Child 1 is sent as the phone number, child 0 as the email and child 2 as the
                // address. The cmd 507 reply writes back into the same children.
                string phoneNumber = go_viewChangeInfo.transform.GetChild(1).GetComponent<UIInput>().value;
                string email = go_viewChangeInfo.transform.GetChild(0).GetComponent<UIInput>().value;
                string address = go_viewChangeInfo.transform.GetChild(2).GetComponent<UIInput>().value;
                // All three must be non-empty. One blank field takes the else branch, which shows
                // a message and sends nothing.
                if (!(phoneNumber.Equals(string.Empty) || email.Equals(string.Empty) || address.Equals(string.Empty)))
                {
                    PelviRexLoadView.instance.showLoading();
                    goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.changeUserInfo(phoneNumber, email, address));
                }
                else
                    PelviRexMess.instance.setText("Nhập thiếu Số điện thoại, Email hoặc địa chỉ.");
                break;
            default:
                break;
        }
    }
    public void doNothing()
    {
       // do nothing
    }
    /// <summary>
    /// Clearing Save.isRegisterAccount stops Start from showing the registration popup again the
    /// next time this scene loads.
    /// </summary>
    public void ClosePopRegiterSuc()
    {
        go_popupRegisterSuc.SetActive(false);
        Save.isRegisterAccount = false;
    }
    // Use this for initialization
    void Start()
    {
        // Start runs once after the scene loads. Most of what it shows comes from static User,
        // Save and GameInfo fields filled before this scene.
        hotline.GetComponent<UILabel>().text = "HỖ TRỢ : " + User.numberSupport;
        go_Exp.transform.GetChild(0).GetComponent<UILabel>().text = "" + User.level + "";
        go_Exp.transform.GetChild(1).GetComponent<UILabel>().text = "" + User.vip + "";
        if (Save.isRegisterAccount)
            go_popupRegisterSuc.SetActive(true);
        // Each bar shows a ratio, for example exp 250 over expArchive 1000 gives fillAmount 0.25.
        // The casts make this a float division; a target of 0 gives infinity or NaN.
        spr_progresLev.fillAmount = ((float)User.exp / (float)User.expArchive);
        spr_progresVip.fillAmount = (float)User.point / (float)User.pointArchive;
        // khoa cac button
        gO_NAPTIEN.SetActive(false);
        gO_NhanThuong.SetActive(false);
        gO_DoiThuong.SetActive(false);
        go_btn_giftcode.SetActive(false);

        PelviRexLoadView.instance.hiddenLoading();
        listBanChoi = new List<EsObject>();
        // The handler added here is removed in OnDestroy so that later plugin messages are not
        // routed to this component once it is gone.
        goSocket = GameObject.Find("PelviRexSocket");
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;

        // User.charing picks which entries show: "-1" hides top-up, exchange and news; "0" shows
        // top-up only; any other string, for example "1" or "2", shows all three.
        if (User.charing.Equals("-1"))
        {
            gO_DoiThuong.SetActive(false);
            gO_NAPTIEN.SetActive(false);
            gO_News.SetActive(false);
        }
        else
            if (User.charing.Equals("0"))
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
        // LateUpdate rewrites lblMoney every frame, so this only covers the first frame.
        lblMoney.text = GameInfo.convertMoney(User.money);
        // _didLoad continues one frame later, while getNews waits one second before sending its
        // request.
        StartCoroutine(_didLoad());
        StartCoroutine(getNews());

    }
    /// <summary>
    /// Runs one frame after Start. It shows the post-login notice once, starts the scrolling
    /// notice, hands this object to the shared popups, hides the sub-popups and wires the game
    /// buttons.
    /// </summary>
    IEnumerator _didLoad()
    {
        // Yielding once moves the steps below to the next frame, after the Start of the other
        // objects active at scene load.
        yield return null;
        if (!User.textThongBaoAlterLogin.Equals(string.Empty))
        {
            goThongBao.SetActive(true);
            txtThongBao.text = User.textThongBaoAlterLogin;
            // Cleared right after display, so the notice appears only on the first visit after it
            // is set.
            User.textThongBaoAlterLogin = string.Empty;
        }
        else
        {
            goThongBao.SetActive(false);
        }
        // A first-login bonus is announced when strBonusFirstLogin is neither "0" nor empty.
        // onFinishNotify swaps back to the normal notice 10 seconds later.
        if (!Save.strBonusFirstLogin.Equals("0") && !Save.strBonusFirstLogin.Equals(string.Empty))
        {
            // The tween is disabled before its end points change, and PlayForward then runs it
            // again with the new ones.
            lbNotify.GetComponent<TweenPosition>().enabled = false;
            lbNotify.text = "Đăng nhập lần đầu trong ngày nhận BONUS + " + Save.strBonusFirstLogin + " V.";
            // Scroll path and time come from label width. Width 600 gives widthLbl 600/2 + 300 =
            // 600, so the label moves from x 600 to x -600 over 10*600/300 = 20 seconds. That is
            // 60 units per second for any width; the halving is integer division, so width 601
            // also gives 300.
            float widthLbl = (lbNotify.GetComponent<UILabel>().width / 2) + 300;
            lbNotify.GetComponent<TweenPosition>().from = new Vector3(widthLbl, 0, 0);
            lbNotify.GetComponent<TweenPosition>().to = new Vector3(-widthLbl, 0, 0);
            lbNotify.GetComponent<TweenPosition>().duration = (10 * widthLbl) / 300;
            lbNotify.GetComponent<TweenPosition>().PlayForward();
            StartCoroutine(onFinishNotify());
        }
        else
        {
            lbNotify.GetComponent<TweenPosition>().enabled = false;
            lbNotify.text = Save.strNotify;
            float widthLbl = (lbNotify.GetComponent<UILabel>().width / 2) + 300;
            lbNotify.GetComponent<TweenPosition>().from = new Vector3(widthLbl, 0, 0);
            lbNotify.GetComponent<TweenPosition>().to = new Vector3(-widthLbl, 0, 0);
            lbNotify.GetComponent<TweenPosition>().duration = (10 * widthLbl) / 300;
            lbNotify.GetComponent<TweenPosition>().PlayForward();
        }
        // Passes this screen's GameObject to the shared message, loading and top-up singletons
        // through addTo before the local popups are hidden.
        PelviRexMess.instance.addTo(this.gameObject);
        PelviRexLoadView.instance.addTo(this.gameObject);
        PelviRexNapThe.instance.addTo(this.gameObject);
        inItUI();
        // Wires the game buttons only after the shared views are attached and the notice is set
        // up.
        reloadGird();
    }
    /// <summary>
    /// Requests news of type 4 one second after Start. OnTinTuc handles only a cmd 505 reply whose
    /// field 27 is 4.
    /// </summary>
    IEnumerator getNews()
    {
        yield return new WaitForSeconds(1);
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getNewS(4));
    }
    /// <summary>
    /// Removes itself from the TuTimer onFinish event, so each subscription fires it at most once.
    /// </summary>
    void onFinishTuTime(float timeDiff, GameObject goParent)
    {
        gameObject.GetComponent<TuTimer>().onFinish -= onFinishTuTime;
    }
    /// <summary>
    /// Ten seconds after the bonus notice starts, sets the label back to Save.strNotify with end
    /// points recomputed for the new width.
    /// </summary>
    IEnumerator onFinishNotify()
    {
        yield return new WaitForSeconds(10);
        lbNotify.text = Save.strNotify;
        float widthLbl = (lbNotify.GetComponent<UILabel>().width / 2) + 300;
        lbNotify.GetComponent<TweenPosition>().from = new Vector3(widthLbl, 0, 0);
        lbNotify.GetComponent<TweenPosition>().to = new Vector3(-widthLbl, 0, 0);
        lbNotify.GetComponent<TweenPosition>().duration = (10 * widthLbl) / 300;
        Util.Log("SET :AOK GA<E");
        // Clearing the bonus also lets OnTinTuc replace the label text when later news arrives,
        // since it does so only while this is empty.
        Save.strBonusFirstLogin = string.Empty;
    }
    /// <summary>
    /// Hides the sub-popups, the quit dialog among them, so the screen opens with none of them
    /// visible.
    /// </summary>
    private void inItUI()
    {
        gO_GiftCode.SetActive(false);
        gO_User.SetActive(false);
        gO_Help.SetActive(false);
        gO_ChangeInfo.SetActive(false);
        goQuitGame.SetActive(false);
    }
    /// <summary>
    /// Adds clickListener to the UIButton on the first child of each grid entry. Every entry must
    /// have such a child, or the loop throws partway through.
    /// </summary>
    private void reloadGird()
    {
        for (int i = 0; i < gridZonesGame.transform.childCount; i++)
        {
            GameObject go = gridZonesGame.transform.GetChild(i).gameObject;
            EventDelegate.Add(go.transform.GetChild(0).GetComponent<UIButton>().onClick, clickListener);
        }
    }
    // click

    public void clickBack()
    {
        // Back only opens the quit dialog; nothing is sent here.
        goQuitGame.SetActive(true);
    }
    public void logout()
    {
        // Shows the loading view before sending, as the other requests here do.
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.logout());
    }
    public void SendNhanThuong()
    {
    }
    public void SendDoiThuong()
    {
        Util.Log("clickNapthe " + User.charing);
        // Stores this scene's name in Save.lastScene before switching, as SendTinTuc and
        // clickNapthe also do.
        Save.lastScene = "SelectZone";
        Application.LoadLevel("DoiThuong");
    }
    public void SendTinTuc()
    {
        Util.Log("IS CLICK " + isClickNews);
        isClickNews = true;
        Save.lastScene = "SelectZone";
        Application.LoadLevel("TinTuc");
    }
    public void SendExp()
    {
        go_Infor.SetActive(true);
    }
    public void SendBxh()
    {
        PelviRexMess.instance.setText("Tính năng này đang được hoàn thiện");
    }
    public void Close(GameObject go)
    {
        // Closes the given popup through PopupEffects.ZoomInPop instead of deactivating it
        // directly.
        PopupEffects.ZoomInPop(go);
    }
    // info
    public void clickUserInfo()
    {
        gO_ChangeInfo.SetActive(true);
    }

    /// <summary>
    /// Sends the same user-info request as the info tab, with loading shown until a reply hides it.
    /// </summary>
    public void sendGetUserInfo()
    {
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getUserInfo());
    }

    
    public void OnClick()
    {

    }
    /// <summary>
    /// Every plugin message from the socket passes through here. cmd 4 is tested first, for any
    /// plugin, and goes to onError. Otherwise the plugin name picks a branch in order; most tests
    /// use Contains, so a name holding several of these substrings takes the first match.
    /// </summary>
    private void onPluginMessageEvent(PluginMessageEvent ev)
    {
        EsObject resParams = ev.Parameters;
        string sourcePlugin = ev.PluginName;
        // A reply without cmd reads as 0 and is routed by plugin name only.
        int cmd = resParams.getInteger("cmd", 0);
        if (cmd == 4)
        {
            PelviRexLoadView.instance.hiddenLoading();
            onError(ev);
        }
        else if (ev.PluginName.Contains("NodePlugin"))
        {
            // Zone replies go to OnZonesGame whatever their cmd; that method acts only on cmd 5.
            OnZonesGame(ev);
        }
        else if (sourcePlugin.Equals("CashoutPlugin"))
        {
            switch (cmd)
            {
                case 501:
                    OnNhanThuong(ev);
                    break;
                case 502:
                    OnDoiThuong(ev);
                    break;
            }
        }
        else if (sourcePlugin.Contains("GetCashoutItemsPlugin"))// nhan thuong
        {
            // Cashout item replies only hide the loading view.
            PelviRexLoadView.instance.hiddenLoading();
        }
        else if (sourcePlugin.Contains("NewsPlugin"))
        {
            OnTinTuc(ev);
        }
        else if (sourcePlugin.Contains("UpdateUserInfoPlugin"))
        {
            PelviRexLoadView.instance.hiddenLoading();
            // cmd 507 fills the info fields, and a missing key becomes an empty string. For cmd
            // 508 and 509 the popup closes only when field 62 is positive; otherwise only the
            // loading view is hidden.
            if (cmd == 507)
            {
                go_viewChangeInfo.transform.GetChild(0).GetComponent<UIInput>().value = resParams.getString("32", string.Empty);
                go_viewChangeInfo.transform.GetChild(1).GetComponent<UIInput>().value = resParams.getString("35", string.Empty);
                go_viewChangeInfo.transform.GetChild(2).GetComponent<UIInput>().value = resParams.getString("36", string.Empty);
            }
            else if (cmd == 508)
            {
                int result = resParams.getInteger("62", 0);
                if (result > 0)
                {
                    PelviRexMess.instance.setText("Cập nhật thông tin thành công.");
                    gO_ChangeInfo.SetActive(false);
                }
            }
            else if (cmd == 509)
            {
                int result = resParams.getInteger("62", 0);
                if (result > 0)
                {
                    PelviRexMess.instance.setText("Cập nhật mật khẩu thành công.");
                    // The fields are cleared only on success, so a failed attempt keeps what was
                    // typed.
                    go_viewChangePass.transform.GetChild(0).GetComponent<UIInput>().value = string.Empty;
                    go_viewChangePass.transform.GetChild(1).GetComponent<UIInput>().value = string.Empty;
                    go_viewChangePass.transform.GetChild(2).GetComponent<UIInput>().value = string.Empty;
                    gO_ChangeInfo.SetActive(false);
                }
            }
        }
        else if (sourcePlugin.Contains("GiftCodePlugin"))
        {
            PelviRexLoadView.instance.hiddenLoading();
            // cmd 601 replaces User.money with the string from the reply, or with an empty string
            // if the key is missing. LateUpdate shows the new balance on the next frame.
            if (cmd == 601)
            {
                string numberGift = resParams.getString("81", string.Empty);
                User.money = resParams.getString("6", string.Empty);
                PelviRexMess.instance.setText("Chúc mừng bạn đã nhận được " + numberGift + " V từ GIFTCODE");
            }
        }
        else if (sourcePlugin.Contains("LuckyCyclePlugin"))
        {
            PelviRexLoadView.instance.hiddenLoading();
            if (cmd == 706)
            {
                // A reply without packs sets GameInfo.arrPacks to null and stays on this screen;
                // with packs, the lucky cycle scene loads.
                GameInfo.arrPacks = resParams.getEsObjectArray("packs", null);
                if (GameInfo.arrPacks != null)
                {
                    Application.LoadLevel("VongQuayGiaiDen");
                }
            }
        }

    }
    /// <summary>
    /// UIButton.current is the button whose click is being dispatched, so this one listener serves
    /// every grid entry. MyClickFunction gets btValue as its first argument and btName as its
    /// second, the one named gameType; only the name decides the game.
    /// </summary>
    public void clickListener()
    {
        int gameType = UIButton.current.gameObject.GetComponent<ButtonControllerVC>().btValue;
        string btName = UIButton.current.gameObject.GetComponent<ButtonControllerVC>().btName;
        Debug.Log("gameType" + btName);
        // An empty btName shows a not-ready message instead of joining.
        if (!btName.Equals(string.Empty))
            MyClickFunction(gameType, btName);
        else
            PelviRexMess.instance.setText("Game đang trong quá trình hoàn thiện.");
    }
    public void clickNapthe()
    {
        Save.lastScene = "SelectZone";
        Application.LoadLevel("NapVang");
    }
    public void clickGiftCode()
    {
        gO_GiftCode.SetActive(true);
    }
    /// <summary>
    /// An empty code shows a prompt. Any other value, spaces included, is sent as typed, and the
    /// GiftCodePlugin branch hides loading when the reply arrives.
    /// </summary>
    public void sendGiftCode()
    {
            if (tfGiftCode.GetComponent<UIInput>().value.Equals(string.Empty))
                PelviRexMess.instance.setText("Mời bạn nhập mã giftcode!");
            else
            {
                PelviRexLoadView.instance.showLoading();
                goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getGiftCode(tfGiftCode.GetComponent<UIInput>().value));
            }
    }
    public void onClickSettings()
    {
        PelviRexSetting.instance.setShow(gameObject);
    }
    public void clickHelp()
    {
        gO_Help.SetActive(true);
    }
    /// <summary>
    /// Matches the name exactly and case-sensitively against the known games. It sets static
    /// GameInfo and Save fields, then sends joinZone with "World" and the game's name; the reply
    /// arrives in OnZonesGame. An unlisted name leaves the loading view shown and sends nothing.
    /// </summary>
    private void MyClickFunction(int go, string gameType)
    {
        PelviRexLoadView.instance.showLoading();
        Util.Log("CLICK MY FUNCTION " + gameType);
        if (gameType.Equals("Phom"))
        {
            // Save.isXocDia is set true for XocDia, TaiXiu and Sam and false for the others that
            // set it. DemLa_Solo, Phom_Solo and VQGD leave the earlier value in place.
            Save.isXocDia = false;
            GameInfo.name_plugin_select = "LobbyPhomPlugin";
            // name_zone_select is set only by the Phom, DemLa, ThreeCards and Lieng choices and
            // their solo forms. The other games keep whatever an earlier choice stored.
            GameInfo.name_zone_select = "phomZone";
            GameInfo.gameName = "Phỏm Tự Do";
            
            int zoneId = GameInfo.zoneID;
            int roomId = GameInfo.roomID;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "Phom"));
        }
        else if (gameType.Equals("DemLa"))
        {
            Save.isXocDia = false;
            GameInfo.gameName = "Đếm Lá Tự Do";
            GameInfo.name_plugin_select = "LobbyDemLaPlugin";
            GameInfo.name_zone_select = "demlaZone";
            int zoneId = GameInfo.zoneID;
            int roomId = GameInfo.roomID;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "DemLa"));
        }
        else if (gameType.Equals("Poker"))
        {
            Save.isXocDia = false;
            GameInfo.gameName = "Poker";
            GameInfo.name_plugin_select = "LobbyPockerPlugin";
            int zoneId = GameInfo.zoneID;
            int roomId = GameInfo.roomID;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "Poker"));
        }
        else if (gameType.Equals("XocDia"))
        {
            Save.isXocDia = true;
            GameInfo.gameName = "Xóc Đĩa";
            GameInfo.name_plugin_select = "LobbySocDiaPlugin";
            int zoneId = GameInfo.zoneID;
            int roomId = GameInfo.roomID;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "XocDia"));
        }
        else if (gameType.Equals("TaiXiu"))
        {
            Save.isXocDia = true;
            GameInfo.gameName = "Tài Xỉu";
            GameInfo.name_plugin_select = "LobbyTaiXiuPlugin";
            
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "TaiXiu"));
        }
        else if (gameType.Equals("Sam"))
        {
            Save.isXocDia = true;
            GameInfo.gameName = "Sâm";
            GameInfo.name_plugin_select = "LobbySamPlugin";
            int zoneId = GameInfo.zoneID;
            int roomId = GameInfo.roomID;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "Sam"));
        }
        else if (gameType.Equals("ChinesePoker"))
        {
            Save.isXocDia = false;
            GameInfo.gameName = "Binh";
            GameInfo.name_plugin_select = "LobbyChinesePokerPlugin";
            int zoneId = GameInfo.zoneID;
            int roomId = GameInfo.roomID;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "ChinesePoker"));
        }
        else if (gameType.Equals("DemLa_Solo"))
        {
            // The solo variants reuse their base game's lobby plugin and zone names and differ
            // only in gameName and the name sent to joinZone.
            GameInfo.gameName = "Đếm Lá SoLo";
            GameInfo.name_plugin_select = "LobbyDemLaPlugin";
            GameInfo.name_zone_select = "demlaZone";
            int zoneId = GameInfo.zoneID;
            int roomId = GameInfo.roomID;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "DemLa_Solo"));
        }
        else if (gameType.Equals("Phom_Solo"))
        {
            GameInfo.name_plugin_select = "LobbyPhomPlugin";
            GameInfo.name_zone_select = "phomZone";
            GameInfo.gameName = "Phỏm SoLo";
            int zoneId = GameInfo.zoneID;
            int roomId = GameInfo.roomID;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "Phom_Solo"));
        }
        else if (gameType.Equals("ThreeCards"))
        {
            Util.Log("GAME ThreeCards ");
            Save.isXocDia = false;
            GameInfo.name_plugin_select = "LobbyO3cPlugin";
            GameInfo.name_zone_select = "bacayZone";
            GameInfo.gameName = "Ba Cây";
            int zoneId = GameInfo.zoneID;
            int roomId = GameInfo.roomID;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "ThreeCards"));
        }
        else if (gameType.Equals("Lieng"))
        {
            Util.Log("GAME Lieng ");
            Save.isXocDia = false;
            GameInfo.name_plugin_select = "LobbyLiengPlugin";
            GameInfo.name_zone_select = "liengZone";
            GameInfo.gameName = "Liêng";
            int zoneId = GameInfo.zoneID;
            int roomId = GameInfo.roomID;
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZone("World", "Lieng"));
        }
        else if (gameType.Equals("VQGD"))
        {
            GameInfo.gameName = "Vòng Quay Giải Đen";
            // The lucky cycle sends a different request instead of joining a zone. Its cmd 706
            // reply is what loads the VongQuayGiaiDen scene.
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getItemLuckyCycle());
        }
    }
    /// <summary>
    /// Maps the ec code of a cmd 4 reply to a message. An unlisted code, or a missing ec read as 0,
    /// shows nothing; the caller has already hidden loading.
    /// </summary>
    void onError(PluginMessageEvent ev)
    {
        int ec = ev.Parameters.getInteger("ec", 0);
        switch (ec)
        {
            // ec 6.x error CashOut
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
            case 69:
                PelviRexMess.instance.setText("Lỗi khi kích hoạt giftcode.");
				break;
            case 70:
                PelviRexMess.instance.setText("Giftcode đã sử dụng hoặc không kích hoạt được.");
				break;
            case 71:
                PelviRexMess.instance.setText("Người chơi chỉ được dùng một giftcode cho sự kiện này.");
				break;
            case 80:
                PelviRexMess.instance.setText("Nạp thẻ không thành công");
                break;
        }
    }

    public void OnNhanThuong(PluginMessageEvent ev)
    {
    }
    public void OnDoiThuong(PluginMessageEvent ev)
    {
    }
    public void OnTinTuc(PluginMessageEvent ev)
    {
        int type = ev.Parameters.getInteger("27", 0);
        int cmd = ev.Parameters.getInteger("cmd", 0);
        // Any other cmd from the news plugin is ignored, and the loading view stays as it was.
        if (cmd == 505)
        {
            PelviRexLoadView.instance.hiddenLoading();
            if (type == 4)
            {
                // Only the first news item is used. Its text is stored in Save.strNotify and shown
                // at once only while strBonusFirstLogin is empty; otherwise onFinishNotify shows
                // it after the bonus period.
                EsObject[] listNews = ev.Parameters.getEsObjectArray("72", null);
                if (listNews != null && listNews.Length > 0)
                {
                    Save.strNotify = listNews[0].getString("75", string.Empty);
                    if (Save.strBonusFirstLogin.Equals(string.Empty))
                    {
                        lbNotify.GetComponent<TweenPosition>().enabled = false;
                        lbNotify.text = Save.strNotify;
                        float widthLbl = (lbNotify.GetComponent<UILabel>().width / 2) + 300;
                        lbNotify.GetComponent<TweenPosition>().from = new Vector3(widthLbl, 0, 0);
                        lbNotify.GetComponent<TweenPosition>().to = new Vector3(-widthLbl, 0, 0);
                        lbNotify.GetComponent<TweenPosition>().duration = (10 * widthLbl) / 300;
                        lbNotify.GetComponent<TweenPosition>().PlayForward();
                    }

                }
            }
        }
    }
    /// <summary>
    /// The scene load is requested before the yield, which only ends the coroutine.
    /// </summary>
    IEnumerator _loadScene(string name)
    {
        Application.LoadLevel(name);
        yield return new WaitForFixedUpdate();
    }
    /// <summary>
    /// Acts only on cmd 5 for zone name gameContainer in zone World. The array under key 7 is
    /// copied into listBanChoi, stored in GameInfo.arrPhong and listBanTrongPhong, and SelectRoom
    /// is loaded. A missing array sets arrPhong to null and stays here.
    /// </summary>
    public void OnZonesGame(PluginMessageEvent ev)
    {
        EsObject resParams = ev.Parameters;
        int cmd = resParams.getInteger("cmd", 0);
        string zoneName = resParams.getString("29", string.Empty);
        switch (cmd)
        {
            case 0:

                break;
            case 5:
                if (zoneName.Equals("gameContainer"))
                {
                    if(resParams.getString("z",string.Empty).Equals("World"))
                    {
                        GameInfo.arrPhong = ev.Parameters.getEsObjectArray("7", null);
                        if (GameInfo.arrPhong != null)
                        {
                            // Cleared before refilling so that repeated replies do not pile up
                            // rooms; GameInfo.listBanTrongPhong is this same list and sees the
                            // change.
                            if (listBanChoi.Count != 0)
                                listBanChoi.Clear();
                            foreach (EsObject esobj in GameInfo.arrPhong)
                            {
                                listBanChoi.Add(esobj);
                            }
                            GameInfo.listBanTrongPhong = listBanChoi;
                            StartCoroutine(_loadScene("SelectRoom"));
                        }
                    }
                    
                }
                else
                    if (zoneName.Equals("gameContainer") && Save.isXocDia && resParams.getString("z",string.Empty).Equals("World"))// xoc dia
                    {
                        GameInfo.arrPhong = ev.Parameters.getEsObjectArray("7", null);
                        if (GameInfo.arrPhong != null)
                        {
                            if (listBanChoi.Count != 0)
                                listBanChoi.Clear();
                            foreach (EsObject esobj in GameInfo.arrPhong)
                            {
                                listBanChoi.Add(esobj);
                            }
                            GameInfo.listBanTrongPhong = listBanChoi;
                            StartCoroutine(_loadScene("SelectRoom"));
                        }
                    }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// When field 300 equals 400, the array under 401 becomes GameInfo.arrPhong and the new
    /// contents of listBanChoi, and SelectRoom loads directly without the coroutine.
    /// </summary>
    public void OnjoinChaneelNew(PluginMessageEvent ev)
    {
        int result = ev.Parameters.getInteger("300", 0);
        if (result == 400)
        {
            GameInfo.arrPhong = ev.Parameters.getEsObjectArray("401");
            if (listBanChoi.Count != 0) 
                listBanChoi.Clear();
            EsObject[] playersInfo = ev.Parameters.getEsObjectArray("401");
            foreach (EsObject es in playersInfo)
            {
                listBanChoi.Add(es);
            }
            GameInfo.listBanTrongPhong = listBanChoi;
            Application.LoadLevel("SelectRoom");
        }
    }

    /// <summary>
    /// Turns field r into a message: "err", "1", "2" and "ok" each have one. Any other value,
    /// including a missing r read as "0", passes an empty string to setText.
    /// </summary>
    public void OnUpdateChangePass(PluginMessageEvent ev)
    {
        string res = string.Empty;
        if (ev.Parameters.getString("r", "0").Equals("err"))
            res = "Lỗi cập nhật mật khẩu";
        else if (ev.Parameters.getString("r", "0").Equals("1"))
            res = "Mật khẩu hiện tại không chính xác";
        else if (ev.Parameters.getString("r", "0").Equals("2"))
            res = "Định dạng mật khẩu mới chưa đúng";
        else if (ev.Parameters.getString("r", "0").Equals("ok"))
            res = "Cập nhật mật khẩu thành công";
        PelviRexMess.instance.setText(res);
    }
    /// <summary>
    /// Only "err" and "ok" are recognised; any other r passes an empty string to setText.
    /// </summary>
    public void OnUpdateUserInfo(PluginMessageEvent ev)
    {
        string res = string.Empty;
        if (ev.Parameters.getString("r", "0").Equals("err"))
            res = "Lỗi cập nhật thông tin";
        else
            if (ev.Parameters.getString("r", "0").Equals("ok"))
                res = "Cập nhật thông tin thành công";
        PelviRexMess.instance.setText(res);
    }
    void Update()
    {
    }
    /// <summary>
    /// Rewrites the balance and VIP labels every frame from static User, so changes such as the
    /// gift code reply show without an explicit refresh. The level label and progress bars are set
    /// only in Start.
    /// </summary>
    void LateUpdate()
    {
        lblMoney.text = GameInfo.convertMoney(User.money);
        go_Exp.transform.GetChild(1).GetComponent<UILabel>().text = "" + User.vip + "";
    }
    public void napG()
    {
    }
    /// <summary>
    /// The null check covers destruction before Start has assigned goSocket.
    /// </summary>
    void OnDestroy()
    {
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
        }
    }
}
