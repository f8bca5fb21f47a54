/*
 * Runs a prize wheel popup. Start labels three buy buttons from GameInfo.arrPacks. handleVongQuay
 * takes plugin replies, hides the loading view for the listed cmd values, updates the turn count,
 * and updates User.money when the reply carries "6". clickQuay resets the wheel and disables the
 * spin button. A cmd 704 reply stores the prize code and type and arms isPrepareStart, after which
 * Update turns the wheel to an angle set by the code and spins it down. When the spin stops,
 * messageResult shows the prize and the button is enabled again; an error reply enables it too.
 */
using UnityEngine;

public class PopupVQGD : MonoBehaviour
{
    public GameObject _btMua1;
    public GameObject _btMua2;
    public GameObject _btMua3;
    public GameObject _btLuotQuay;
    public GameObject _btQuay;
    public GameObject gO_VatPhamDacBiet;
    public UIInput tfSdt;
    bool isStart;
    bool isPrepareStart;
    public GameObject go_banhxe;
    public GameObject go_lb_result;
    float timegiam;
    float speedRote;
    /// <summary>
    /// code is the prize index from the last 704 reply, or -1 when the reply lacks it. type stays
    /// -1 until a reply sets it.
    /// </summary>
    int code;
    int type = -1;
    void Start()
    {
        gO_VatPhamDacBiet.SetActive(false);
        // The labels are set only when there are at least three packs. Example: quantity 5 and
        // gold "10000" give "Mua 5 LƯỢT \n10000 V".
        if (GameInfo.arrPacks.Length >= 3)
        {
            _btMua1.transform.GetChild(0).GetComponent<UILabel>().text = "Mua " + GameInfo.arrPacks[0].getInteger("quantity", 1) + " LƯỢT \n" + GameInfo.arrPacks[0].getString("gold", string.Empty) + " V";
            _btMua2.transform.GetChild(0).GetComponent<UILabel>().text = "Mua " + GameInfo.arrPacks[1].getInteger("quantity", 1) + " LƯỢT \n" + GameInfo.arrPacks[1].getString("gold", string.Empty) + " V";
            _btMua3.transform.GetChild(0).GetComponent<UILabel>().text = "Mua " + GameInfo.arrPacks[2].getInteger("quantity", 1) + " LƯỢT \n" + GameInfo.arrPacks[2].getString("gold", string.Empty) + " V";
        }
    }
    public void handleVongQuay(Electrotank.Electroserver5.Api.PluginMessageEvent ev)
    {
        // A missing cmd reads as 7777, which matches no case. cmd 5 also does nothing, so neither
        // of these hides the loading view.
        int cmd = ev.Parameters.getInteger("cmd", 7777);

        switch (cmd)
        {
            case 4:
                PelviRexLoadView.instance.hiddenLoading();
                onError(ev);
                break;
            case 5:

                break;
            case 6:
                PelviRexLoadView.instance.hiddenLoading();
                break;

            case 14:
                PelviRexLoadView.instance.hiddenLoading();
                break;
            case 15:
                PelviRexLoadView.instance.hiddenLoading();
                break;
            case 703:
                Util.Log("LAY SO LUOT QUAY");
                PelviRexLoadView.instance.hiddenLoading();
                _btLuotQuay.transform.GetChild(0).GetComponent<UILabel>().text = "" + ev.Parameters.getString("81", string.Empty);
                break;
            case 704:
                Util.Log("QUAY CODE ");
                PelviRexLoadView.instance.hiddenLoading();
                onReSultQuay(ev);
                break;
            case 705:
                Util.Log("MUA LUOT");
                PelviRexLoadView.instance.hiddenLoading();
                PelviRexMess.instance.setText("Chúc mừng bạn có " + ev.Parameters.getString("turns", "0") + " lượt. Chúc may mắn!");
                _btLuotQuay.transform.GetChild(0).GetComponent<UILabel>().text = ev.Parameters.getString("turns", "0") + "";
                // The long default marks the key as absent, so money changes only when the reply
                // includes "6".
                if (!(ev.Parameters.getString("6", "999999999999999").Equals("999999999999999")))
                {
                    User.money = ev.Parameters.getString("6", "0");
                }
                break;

            case 706:
                Util.Log("LAY TEN PACK");
                PelviRexLoadView.instance.hiddenLoading();
                break;
        }
    }
    public void sendXacNhanVpdb()
    {
        if (tfSdt.GetComponent<UIInput>().value.Equals(string.Empty))
        {
            PelviRexMess.instance.setText("Mời bạn nhập số điện thoại!");
        }
        else
        {
            PelviRexLoadView.instance.showLoading();
        }
    }
    void onReSultQuay(Electrotank.Electroserver5.Api.PluginMessageEvent ev)
    {
        _btLuotQuay.transform.GetChild(0).GetComponent<UILabel>().text = "" + ev.Parameters.getString("turns", "0");
        type = ev.Parameters.getInteger("27", -1);
        code = ev.Parameters.getInteger("code", -1);
        // A negative or missing code leaves isPrepareStart unset, so the wheel does not move.
        if (code>=0)
        {
            isPrepareStart = true;
        }
        Util.Log("CODE LA " + code);

        if (!(ev.Parameters.getString("6", "999999999999999").Equals("999999999999999")))
        {
            User.money = ev.Parameters.getString("6", "0");
        }
    }
    public void messageResult()
    {
        switch (code)
        {
            // Codes outside 0 to 8 leave the result label empty, as clickQuay cleared it, and show
            // no message.
            case 0:
                go_lb_result.GetComponent<UILabel>().text = "Mất lượt";
                PelviRexMess.instance.setText("Bạn đã bị mất lượt.");
                break;
            case 1:
                go_lb_result.GetComponent<UILabel>().text = "500 V";
                PelviRexMess.instance.setText("Bạn nhận được 500 V.");
                break;
            case 2:
                go_lb_result.GetComponent<UILabel>().text = "200.000 V";
                PelviRexMess.instance.setText("Bạn nhận được 200.000 V.");
                break;
            case 3:
                go_lb_result.GetComponent<UILabel>().text = "10.000 V";
                PelviRexMess.instance.setText("Bạn nhận được 10.000 V.");
                break;
            case 4:
                go_lb_result.GetComponent<UILabel>().text = "OPPO NEO3";
                PelviRexMess.instance.setText("Bạn nhận được OPPO NEO3.");
                break;
            case 5:
                go_lb_result.GetComponent<UILabel>().text = "50.000 V";
                PelviRexMess.instance.setText("Bạn nhận được 50.000 V.");
                break;
            case 6:
                go_lb_result.GetComponent<UILabel>().text = "XIAOMI MI3";
                PelviRexMess.instance.setText("Bạn nhận được XIAOMI MI3");
                break;
            case 7:
                go_lb_result.GetComponent<UILabel>().text = "1.000 V";
                PelviRexMess.instance.setText("Bạn nhận được 1.000 V.");
                break;
            case 8:
                go_lb_result.GetComponent<UILabel>().text = "GALAXY S6";
                PelviRexMess.instance.setText("Bạn nhận được GALAXY S6.");
                break;
            default:
                break;
        }
        // type 2 reveals gO_VatPhamDacBiet, whatever the code is.
        if (type == 2)
        {
            gO_VatPhamDacBiet.SetActive(true);
        }
    }
    void onError(Electrotank.Electroserver5.Api.PluginMessageEvent ev)
    {
        // Any error enables the spin button again. ec values other than 77 and 79 show no message.
        _btQuay.GetComponent<BoxCollider>().enabled = true;
        int ec = ev.Parameters.getInteger("ec", 0);
        switch (ec)
        {
            case 77:
                PelviRexMess.instance.setText("Không có turn để quay.");
                break;
            case 79:
                PelviRexMess.instance.setText("Không đủ tiền để mua gói này.");
                break;
            default:
                break;
        }
    }
    void Update()
    {
        if (isPrepareStart)
        {
            isPrepareStart = false;
            isStart = true;
            // Random.Range with ints excludes its upper bound, so the offset is -15 to 14 degrees.
            // Example: code 3 gives 60 plus the offset, so 45 to 74; code 0 gives -60, so -75 to
            // -46.
            int doLech = Random.Range(-15, 15);
            go_banhxe.transform.Rotate(0, 0, (code-2)*40 + 20 + doLech);
        }
        if (isStart)
        {
            // Slowdown is counted in frames, not seconds. timegiam loses 0.01 each frame, and each
            // time it drops below 0 it resets to 0.1 and speed falls by 10. clickQuay resets
            // speed, timer and rotation the same way each time, so every spin turns through the
            // same total angle and the landing spot follows from the offset above.
            timegiam -= 0.01f;
            if (timegiam < 0)
            {
                timegiam = 0.1f;
                speedRote -= 10f;
            }
            if (speedRote >= 0)
            {
                // At a speed of 300 the wheel turns 15 degrees per frame, in the opposite
                // direction to a positive offset.
                go_banhxe.transform.Rotate(-Vector3.forward * speedRote * 0.05f);
            }
            else
            {
                // The spin ends on the first frame the speed is negative, which from 300 is after
                // 31 drops of 10.
                isStart = false;
                Util.Log("goc quay" + go_banhxe.transform.localRotation.ToString()); 
                
                messageResult();
                _btQuay.GetComponent<BoxCollider>().enabled = true;
            }
        }  
    }
    //quay
    public void clickQuay()
    {
        // Disabling the collider blocks further clicks until the spin ends or an error reply
        // arrives.
        _btQuay.GetComponent<BoxCollider>().enabled = false;

        Util.Log("clickQuay ");
        speedRote = 300f;
        timegiam = 0.2f;
        go_lb_result.GetComponent<UILabel>().text = string.Empty;
        // Resetting to identity means the code-based offset is always measured from the same
        // starting angle.
        go_banhxe.transform.localRotation = Quaternion.identity;
    }
    //clickMua 1
    public void clickMua1()
    {
        // clickMua1, clickMua2 and clickMua3 only log.
        Util.Log("clickMua1 ");
    }
    //click Mua 2
    public void clickMua2()
    {
        Util.Log("clickMua2 ");
    }
    //click Mua 3
    public void clickMua3()
    {
        Util.Log("clickMua3 ");
    }

}
