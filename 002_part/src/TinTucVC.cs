/*
 * Runs a news screen with five tabs, each showing one category fetched from the server in a
 * single-column grid. Start subscribes to the socket's plugin and private messages and requests
 * category 1. onPluginMessageEvent takes NewsPlugin replies with cmd 505, caches the array under
 * the category given in key "27" and rebuilds the grid. Categories 1, 2 and 3 become clickable
 * rows whose index points into GameInfo.arrNews, which must hold that same array for the detail
 * view to match; categories 5 and 6 carry a JSON table in their first element. A tab click reuses
 * the cached array or requests it again, and OnDestroy removes both handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using Electrotank.Electroserver5.Api;
using UnityEngine;
public class TinTucVC : MonoBehaviour {

    private bool isPush;
    private bool isThoat;
    private GameObject goSocket;
    public UILabel lblUseName;
    public UILabel lblMoney;
    public UILabel lbNotify;
    public UILabel lbSupport;
    public GameObject gridTinTuc;
    public GameObject panelNewDetail;
    public GameObject bg_title;
    public GameObject bt_tintuc;
    public GameObject bt_sukien;
    public GameObject bt_kinhnghiem;
    public GameObject bt_vip;
    public GameObject bt_huongdan;

    /// <summary>
    /// Per-category caches filled only by onPluginMessageEvent; while one is null or empty, its tab
    /// click sends a new request instead of drawing.
    /// </summary>
    EsObject[] arrTintuc;
    EsObject[] arrSukien;
    EsObject[] arrLevel;
    EsObject[] arrKinhNghiem;
    EsObject[] arrHuongDan;

    /// <summary>
    /// Holds the last table parsed by reloadGirdKinhNghiem; in this class it is read only inside
    /// that method.
    /// </summary>
    private List<object> jsonData;
    
    public GameObject gO_Help;

    /// <summary>
    /// Set in Awake, so the value is in place before the Start methods of objects loaded with this
    /// scene run.
    /// </summary>
    void Awake() {
        Save.urlWeb = "http://games.example/inapp/tin-tuc";
    }

    // Use this for initialization
    void Start() {

        PelviRexMess.instance.addTo(gameObject);
        PelviRexLoadView.instance.addTo(gameObject);

        lblUseName.text = User.userName;
        lblMoney.text = GameInfo.convertMoney(User.money);
        lbNotify.text = Save.strNotify;
        lbSupport.text = "HỖ TRỢ : " + User.numberSupport;

        goSocket = GameObject.Find("PelviRexSocket");
        isPush = false;

        //append Plugin Message và Private Chat;
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
        goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += onPrivateMessageEvent;

        // loadElementDelay hides the overlay again on the next frame, whether or not the reply has
        // arrived; a reply also hides it.
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getNewS(1));

        StartCoroutine(loadElementDelay());
    }

    /// <summary>
    /// Yields once, so the detail panel and overlay are hidden on the frame after Start rather than
    /// during it.
    /// </summary>
    private IEnumerator loadElementDelay() {
        yield return null;
        panelNewDetail.SetActive(false);
        PelviRexLoadView.instance.hiddenLoading();
    }

    private void onPrivateMessageEvent(PrivateMessageEvent ev) {
        Debug.Log("sadasda asda sdas" + ev.Message);
        // The notice label shows the private message until the TuTimer on gridTinTuc, started with
        // 10, finishes; onFinishNotify then removes itself from onFinish and restores
        // Save.strNotify.
        lbNotify.text = ev.Message;
        TuTimer.instance(gridTinTuc).Begin(10);
        gridTinTuc.GetComponent<TuTimer>().onFinish += onFinishNotify;
    }

    private void onFinishNotify(float timeDiff, GameObject goParent) {
        gridTinTuc.GetComponent<TuTimer>().onFinish -= onFinishNotify;
        lbNotify.text = Save.strNotify;
    }

    /// <summary>
    /// Rebuilds the list for categories 1 to 3, one pf_tintuc row per element, in array order.
    /// </summary>
    private void reloadGird(EsObject[] arrData) {

        // The loop ends only because NGUITools.Destroy detaches the child at once; Unity's
        // Object.Destroy waits until the end of the frame, so childCount would not drop.
        while(gridTinTuc.transform.childCount > 0) {
            NGUITools.Destroy(gridTinTuc.transform.GetChild(0).gameObject);
        }


        for(int i = 0; i < arrData.Length; i++) {
            EsObject esoHw = arrData[i];
            GameObject go = (GameObject)Instantiate(Resources.Load("pf_tintuc"));
            // Row i stores i on its button, and onClickListener uses it to index GameInfo.arrNews,
            // so callers set arrNews to arrData before this method.
            go.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;

            // Missing keys "74" or "73" give empty labels.
            go.transform.GetChild(1).GetComponent<UILabel>().text = esoHw.getString("74", string.Empty).ToString();
            go.transform.GetChild(2).GetComponent<UILabel>().text = esoHw.getString("73", string.Empty).ToString();

            go.transform.parent = gridTinTuc.transform;
            go.transform.localScale = new Vector3(1, 1, 1);



            // Every row button shares onClickListener; rows differ only by the stored index.
            EventDelegate.Add(go.transform.GetChild(0).GetComponent<UIButton>().onClick, onClickListener);
        }


        // One item per line makes a single column; repositionNow asks UIGrid to lay out the new
        // rows.
        int numScroll = 1;
        gridTinTuc.GetComponent<UIGrid>().maxPerLine = numScroll;
        gridTinTuc.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Draws the table for categories 5 and 6; type 5 labels rows by "vip", and any other type
    /// labels them by "level".
    /// </summary>
    private void reloadGirdKinhNghiem(EsObject[] arrData, int type) {
        // Only the first element is read; its key "75" holds the whole table as JSON text.
        String strInfo = arrData[0].getString("75", string.Empty);
        Util.Log("String josin " + strInfo);

        // Deserialize yields a List<object> only for a JSON array; for anything else jsonData is
        // null and the Count below throws.
        jsonData = MiniJSON.Json.Deserialize(strInfo) as List<object>;

        //Destroy Old Object;
        while(gridTinTuc.transform.childCount > 0) {
            NGUITools.Destroy(gridTinTuc.transform.GetChild(0).gameObject);
        }

        for(int i = 0; i < jsonData.Count; i++) {
            // Each item must have "point", "description" and either "vip" or "level". MiniJSON
            // gives numbers as long or double, hence Convert.ToInt32: {"level":3,"point":500} with
            // type 6 shows "Level 3" and "500".
            Dictionary<string, object> dicItem = jsonData[i] as Dictionary<string, object>;
            // These rows get no click handler, so the detail panel does not open for categories 5
            // and 6.
            GameObject go = (GameObject)Instantiate(Resources.Load("pf_kinhnghiem"));
            if(type == 5) {
                go.transform.GetChild(1).GetComponent<UILabel>().text = "Vip " + Convert.ToInt32(dicItem["vip"]);
            } else {
                go.transform.GetChild(1).GetComponent<UILabel>().text = "Level " + Convert.ToInt32(dicItem["level"]);
            }

            go.transform.GetChild(2).GetComponent<UILabel>().text = "" + Convert.ToInt32(dicItem["point"]);
            go.transform.GetChild(3).GetComponent<UILabel>().text = (string)dicItem["description"];

            go.transform.parent = gridTinTuc.transform;
            go.transform.localScale = new Vector3(1, 1, 1);

        }

        int numScroll = 1;
        gridTinTuc.GetComponent<UIGrid>().maxPerLine = numScroll;
        gridTinTuc.GetComponent<UIGrid>().repositionNow = true;

    }

    /// <summary>
    /// Opens the detail panel for the pressed row, with title key "73" in child 2 and body key "75"
    /// in child 0 of child 4.
    /// </summary>
    public void onClickListener() {
        Util.Log("RUn onClick listener ");
        int toIndex = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
        Util.Log(toIndex.ToString());

        EsObject esoNews = GameInfo.arrNews[toIndex];

        panelNewDetail.SetActive(true);
        panelNewDetail.transform.GetChild(2).GetComponent<UILabel>().text = esoNews.getString("73", string.Empty);
        panelNewDetail.transform.GetChild(4).transform.GetChild(0).GetComponent<UILabel>().text = esoNews.getString("75", string.Empty);
    }

    // Update is called once per frame
    void Update() {
    }


    private void onPluginMessageEvent(PluginMessageEvent ev) {
        Util.Log("onPluginMessageEvent " + ev.Parameters.ToString());
        Util.Log(" Plugin Name " + ev.PluginName);
        EsObject eso = ev.Parameters;

        // The overlay is hidden for any plugin message, even one that fails the NewsPlugin and cmd
        // 505 check below.
        PelviRexLoadView.instance.hiddenLoading();

        int cmd = eso.getInteger("cmd", 0);
        // Key "27" carries the category: 1, 2 and 3 are lists, while 5 and 6 are tables.
        int type = eso.getInteger("27", 0);
        string strPluginName = ev.PluginName;
        if(ev.PluginName.Equals("NewsPlugin") && (cmd == 505)) {

            switch(type) {
                case 1:
                    arrTintuc = eso.getEsObjectArray("72", null);

                    // An empty or missing array only shows a message and leaves the cache empty,
                    // so the next click on this tab requests the category again.
                    if(arrTintuc != null && arrTintuc.Length > 0) {
                        GameInfo.arrNews = arrTintuc;
                        reloadGird(arrTintuc);
                    } else {
                        PelviRexMess.instance.setText("Không có thông báo !");
                    }
                    break;

                case 2:
                    arrSukien = eso.getEsObjectArray("72", null);

                    if(arrSukien != null && arrSukien.Length > 0) {
                        GameInfo.arrNews = arrSukien;
                        reloadGird(arrSukien);
                    } else {
                        PelviRexMess.instance.setText("Không có sự kiện mới !");
                    }
                    break;

                case 3:
                    arrHuongDan = eso.getEsObjectArray("72", null);

                    if(arrHuongDan != null && arrHuongDan.Length > 0) {
                        GameInfo.arrNews = arrHuongDan;
                        reloadGird(arrHuongDan);
                    } else {
                        PelviRexMess.instance.setText("Không có hướng dẫn !");
                    }
                    break;

                case 5:
                    // Unlike cases 1 to 3, cases 5 and 6 leave GameInfo.arrNews unchanged, since
                    // their rows are not clickable.
                    arrKinhNghiem = eso.getEsObjectArray("72", null);

                    if(arrKinhNghiem != null && arrKinhNghiem.Length > 0) {
                        reloadGirdKinhNghiem(arrKinhNghiem, 5);
                    } else {
                        PelviRexMess.instance.setText("Không có tin Vip !");
                    }
                    break;

                case 6:
                    arrLevel = eso.getEsObjectArray("72", null);

                    if(arrLevel != null && arrLevel.Length > 0) {
                        reloadGirdKinhNghiem(arrLevel, 6);
                    } else {
                        PelviRexMess.instance.setText("Không có tin kinh nghiệm !");
                    }
                    break;

                // Other category values are ignored, and the grid keeps its current rows.
                default:

                    break;
            }


        }
    }

    public void onClickSettings() {
        PelviRexSetting.instance.setShow(gameObject);
    }

    public void clickHelp() {
        Util.Log("clickHelp ");
        gO_Help.SetActive(true);
    }

    public void onClickDoiThuong() {

        Application.LoadLevelAsync("DoiThuong");
    }

    public void onClickNhanThuong() {
        Application.LoadLevelAsync("NhanThuong");
    }

    public void onClickBXH() {
        Application.LoadLevelAsync("BXH");
    }

    /// <summary>
    /// Saves this scene's name first, so a screen that returns through Save.lastScene comes back
    /// here.
    /// </summary>
    public void onClickExp() {
        Save.lastScene = Application.loadedLevelName;
        Application.LoadLevelAsync("ExpLevel");
    }

    public void onClickNapTien() {

        PelviRexNapThe.instance.addTo(gameObject);
        PelviRexNapThe.instance.setShow();

    }

    /// <summary>
    /// Every tab method follows one pattern: pick the header child, give the chosen button the
    /// "lg_bt2" sprite and the brown label while the others get "pp_bt7" and grey, then draw the
    /// cached array or request it.
    /// </summary>
    public void clickTinTuc() {

        // Child 0 of bg_title is the header shared by the news, event and guide tabs.
        bg_title.transform.GetChild(0).gameObject.SetActive(true);
        bg_title.transform.GetChild(1).gameObject.SetActive(false);
        bg_title.transform.GetChild(2).gameObject.SetActive(false);

        bt_tintuc.GetComponent<UIButton>().normalSprite = "lg_bt2";
        bt_sukien.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_kinhnghiem.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_vip.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_huongdan.GetComponent<UIButton>().normalSprite = "pp_bt7";

        bt_tintuc.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100, 61, 15, 255);
        bt_sukien.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_kinhnghiem.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_vip.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_huongdan.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);

        // Reusing the cache means a tab shows what it received the first time until the scene
        // reloads.
        if(arrTintuc != null && arrTintuc.Length > 0) {
            GameInfo.arrNews = arrTintuc;
            reloadGird(arrTintuc);
        } else {
            PelviRexLoadView.instance.showLoading();
            // The category number sent here must match the "27" value the reply carries, so it
            // lands in the same cache.
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getNewS(1));
        }
    }

    public void clickHuongDan() {
        bg_title.transform.GetChild(0).gameObject.SetActive(true);
        bg_title.transform.GetChild(1).gameObject.SetActive(false);
        bg_title.transform.GetChild(2).gameObject.SetActive(false);

        bt_tintuc.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_sukien.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_kinhnghiem.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_vip.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_huongdan.GetComponent<UIButton>().normalSprite = "lg_bt2";

        bt_tintuc.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_sukien.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_kinhnghiem.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_vip.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_huongdan.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100, 61, 15, 255);

        if(arrHuongDan != null && arrHuongDan.Length > 0) {
            GameInfo.arrNews = arrHuongDan;
            reloadGird(arrHuongDan);
        } else {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getNewS(3));
        }

    }

    public void clickSuKien() {
        bg_title.transform.GetChild(0).gameObject.SetActive(true);
        bg_title.transform.GetChild(1).gameObject.SetActive(false);
        bg_title.transform.GetChild(2).gameObject.SetActive(false);

        bt_tintuc.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_sukien.GetComponent<UIButton>().normalSprite = "lg_bt2";
        bt_kinhnghiem.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_vip.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_huongdan.GetComponent<UIButton>().normalSprite = "pp_bt7";

        bt_tintuc.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_sukien.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100, 61, 15, 255);
        bt_kinhnghiem.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_vip.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_huongdan.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);

        if(arrSukien != null && arrSukien.Length > 0) {
            GameInfo.arrNews = arrSukien;
            reloadGird(arrSukien);
        } else {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getNewS(2));
        }
    }

    public void clickVip() {
        // The Vip tab uses header child 2, and clickLevel uses child 1.
        bg_title.transform.GetChild(0).gameObject.SetActive(false);
        bg_title.transform.GetChild(1).gameObject.SetActive(false);
        bg_title.transform.GetChild(2).gameObject.SetActive(true);

        bt_tintuc.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_sukien.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_kinhnghiem.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_vip.GetComponent<UIButton>().normalSprite = "lg_bt2";
        bt_huongdan.GetComponent<UIButton>().normalSprite = "pp_bt7";

        bt_tintuc.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_sukien.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_kinhnghiem.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_vip.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100, 61, 15, 255);
        bt_huongdan.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);

        if(arrKinhNghiem != null && arrKinhNghiem.Length > 0) {
            // This sets GameInfo.arrNews, which the reply handler does not do for type 5; the
            // table rows do not read it.
            GameInfo.arrNews = arrKinhNghiem;
            reloadGirdKinhNghiem(arrKinhNghiem, 5);
        } else {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getNewS(5));
        }
    }

    /// <summary>
    /// Driven by the bt_kinhnghiem button, and maps to category 6 with "level" labels.
    /// </summary>
    public void clickLevel() {

        bg_title.transform.GetChild(0).gameObject.SetActive(false);
        bg_title.transform.GetChild(1).gameObject.SetActive(true);
        bg_title.transform.GetChild(2).gameObject.SetActive(false);

        bt_tintuc.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_sukien.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_kinhnghiem.GetComponent<UIButton>().normalSprite = "lg_bt2";
        bt_vip.GetComponent<UIButton>().normalSprite = "pp_bt7";
        bt_huongdan.GetComponent<UIButton>().normalSprite = "pp_bt7";

        bt_tintuc.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_sukien.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_kinhnghiem.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(100, 61, 15, 255);
        bt_vip.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);
        bt_huongdan.transform.GetChild(0).GetComponent<UILabel>().color = new Color32(91, 91, 91, 255);

        if(arrLevel != null && arrLevel.Length > 0) {
            GameInfo.arrNews = arrLevel;
            reloadGirdKinhNghiem(arrLevel, 6);
        } else {
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getNewS(6));
        }
    }

    /// <summary>
    /// Handlers are removed in OnDestroy when the scene changes.
    /// </summary>
    public void back() {
        Util.Log("RUN BACK ");
        Application.LoadLevel(Save.lastScene);
    }

    void OnDestroy() {
        Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);

        // goSocket is null if GameObject.Find found no socket object, and the check skips removal
        // in that case.
        if(goSocket != null) {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
        }
    }
}
