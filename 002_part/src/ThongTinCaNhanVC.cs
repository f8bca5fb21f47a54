/*
 * Shows the user's profile and password forms on one screen, and switches three panels and two
 * buttons between a browsing state and an editing state. Start creates a loading overlay under
 * this object, subscribes to the socket engine's plugin messages and fills the profile fields.
 * SendChangePass checks the input, shows the overlay and sends the request. onPluginMessageEvent
 * hides the overlay and routes UpdateUserInforPlugin replies by their "p" value. A success reply
 * returns the panels to the browsing state through clickHuy, and back and OnDestroy remove the
 * subscription.
 */
using System;
using MiniJSON;
using Electrotank.Electroserver5.Api;
using Electrotank.Electroserver5.Core;
using UnityEngine;
public class ThongTinCaNhanVC : MonoBehaviour {

	private bool isPush;
	private bool isThoat;
	private GameObject goSocket;
	private GameObject goLoading;
	public GameObject panelUpdateInfo;
	public GameObject panelChangePass;
	public GameObject panelSelect;
	public GameObject bt_Save_UserInfo;
	public GameObject bt_Cancel_UserInfo;
	
	// Use this for initialization
	void Start () {
		
		// The overlay is parented here and reset to zero offset and unit scale so it covers this
		// screen; it starts hidden and in this class is shown only by SendChangePass.
		goLoading = (GameObject)Instantiate(Resources.Load("PelviRexLoading"));
		PelviRexMess.instance.addTo(gameObject);
		goLoading.transform.parent = gameObject.transform;
		goLoading.transform.localPosition = new Vector3(0,0,0);
		goLoading.transform.localScale = new Vector3(1,1,1);
		goLoading.GetComponent<PelviRexLoadView>().hiddenLoading();
		
		goSocket = GameObject.Find("PelviRexSocket");
		isPush = false;
		// back and OnDestroy remove this handler with a new delegate of the same method and
		// target, which C# delegate equality matches.
		goSocket.GetComponent<PelviRexSocket>().eser.Engine.PluginMessageEvent += new EsEngine.EsDelegate<PluginMessageEvent>(onPluginMessageEvent);
		
		initUI();
	}
	public void initUI() {
		panelUpdateInfo.SetActive(true);
		panelChangePass.SetActive(false);
		panelSelect.SetActive(true);
		
		bt_Save_UserInfo.SetActive(false);
		bt_Cancel_UserInfo.SetActive(false);
		
		if(User.eoUserInfo != null) {
			Util.Log("RUN INFO UER");
			// Children 1 to 3 of panelUpdateInfo must be the input fields in that order; a missing
			// key fills its field with an empty string. When User.eoUserInfo is null the fields
			// keep their scene values.
			panelUpdateInfo.transform.GetChild(1).GetComponent<UIInput>().text = User.eoUserInfo.getString("5",String.Empty);
			panelUpdateInfo.transform.GetChild(2).GetComponent<UIInput>().text = User.userName;
			panelUpdateInfo.transform.GetChild(3).GetComponent<UIInput>().text = User.eoUserInfo.getString("2",String.Empty);
		} else {
			Util.Log("NO RUN INFO UER");
		}
		
	}

	public void onClickListener() {
		Util.Log("RUn onClick listener ");
		panelChangePass.SetActive(true);
		// The index comes from the MyButtonData on the pressed button; one outside
		// GameInfo.arrNews throws on the lookup below.
		int toIndex = UIButton.current.gameObject.GetComponent<MyButtonData>().ButtonIntValue;
		Util.Log(toIndex.ToString());

		EsObject esoNews = GameInfo.arrNews[toIndex];
	}
	
	// Update is called once per frame
	void Update () {
	}
	

	private void onPluginMessageEvent(PluginMessageEvent ev) {
		Util.Log("onPluginMessageEvent "+ev.Parameters.ToString());
		Util.Log(" Plugin Name "+ev.PluginName);


		if(ev.PluginName.Contains("UpdateUserInforPlugin")) {
			// The overlay is hidden for every reply from this plugin before "p" is checked, so
			// replies with any other "p" value also end the wait.
			goLoading.GetComponent<PelviRexLoadView>().hiddenLoading();
			
			if(ev.Parameters.getString("p","0").Equals("605")) {
				OnUpdateChangePass(ev);
			}
			else if(ev.Parameters.getString("p","0").Equals("603")) {
				OnUpdateUserInfo(ev);
			}
		}
	}
	
