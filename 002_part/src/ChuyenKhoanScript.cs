/*
 * Drives one panel that gathers five text fields and sends them to the server together with
 * item_id. The panel is built from the "pf_Panel_ChuyenKhoan" resource the first time instance is
 * read, and it is kept across scene loads. setShow must run before clickConfirmChuyenKhoan,
 * because setShow is what finds the input container. Start subscribes to the socket's plugin
 * messages. Replies from a plugin whose name contains "CashoutPlugin" hide the loading view and
 * are routed by "cmd": 4 shows an error text chosen by "ec", and 500 shows a success text and
 * stores the returned "money".
 */
using UnityEngine;

public class ChuyenKhoanScript : MonoBehaviour {
    static ChuyenKhoanScript _instance;
    static GameObject panelChuyenKhoan;
    public static ChuyenKhoanScript instance
    {
        get
        {
            // The panel is created inactive on first access, and later calls reuse it. _instance
            // is the component on that panel, so this.gameObject inside the instance methods is
            // the same object as panelChuyenKhoan.
            if (_instance == null)
            {
                panelChuyenKhoan = (GameObject)GameObject.Instantiate(Resources.Load("pf_Panel_ChuyenKhoan"));
                panelChuyenKhoan.SetActive(false);
                // The panel survives scene loads, so after the first setShow the same panel and
                // its single Start-time subscription serve every later scene.
                DontDestroyOnLoad(panelChuyenKhoan);
                _instance = panelChuyenKhoan.GetComponent<ChuyenKhoanScript>();
            }
            return _instance;
        }
    }
    Transform go_popChuyenKhoan;
    // Use this for initialization
    GameObject goSocket;
    void Start()
    {
        PelviRexLoadView.instance.addTo(this.gameObject);
        PelviRexLoadView.instance.hiddenLoading();
        goSocket = GameObject.Find("PelviRexSocket");
        // Start runs the first time the panel becomes active. The scene must contain an object
        // named "PelviRexSocket"; otherwise Find returns null and this line throws.
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
    }
    void onPluginMessageEvent(Electrotank.Electroserver5.Api.PluginMessageEvent ev)
    {
        // This is a substring match, so any plugin name containing "CashoutPlugin" is accepted and
        // all other plugins' messages are ignored.
        if (ev.PluginName.Contains("CashoutPlugin"))
        {
            Util.Log("CHUYEN KHOAN onPluginMessageEvent " + ev.Parameters.ToString());
            Util.Log("CHUYEN KHOAN  PLUGIN NAME " + ev.PluginName);
            OnExcuteTransfer(ev);
        }
    }

    private void OnExcuteTransfer(Electrotank.Electroserver5.Api.PluginMessageEvent ev)
    {
        // The loading view is hidden for every matching reply, including cmd values that no case
        // below handles.
        PelviRexLoadView.instance.hiddenLoading();
        Electrotank.Electroserver5.Api.EsObject es = ev.Parameters;
        // A reply without "cmd" reads as 0, falls through the switch and shows nothing.
        int cmd = es.getInteger("cmd", 0);
        switch (cmd)
        {
            case 4:
                onError(ev);
                break;
            case 500:
                onChuyenKhoanThanhCong(ev);
                break;
        }
    }
    public void onError(Electrotank.Electroserver5.Api.PluginMessageEvent ev)
    {
        // An "ec" that is missing or not among the listed cases shows no message.
        int ec = ev.Parameters.getInteger("ec", 0);
        switch (ec)
        {
            case 60:
                PelviRexMess.instance.setText("Đổi thưởng không thành công");
                break;
            case 61:
                PelviRexMess.instance.setText("Không đủ tiền để đổi thưởng.");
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
        }
    }
    // chuyen khoan thanh cong
    public void onChuyenKhoanThanhCong(Electrotank.Electroserver5.Api.PluginMessageEvent ev)
    {
        Util.Log("CHUYEN KHOAN THANH CONG ");
        Electrotank.Electroserver5.Api.EsObject es = ev.Parameters;
        PelviRexMess.instance.setText("Bạn đã chuyển khoản thành công !");
        // The balance is stored as the string the server sends. A reply without "money" sets it to
        // the empty string.
        User.money = es.getString("money", string.Empty);
    }
    /// <summary>
    /// Moves the panel under goPa with zero local offset and unit scale, then activates it.
    /// </summary>
    public void setShow(GameObject goPa)
    {
        panelChuyenKhoan.transform.parent = goPa.transform;
        panelChuyenKhoan.transform.localPosition = new Vector3(0f, 0f, 0f);
        panelChuyenKhoan.transform.localScale = new Vector3(1f, 1f, 1f);
        this.gameObject.SetActive(true);


        // The panel's second child is taken as the form. Its children 0 to 4 must be the five
        // UIInput fields that clickConfirmChuyenKhoan reads.
        go_popChuyenKhoan = panelChuyenKhoan.transform.GetChild(1);
    }
    public void hidden()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Fields are checked in order from 0 to 4, and only the first empty one is reported. A value
    /// made only of spaces passes, since only Length is tested.
    /// </summary>
    public void clickConfirmChuyenKhoan()
    {
        if (go_popChuyenKhoan.GetChild(0).GetComponent<UIInput>().value.Length <= 0)
        {
            PelviRexMess.instance.setText("Bạn chưa nhập tên tài khoản !");
        }
        else if (go_popChuyenKhoan.GetChild(1).GetComponent<UIInput>().value.Length <= 0)
        {
            PelviRexMess.instance.setText("Bạn chưa nhập số tài khoản !");
        }
        else if (go_popChuyenKhoan.GetChild(2).GetComponent<UIInput>().value.Length <= 0)
        {
            PelviRexMess.instance.setText("Bạn chưa nhập tên ngân hàng hoặc mã ngân hàng !");
        }
        else if (go_popChuyenKhoan.GetChild(3).GetComponent<UIInput>().value.Length <= 0)
        {
            PelviRexMess.instance.setText("Bạn chưa nhập tên chi nhánh mở ngân hàng !");
        }
        else if (go_popChuyenKhoan.GetChild(4).GetComponent<UIInput>().value.Length <= 0)
        {
            PelviRexMess.instance.setText("Bạn chưa nhập số điện thoại liên hệ !");
        }
        else
        {
            // The loading view shown here stays up until a CashoutPlugin reply reaches
            // OnExcuteTransfer.
            PelviRexLoadView.instance.showLoading();
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.chuyenKhoan(
                go_popChuyenKhoan.GetChild(0).GetComponent<UIInput>().value,
                go_popChuyenKhoan.GetChild(1).GetComponent<UIInput>().value,
                go_popChuyenKhoan.GetChild(2).GetComponent<UIInput>().value,
                go_popChuyenKhoan.GetChild(3).GetComponent<UIInput>().value,
                go_popChuyenKhoan.GetChild(4).GetComponent<UIInput>().value, item_id));
        }
    }
    /// <summary>
    /// item_id is static, so one value is shared by every instance and read at the moment the
    /// request is built. It is 0 until assigned.
    /// </summary>
    public static int item_id;
}
