/*
 * A Unity screen script that fills its labels from shared static state: the user's name, formatted
 * money, the notice text and the support count. It listens on the scene's socket object for
 * private and plugin messages. Button clicks either load other scenes or open shared popups
 * attached to this screen. Handlers attached in Start are detached in OnDestroy.
 */
using UnityEngine;
using Electrotank.Electroserver5.Api;
using Facebook.Unity;

public class ExpLevel : MonoBehaviour {

    private bool isPush = false;

    private GameObject goSocket;
    public	UILabel lblUseName, lblMoney;		
    public UILabel lbNotify;
    public UILabel lbSupport;

    public GameObject gO_Help;
    private bool isThoat = false;

    void Awake(){
        // Awake runs before Start, so the shared web address is set as soon as this screen loads.
        Save.urlWeb = "http://cardgame.example/inapp/exp";
    }
    // Use this for initialization
    void Start () {
        PelviRexLoadView.instance.hiddenLoading();
        PelviRexMess.instance.addTo(this.gameObject);
        PelviRexLoadView.instance.addTo(this.gameObject);

        lblUseName.text = User.userName;
        lblMoney.text = GameInfo.convertMoney(User.money);
        lbNotify.text = Save.strNotify;
        lbSupport.text = "HỖ TRỢ : " + User.numberSupport;
        // The socket object is found by name, and the subscriptions below need it to exist in the
        // loaded scene.
        goSocket = GameObject.Find("PelviRexSocket");
        isPush = false;

        // These handlers are removed in OnDestroy so the socket stops calling into this screen
        // once it is destroyed.
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += onPluginMessageEvent;
        goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += onPrivateMessageEvent;
    }
    private void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        Debug.Log("sadasda asda sdas" + ev.Message);
        // A private message replaces the notice label until onFinishNotify puts the shared notice
        // text back.
        lbNotify.text = ev.Message;

    }
    void onFinishNotify(float timeDiff, GameObject goParent)
    {
        lbNotify.text = Save.strNotify;
    }
    // Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// Plugin messages are only logged, and no screen state changes.
    /// </summary>
    void onPluginMessageEvent(PluginMessageEvent ev)
    {
        Util.Log("onPluginMessageEvent " + ev.Parameters.ToString());
        Util.Log(" Plugin Name " + ev.PluginName);

    }

    public void onClickSettings()
    {
        PelviRexSetting.instance.setShow(this.gameObject);
    }

    public void clickHelp()
    {
        Util.Log("clickHelp ");
        gO_Help.SetActive(true);
    }
    public void onClickNews(){
        Application.LoadLevelAsync("TinTuc");

    }
    public void onClickDoiThuong()
    {
        Application.LoadLevelAsync("DoiThuong");
    }
    public void onClickNhanThuong()
    {
        Application.LoadLevelAsync("NhanThuong");

    }
    public void onClickBXH(){
        Application.LoadLevelAsync("BXH");
    }
    public void onClickNapTien()
    {
        // The top-up panel is attached to this screen before it is shown.
        PelviRexNapThe.instance.addTo(this.gameObject);
        PelviRexNapThe.instance.setShow();
    }
    public void back()
    {
        // Only the plugin handler is detached here; OnDestroy detaches it again along with the
        // private-message handler.
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
        Application.LoadLevel(Save.lastScene);
    }
    void OnDestroy()
    {
        Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);
        // goSocket stays null until Start finds the socket object, and in that case removal is
        // skipped.
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= onPrivateMessageEvent;
        }

    }
}