	public void OnUpdateChangePass(PluginMessageEvent ev) {
		Util.Log("RUN ON OnUpdateChangePass 1");
		string strResult = string.Empty;
		// Each known "r" code picks a message; an unknown code leaves strResult empty, and setText
		// is still called with it.
		if(ev.Parameters.getString("r","0").Equals("err")) {
			strResult = "Lỗi cập nhật mật khẩu";
		} 
		else if(ev.Parameters.getString("r","0").Equals("1")) {
			strResult = "Mật khẩu hiện tại không chính xác";
		} 
		else if(ev.Parameters.getString("r","0").Equals("2")) {
			strResult = "Định dạng mật khẩu mới chưa đúng";
		} 
		else if(ev.Parameters.getString("r","0").Equals("ok")) {
			strResult = "Cập nhật mật khẩu thành công";
			// clickHuy only toggles panels, so the typed passwords stay in their inputs after a
			// success.
			clickHuy();
		}
		PelviRexMess.instance.setText(strResult);
	}
	
	public void OnUpdateUserInfo(PluginMessageEvent ev) {
		Util.Log("RUN ON OnUserInfo 1");
		string strResult = string.Empty;
		if(ev.Parameters.getString("r","0").Equals("err")) {
			strResult = "Lỗi cập nhật thông tin";
		} 
		else if(ev.Parameters.getString("r","0").Equals("ok")) {
			strResult = "Cập nhật thông tin thành công";
			clickHuy();
		}
		PelviRexMess.instance.setText(strResult);
	}
	

	public void clickPanelUpdateInfo() {
		Util.Log("CLICK PANEL USER INFO");
		panelUpdateInfo.SetActive(true);
		panelChangePass.SetActive(false);
		panelSelect.SetActive(false);
		
		bt_Save_UserInfo.SetActive(true);
		bt_Cancel_UserInfo.SetActive(true);
	}
	/// <summary>
	/// Restores the same panel and button state as initUI but does not reload the field values, so
	/// text typed before cancelling stays in the inputs.
	/// </summary>
	public void clickHuy() {
		Util.Log("CLICK Huy");
		panelUpdateInfo.SetActive(true);
		panelChangePass.SetActive(false);
		panelSelect.SetActive(true);
		
		bt_Save_UserInfo.SetActive(false);
		bt_Cancel_UserInfo.SetActive(false);
	}
	
	public void clickPanelChangPass() {
		Util.Log("CLICK PANEL CHANGE PASS");
		panelUpdateInfo.SetActive(false);
		panelChangePass.SetActive(true);
		panelSelect.SetActive(false);
		
		bt_Save_UserInfo.SetActive(false);
		bt_Cancel_UserInfo.SetActive(false);
	}

	public void back() {
		Util.Log("RUN BACK ");
		// The handler is removed before SelectZone loads.
		goSocket.GetComponent<PelviRexSocket>().eser.Engine.PluginMessageEvent -= new EsEngine.EsDelegate<PluginMessageEvent>(onPluginMessageEvent);
		
		Application.LoadLevel("SelectZone");
	}
	
	public void SendChangePass() {
		string OldPass = panelChangePass.transform.GetChild(0).GetComponent<UIInput>().text;
		string NewPass = panelChangePass.transform.GetChild(1).GetComponent<UIInput>().text;
		string ReNewPass = panelChangePass.transform.GetChild(2).GetComponent<UIInput>().text;
		
		// Input is not trimmed, so spaces count as filled; the non-short-circuit | evaluates all
		// three checks.
		if (OldPass.Equals(string.Empty) | NewPass.Equals(string.Empty) | ReNewPass.Equals(string.Empty))
		{
			PelviRexMess.instance.setText("Nhập thiếu thông tin.");
			return;
		}
		else if (!NewPass.Equals(ReNewPass))
		{
			PelviRexMess.instance.setText("Pass nhập lại không đúng.");
			return;
		}
		else {
			goLoading.GetComponent<PelviRexLoadView>().showLoading();
			// The reply comes back later through onPluginMessageEvent, which hides the overlay and
			// shows the result.
			goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.changePass(OldPass,NewPass));
		}
	}
	
	void OnDestroy() {
		Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);
		goSocket.GetComponent<PelviRexSocket>().eser.Engine.PluginMessageEvent -= new EsEngine.EsDelegate<PluginMessageEvent>(onPluginMessageEvent);
		
	}
}
