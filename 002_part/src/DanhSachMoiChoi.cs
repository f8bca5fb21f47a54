/*
 * Shows a list of players to pick from and sends them an invitation for the current table. setShow
 * parents the panel, subscribes onPluginMessageEvent and requests the list for GameInfo.zoneID and
 * GameInfo.roomID. The panel becomes visible only when a cmd 511 reply arrives with a non-empty
 * array under "93". DrawList builds one row per entry, onSelect toggles rows in and out of
 * listInvited, and SendInvite sends the names of the checked rows. The handler is detached
 * whenever the panel is disabled or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class DanhSachMoiChoi : MonoBehaviour
{
    static DanhSachMoiChoi _instance;
    static GameObject panelDanhSachMoiChoi;
    public static DanhSachMoiChoi instance
    {
        get
        {
            if (_instance == null)
            {
                // The panel is not marked DontDestroyOnLoad. It goes away with its scene, Unity's
                // null check on _instance then succeeds, and the next access builds a new panel.
                panelDanhSachMoiChoi = (GameObject)GameObject.Instantiate(Resources.Load("pf_Panel_DanhSachMoiChoi"));
                panelDanhSachMoiChoi.SetActive(false);
                _instance = panelDanhSachMoiChoi.GetComponent<DanhSachMoiChoi>();
            }
            return _instance;
        }
    }
    GameObject goSocket;
    void Start()
    {

        PelviRexLoadView.instance.hiddenLoading();
    }
    void OnDisable()
    {
        // goSocket is only set in setShow, so a disable before any setShow skips the detach.
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
        }
    }
    void Update()
    {
    }
    public void setShow(GameObject goPa)
    {
        panelDanhSachMoiChoi.transform.parent = goPa.transform;
        panelDanhSachMoiChoi.transform.localPosition = new Vector3(0f, 0f, 0f);
        panelDanhSachMoiChoi.transform.localScale = new Vector3(1f, 1f, 1f);
        // The handler is attached before the request goes out, so the reply has a listener when it
        // arrives.
        // A handler left by an earlier setShow whose panel never opened is removed first, so
        // there is only ever one.
        goSocket = GameObject.Find("PelviRexSocket");
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
        goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.GetListInvite(GameInfo.zoneID, GameInfo.roomID));
    }
    public void hidden()
    {
        panelDanhSachMoiChoi.SetActive(false);
    }
    void onPluginMessageEvent(Electrotank.Electroserver5.Api.PluginMessageEvent ev)
    {
        Util.Log(" onPluginMessageEvent DANH SACH MOI CHOI " + ev.Parameters);
        Electrotank.Electroserver5.Api.EsObject es = ev.Parameters;
        int cmd = es.getInteger("cmd", 0);
        // The null check stops a reply that arrives after the panel is destroyed from touching it.
        if (cmd == 511 && panelDanhSachMoiChoi != null)
        {
            arrInvite = es.getEsObjectArray("93", null);
            // A reply without "93" is ignored and leaves the panel as it was.
            if (arrInvite != null)
            {
                if (arrInvite.Length > 0)
                {
                    // The selection is reset on every non-empty reply, because all rows are
                    // rebuilt unchecked.
                    listInvited = new List<string>();
                    DrawList();
                }
                else
                {
                    panelDanhSachMoiChoi.SetActive(false);
                    PelviRexMess.instance.setText("Không tìm thấy người chơi !");
                }
            }
        }
    }
    void onPrivateMessageEvent(Electrotank.Electroserver5.Api.PrivateMessageEvent ev)
    {

        Debug.Log("sent message");

    }
    Electrotank.Electroserver5.Api.EsObject[] arrInvite;
    List<string> listInvited;
    public GameObject go_table;
    void DrawList()
    {
        try
        {
            if (go_table == null)
            {
                // The table is the first child of the panel's first child. It is looked up once
                // and then cached in go_table.
                go_table = panelDanhSachMoiChoi.transform.GetChild(0).GetChild(0).gameObject;
            }
            if (go_table.transform.childCount > 0)
            {
                foreach (Transform item in go_table.transform)
                {
                    // Destroy takes effect at the end of the frame, so the new rows are appended
                    // after the old ones for now. Once the old rows are gone, child index i is row
                    // i, which onSelect relies on.
                    Destroy(item.gameObject);
                }
            }
            for (int i = 0; i < arrInvite.Length; i++)
            {
                Electrotank.Electroserver5.Api.EsObject info = arrInvite[i];
                GameObject go_item = GameObject.Instantiate(Resources.Load("pf_itemInvite")) as GameObject;
                // ButtonIntValue holds the row index that onSelect uses with GetChild, and
                // ButtonState is the checked flag it toggles.
                go_item.GetComponent<MyButtonData>().ButtonIntValue = i;
                go_item.GetComponent<MyButtonData>().ButtonState = false;
                // The row's name holds the "5" value, and that name is what SendInvite sends. The
                // label shows the "u" value.
                go_item.name = info.getString("5", string.Empty);
                go_item.transform.GetChild(1).GetComponent<UILabel>().text = info.getString("u", string.Empty);
                EventDelegate.Add(go_item.GetComponent<UIButton>().onClick, onSelect);
                go_item.transform.parent = go_table.transform;
                go_item.transform.localScale = new Vector3(1f, 1f, 1f);

            }
            // An exception while building is logged and swallowed. The panel is only activated if
            // every row was built.
            go_table.GetComponent<UITable>().repositionNow = true;
            panelDanhSachMoiChoi.SetActive(true);
        }
        catch (System.Exception exx)
        {
            Util.Log("LOI DrawList " + exx.Message);
        }
    }
    // Ng moi
    void onSelect()
    {
        int index = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
        go_table.transform.GetChild(index).GetComponent<MyButtonData>().ButtonState = !go_table.transform.GetChild(index).GetComponent<MyButtonData>().ButtonState;

        // Checking a row adds its name and unchecking removes one matching entry, so listInvited
        // follows the checked rows.
        if (go_table.transform.GetChild(index).GetComponent<MyButtonData>().ButtonState)
        {
            go_table.transform.GetChild(index).transform.GetChild(0).GetComponent<UISprite>().spriteName = "lg_check_on";
            listInvited.Add(go_table.transform.GetChild(index).name);
        }
        else
        {
            go_table.transform.GetChild(index).transform.GetChild(0).GetComponent<UISprite>().spriteName = "lg_check_off";
            listInvited.Remove(go_table.transform.GetChild(index).name);
        }
        go_table.GetComponent<UITable>().repositionNow = true;
    }
    public void SendInvite()
    {
        // listInvited is only created by a reply that has rows, so it must exist before this is
        // called.
        if (listInvited.Count > 0)
        {
            // Hiding the panel fires OnDisable, which detaches the reply handler.
            panelDanhSachMoiChoi.SetActive(false);
            Util.Log("SEN MOI CHOI " + ("invite|" + GameInfo.name_banchoi_select + "|" + GameInfo.zoneID.ToString() + "|" + GameInfo.roomID.ToString() + "|" + User.userName));
            // Example: table name "A", zone 3, room 12 and user "u1" give "invite|A|3|12|u1".
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.InvitePlayers(listInvited.ToArray(), ("invite|" + GameInfo.name_banchoi_select + "|" + GameInfo.zoneID.ToString() + "|" + GameInfo.roomID.ToString() + "|" + User.userName)));
        }
        else
        {
            PelviRexMess.instance.setText("Chọn người cần mời chơi.");
        }
    }
    public void doNothing()
    {
    }
    void OnDestroy()
    {
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= onPluginMessageEvent;
        }
    }
}
