/*
 * Builds a screen that lists one row per entry of GameInfo.arrListItemNhanThuong and shows pushed
 * notices. Start fills the name, money and notice labels and subscribes to plugin and private
 * socket messages. It then copies the entries into GameInfo.listCardOut and builds the rows one
 * frame later. A private message replaces the notice for 10 seconds through a TuTimer on
 * gridTuyen, after which Save.strNotify is shown again. Both handlers are detached in OnDestroy.
 */
using UnityEngine;
/// <summary>
/// Lists the player's past reward redemptions (GameInfo.arrListItemNhanThuong, copied into
/// GameInfo.listCardOut), one row per entry.
/// </summary>
public class NhanThuongVC : MonoBehaviour
{
    bool isPush = false;
    bool isThoat = false;

    public UILabel lblUseName;
    public UILabel lblMoney;
    public UILabel lbNotify;
    
    public GameObject gridTuyen;
    GameObject goSocket;
	// Use this for initialization
	void Start () {
        PelviRexLoadView.instance.hiddenLoading();
        PelviRexMess.instance.addTo(this.gameObject);
        PelviRexLoadView.instance.addTo(this.gameObject);

        lblUseName.text = User.userName;
        lblMoney.text = GameInfo.convertMoney(User.money);

        lbNotify.text = Save.strNotify;

        // The scene must contain an object named PelviRexSocket; otherwise the subscription lines
        // below throw.
        goSocket = GameObject.Find("PelviRexSocket");
        isPush = false;
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
        goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);
        // listCardOut is cleared and refilled from the history on every Start, so re-entering
        // the screen never duplicates rows.
        if (GameInfo.listCardOut.Count != 0)
        {
            GameInfo.listCardOut.Clear();
        }
        foreach (Electrotank.Electroserver5.Api.EsObject esObj in GameInfo.arrListItemNhanThuong)
        {
            GameInfo.listCardOut.Add(esObj);
        }
        StartCoroutine(loadElementDelay());
    }
    System.Collections.IEnumerator loadElementDelay()
    {
        // The rows are built on the frame after Start, not inside it.
        yield return null;
        reloadGird();
    }
    void onPrivateMessageEvent(Electrotank.Electroserver5.Api.PrivateMessageEvent ev)
    {
        Debug.Log("sadasda asda sdas" + ev.Message);
        // Each message restarts the 10-second timer and adds onFinishNotify again. onFinishNotify
        // removes one subscription and puts the saved notice back.
        lbNotify.text = ev.Message;
        TuTimer.instance(gridTuyen).Begin(10);
        gridTuyen.GetComponent<TuTimer>().onFinish += onFinishNotify;
    }
    void onFinishNotify(float timeDiff, GameObject goParent)
    {
        gridTuyen.GetComponent<TuTimer>().onFinish -= onFinishNotify;
        lbNotify.text = Save.strNotify;
    }
    void reloadGird()
    {
        if (GameInfo.listCardOut.Count > 0)
        {
            for (int i = 0; i < GameInfo.listCardOut.Count; i++)
            {
                Electrotank.Electroserver5.Api.EsObject item = GameInfo.listCardOut[i];
                GameObject grid = (GameObject)GameObject.Instantiate(Resources.Load("pf_nhanthuong"));
                // The row's first child carries i, so clickTuyen can find the matching listCardOut
                // entry.
                grid.transform.GetChild(0).GetComponent<MyButtonData>().ButtonIntValue = i;
                grid.transform.GetChild(1).GetComponent<UILabel>().text = item.getString("68", string.Empty).ToString();
                grid.transform.GetChild(2).GetComponent<UILabel>().text = item.getString("71", string.Empty).ToString();
                // The card code ("67") and serial ("66") are shown only when "27" equals 1;
                // otherwise the label is cleared.
                if (item.getInteger("27", 0) == 1)
                    grid.transform.GetChild(3).GetComponent<UILabel>().text = "Mã thẻ : " + item.getString("67", string.Empty).ToString() + "\nSeri thẻ :" + item.getString("66", string.Empty).ToString();
                else
                    grid.transform.GetChild(3).GetComponent<UILabel>().text = string.Empty;
                // A "69" equal to 0, or missing, shows the first status text; any other value
                // shows the second.
                if (item.getInteger("69", 0) == 0)
                    grid.transform.GetChild(4).GetComponent<UILabel>().text = "Xét duyệt";
                else
                    grid.transform.GetChild(4).GetComponent<UILabel>().text = "Đã trả";
                grid.transform.parent = gridTuyen.transform;
                grid.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else
        {
            // With an empty list no rows are built and a message is shown instead. The grid is
            // still repositioned below.
            PelviRexMess.instance.setText("Bạn chưa đổi thưởng lần nào, tham gia đổi thưởng để nhận quà");
        }

        int col = 1;
        // maxPerLine of 1 lays the rows out in a single column.
        gridTuyen.GetComponent<UIGrid>().maxPerLine = col;
        gridTuyen.GetComponent<UIGrid>().repositionNow = true;
    }
    public void clickTuyen()
    {
        // The index only points at the right entry if listCardOut has not changed since reloadGird
        // ran.
        int id = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
        Util.Log(id.ToString());
        Electrotank.Electroserver5.Api.EsObject obj = GameInfo.listCardOut[id];
        PelviRexLoadView.instance.showLoading();
        // The request carries the entry's "402" value along with the current plugin, room and
        // zone.
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.JoinGame("LobbyPluginGold", GameInfo.name_plugin_select, GameInfo.roomID, GameInfo.zoneID, obj.getString("402")));
    }
    // Update is called once per frame
    void Update()
    {
    }
    void onPluginMessageEvent(Electrotank.Electroserver5.Api.PluginMessageEvent ev)
    {
        Util.Log("onPluginMessageEvent " + ev.Parameters.ToString());
        Util.Log(" Plugin Name " + ev.PluginName);
    }
    public void onClickSettings()
    {
        PelviRexSetting.instance.setShow(this.gameObject);
    }
    public GameObject gO_Help;
    public void clickHelp()
    {
        Util.Log("clickHelp ");
        gO_Help.SetActive(true);
    }
    public void back()
    { 
        Util.Log("RUN BACK ");
       
        // Loading another level destroys this scene's objects, which runs OnDestroy and detaches
        // both handlers.
        Application.LoadLevel(Save.lastScene);
    }
    void OnDestroy()
    {
        Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
        }
    }
}
