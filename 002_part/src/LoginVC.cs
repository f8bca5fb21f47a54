/*
 * Runs the login screen of a card game client. Start reads the stored settings and subscribes to
 * the socket object's connection and plugin-message events. Each button sets typeLogin and
 * m_loginFacebook and asks the socket to connect. onConnectResquonse then sends the matching
 * login, register, quick-login or Facebook message; on Android this waits until OnAccsLoaded has
 * the Google account used as the device id. Server replies come back through onPluginMessageEvent,
 * which fills the static User fields, saves credentials and joins a zone, or loads the game scene
 * of an unfinished match. Hidden files on external storage, encrypted with the AES helpers, count
 * registrations and tie quick login to one account.
 */
using System;
using System.Collections.Generic;
using Electrotank.Electroserver5.Api;
using UnityEngine;
using Facebook.Unity;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using SA.Common.Models;
using SA.Common.Pattern;
using S = UnityEngine.SerializeField;
using MiniJSON;
using System.Collections;

/// <summary>
/// login v c.
/// </summary>
public class LoginVC : MonoBehaviour
{
		/// <summary>
		/// Shows the support number and version (set in inItUI); Start hides it when User.charing
		/// is "0".
		/// </summary>
		public UILabel lbSupport;
		/// <summary>
		/// tfMk and tfTk hold the login password and account; clickDangNhap copies them into tmpMK
		/// and tmpTK, and _loaded refills them from PlayerPrefs.
		/// </summary>
		public UIInput tfMk;
		public UIInput tfTk;
		/// <summary>
		/// Registration inputs, read when the connection completes rather than when the button is
		/// pressed; tfMkRere goes out as the last argument of the regedit message.
		/// </summary>
		public UIInput tfMkRe;
		public UIInput tfTkRe;
		public UIInput tfMkRere;
		/// <summary>
		/// The type login.
		/// 0: đăng dki , 1: dang nhap , 2: quick login.
		/// </summary>
		private int typeLogin;

		private bool _isGameLevelLoaded = false;
		/// <summary>
		/// Sent with every login, quick-login and Facebook-login message.
		/// </summary>
		private string versionMe = Constant.VERSION;
		/// <summary>
		/// Snapshot of the login inputs taken in clickDangNhap; the login message is built from
		/// these after the connection arrives, and tmpMK is saved under "pass" after a successful
		/// login.
		/// </summary>
		public string tmpTK;
		public string tmpMK;


		public GameObject _btnSave;
		/// <summary>
		/// Device identifier sent with each request: the first Google account on Android, otherwise
		/// set by getUUID; stored under "uuidMe" in PlayerPrefs.
		/// </summary>
		private string uuidMe = string.Empty;
		/// <summary>
		/// Link from the "me" parameter of a login error with re 18; updateGame opens it.
		/// </summary>
		private string linkSwitch = string.Empty;
		public GameObject panelLogin;
		public GameObject panelRegister;
		public GameObject panelBegin;
		public GameObject goUpdate;
		public string levelName = "SelectZone";
		/// <summary>
		/// Set only by load, so ActivateScene needs load to have run first.
		/// </summary>
		private AsyncOperation async;
		/// <summary>
		/// Found by name in Start, so the scene must contain an object called "PelviRexSocket" with
		/// a PelviRexSocket component.
		/// </summary>
		private GameObject goSocket;

		/// <summary>
		/// When true, the connection handlers send a Facebook login and ignore typeLogin; it also
		/// stops the account name and password from being saved after login.
		/// </summary>
		private bool m_loginFacebook = false;
		//thong bao
		public GameObject goThongBao;
		public UILabel txtThongBao;
		public GameObject btBack;

		private void Awake ()
		{

		}

		// Use this for initialization
		private	void Start ()
		{
				// Each setting below is stored as the string "1" or another value; a missing key
				// is written as "1", but the Save flag is left as it was, so on first run the flag
				// keeps its own default.
				User.textThongBaoAlterLogin = string.Empty;

				if (PlayerPrefs.HasKey ("settingSound")) {
						if (PlayerPrefs.GetString ("settingSound").Equals ("1")) {
								Save.isSound = true;
						} else {
								Save.isSound = false;
						}
				} else {
						PlayerPrefs.SetString ("settingSound", "1");
						PlayerPrefs.Save ();
				}

				if (PlayerPrefs.HasKey ("settingvibration")) {
						if (PlayerPrefs.GetString ("settingvibration").Equals ("1")) {
								Save.isVibrate = true;
						} else {
								Save.isVibrate = false;
						}
				} else {
						PlayerPrefs.SetString ("settingvibration", "1");
						PlayerPrefs.Save ();
				}

				if (PlayerPrefs.HasKey ("settingAutoInvite")) {
						if (PlayerPrefs.GetString ("settingAutoInvite").Equals ("1")) {
								Save.isAutoInvite = true;
						} else {
								Save.isAutoInvite = false;
						}
				} else {
						PlayerPrefs.SetString ("settingAutoInvite", "1");
						PlayerPrefs.Save ();
				}

				if (User.charing.Equals ("0")) {
						lbSupport.gameObject.SetActive (false);
				}

				// The back button shows only while the login or register panel is open.
				btBack.SetActive (false);

				goUpdate.SetActive (false);

				
				PelviRexLoadView.instance.hiddenLoading ();
				goSocket = GameObject.Find ("PelviRexSocket");
				// These subscriptions match the removals in OnDestroy; without them, a later scene
				// would keep calling into this destroyed object.
				goSocket.GetComponent<PelviRexSocket> ().MyConnectionResponse += new PelviRexSocket.DelegateConnectionResponse (onConnectResquonse);
				goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
				StartCoroutine (_loaded ());
		}



		IEnumerator _loaded ()
		{
				// Waits one frame, then builds the UI and shows only the begin panel.
				yield return null;
				inItUI ();

				panelBegin.SetActive (true);
				panelLogin.SetActive (false);
				panelRegister.SetActive (false);

				float moneyRate = 230;
				float monetRound = (float)Math.Round (moneyRate / 100, 0);
				Util.Log ("levanbinh" + monetRound);
				// 3 marks a missing "rememberMe" key. A first run stores 1 without filling the
				// fields; 0 shows the unchecked box; any other value shows the checked box and
				// refills the fields when the last login type was 1.
				if (PlayerPrefs.GetInt ("rememberMe", 3) == 3) {
						PlayerPrefs.SetInt ("rememberMe", 1);
				} else if (PlayerPrefs.GetInt ("rememberMe") == 0) {
						UIButton btn = _btnSave.GetComponent<UIButton> ();
						btn.normalSprite = "lg_check_off";
				} else {
						UIButton btn = _btnSave.GetComponent<UIButton> ();
						btn.normalSprite = "lg_check_on";
						int typeLuu = PlayerPrefs.GetInt ("typeLogin", 1);
						Util.Log ("TYPE LOGIN " + typeLuu);
						if (typeLuu == 1) {
								Util.Log ("LUU KHI LOADED");
								tfTk.GetComponent<UIInput> ().value = PlayerPrefs.GetString ("userName");
								tfMk.GetComponent<UIInput> ().value = PlayerPrefs.GetString ("pass");
						}
				}
				
				StartCoroutine (autoLoginWithType ());
		}

		IEnumerator autoLoginWithType ()
		{
				yield return null;
				// After a disconnect from a game, the stored error is shown and no automatic login
				// is tried.
				if (GameInfo.isDisWhenFormGame) {
						PelviRexMess.instance.setText (GameInfo.errorType);
				} else {
						
						
						// Auto-login needs "rememberMe" at 1 and a non-empty account field.
						// _loaded fills that field only for type 1, so the quick-play branch runs
						// only if the field already holds text.
						if (PlayerPrefs.GetInt ("rememberMe", 3) == 1 && !tfTk.GetComponent<UIInput> ().value.Equals (string.Empty)) {
								int typeLuu = PlayerPrefs.GetInt ("typeLogin", 1);
								Debug.Log ("typeLuu  " + typeLuu);
								if (typeLuu == 1) {
										clickDangNhap ();
								} else {
										clickChoiNgay ();
								}
								
						}
				}
		}

		public void inItUI ()
		{
				lbSupport.text = "HỖ TRỢ :" + User.numberSupport + " - VER : " + Constant.VERSION;

				// Attaches the shared message and loading views to this screen so they draw over
				// it.
				PelviRexMess.instance.addTo (gameObject);
				PelviRexLoadView.instance.addTo (gameObject);
		}

		/// <summary>
		/// Runs on Android after RetrieveDeviceGoogleAccounts has finished. It sends the request
		/// that onConnectResquonse sends directly on other platforms.
		/// </summary>
		private void OnAccsLoaded ()
		{
				// The listener is added again on every successful connection, so it removes itself
				// to answer each account request once.
				SA_Singleton<GooglePlayManager>.instance.removeEventListener ("availablee_device_accounts_loaded", new EventHandlerFunction (OnAccsLoaded));
				if (SA_Singleton<GooglePlayManager>.instance.deviceGoogleAccountList.Count > 0) {
						// The first Google account on the device is the device id for every login
						// type.
						uuidMe = SA_Singleton<GooglePlayManager>.instance.deviceGoogleAccountList [0];
						PlayerPrefs.SetString ("uuidMe", uuidMe);
						if (m_loginFacebook) {
								goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.loginFacebook (Facebook.Unity.AccessToken.CurrentAccessToken.TokenString, getTypeDive (), uuidMe, versionMe, getCodeOS ()));
						} else {
								// Register here passes the literal "Android" as the device type;
								// the non-Android path passes getTypeDive().
								if (typeLogin == 1) {
										goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.login (tmpTK, tmpMK, uuidMe, getTypeDive (), versionMe, getCodeOS ()));
								} else if (typeLogin == 0) {
										goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.regedit (tfTkRe.GetComponent<UIInput> ().value, tfMkRe.GetComponent<UIInput> ().value, "1", "Android", uuidMe, tfMkRere.GetComponent<UIInput> ().value));
								} else {
										// Quick login is bound to a hidden file. The first run
										// writes the encrypted account, and later runs must
										// decrypt back to the same account. If the first Google
										// account has changed since then, the check fails and the
										// player is refused.
										AndroidJavaClass jc = new AndroidJavaClass ("android.os.Environment");
										AndroidJavaObject externalStorageDirectory = jc.CallStatic<AndroidJavaObject> ("getExternalStorageDirectory");
										string path = externalStorageDirectory.Call<string> ("getAbsolutePath");
										string lines = string.Empty;
										string filePath = path + "/.root_system_quick_";
										if (File.Exists (filePath)) {
												string[] arr = File.ReadAllLines (filePath);
												lines = arr [0];
										} else {
												StreamWriter sw = File.CreateText (filePath);
												lines = EncryptText (uuidMe, "YOUR_FILE_KEY");
												sw.Write (lines);
												sw.Close ();
										}
										if (DecryptText (lines, "YOUR_FILE_KEY").Equals (uuidMe)) {
												goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.loginQuick (uuidMe, getTypeDive (), versionMe, getCodeOS ()));
										} else {
												PelviRexLoadView.instance.hiddenLoading ();
												PelviRexMess.instance.setText ("Tài khoản chơi ngày chỉ được 1 lần duy nhất !");
												return;
										}

								}
						}
				} else {
						// No Google account was found, so a native dialog asks the player to sign
						// in.
						AndroidMessage.Create ("Thông báo", "Bạn cần đăng phải đăng nhập tài khoản GooglePlay !");
				}
		}

		/// <summary>
		/// iOS and Android leave uuidMe unchanged; Android sets it in OnAccsLoaded instead. Web
		/// players try ShowNetworkInterfaces, which returns an empty string, so they also fall back
		/// to SystemInfo.deviceUniqueIdentifier.
		/// </summary>
		private void getUUID ()
		{
				switch (Application.platform) {
				case RuntimePlatform.IPhonePlayer:
						break;
				case RuntimePlatform.Android:
						break;

				case RuntimePlatform.WP8Player:
						uuidMe = SystemInfo.deviceUniqueIdentifier;
						break;
				case RuntimePlatform.OSXWebPlayer:
						uuidMe = ShowNetworkInterfaces ();
						Util.Log ("uuidMe - OSXWebPlayer = " + uuidMe);
						if (uuidMe.Equals (string.Empty)) {
								uuidMe = SystemInfo.deviceUniqueIdentifier;
						}
						break;
				case RuntimePlatform.WindowsWebPlayer:
						uuidMe = ShowNetworkInterfaces ();
						Util.Log ("uuidMe - WindowsWebPlayer = " + uuidMe);
						if (uuidMe.Equals (string.Empty)) {
								uuidMe = SystemInfo.deviceUniqueIdentifier;
						}
						break;
				default:
						uuidMe = SystemInfo.deviceUniqueIdentifier;
						break;

				}

				PlayerPrefs.SetString ("uuidMe", uuidMe);
		}

		/// <summary>
		/// Returns an empty string, which sends getUUID to its fallback.
		/// </summary>
		public string ShowNetworkInterfaces ()
		{
				string license = string.Empty;
				return license;
		}

		/// <summary>
		/// Server platform code: iOS 1, Android 2, WP8 3, either web player 4, anything else 2.
		/// Each call also stores the code under "CodeOS".
		/// </summary>
		private int getCodeOS ()
		{
				int codeOS = 1;
				switch (Application.platform) {
				case RuntimePlatform.IPhonePlayer:
						codeOS = 1;
						break;
				case RuntimePlatform.Android:
						codeOS = 2;
						break;

				case RuntimePlatform.WP8Player:
						codeOS = 3;
						break;
				case RuntimePlatform.OSXWebPlayer:
						codeOS = 4;
						break;
				case RuntimePlatform.WindowsWebPlayer:
						codeOS = 4;
						break;
				default:
						codeOS = 2;
						break;

				}

				PlayerPrefs.SetInt ("CodeOS", codeOS);
				return codeOS;
		}

		/// <summary>
		/// Platform name sent to the server, stored under "typeDevice" on each call; unknown
		/// platforms give "Other".
		/// </summary>
		private string getTypeDive ()
		{
				string typeDive = string.Empty;
				switch (Application.platform) {
				case RuntimePlatform.IPhonePlayer:
						typeDive = "IOS";
						break;
				case RuntimePlatform.Android:
						typeDive = "Android";
						break;

				case RuntimePlatform.WP8Player:
						typeDive = "Winphone";
						break;
				case RuntimePlatform.OSXWebPlayer:
						typeDive = "OSXWebPlayer";
						break;
				case RuntimePlatform.WindowsWebPlayer:
						typeDive = "WindowsWebPlayer";
						break;
				default:
						typeDive = "Other";
						break;

				}

				Util.Log ("TYPE DIVE " + typeDive);
				PlayerPrefs.SetString ("typeDevice", typeDive);
				return typeDive;
		}

		public	void onConnectResquonse (ConnectionResponse e)
		{
				// Saved before the success check, so even a failed attempt changes the type that
				// autoLoginWithType uses on the next start.
				PlayerPrefs.SetInt ("typeLogin", typeLogin);
				PlayerPrefs.Save ();
				Util.Log ("onConnectResquonse ");
				if (e.Successful) {
						Util.Log ("connect success");
						GameInfo.isDisWhenFormGame = false;
						// On Android nothing is sent yet; OnAccsLoaded sends the request once the
						// accounts arrive.
						if (Application.platform == RuntimePlatform.Android) {
								SA_Singleton<GooglePlayManager>.instance.addEventListener ("availablee_device_accounts_loaded", new EventHandlerFunction (OnAccsLoaded));
								SA_Singleton<GooglePlayManager>.instance.RetrieveDeviceGoogleAccounts ();

						} else if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
								if (m_loginFacebook) {
										getUUID ();
										// Web players use the token saved at click time in
										// User.accessTokenFacebook; the branch below reads the
										// SDK's current token instead.
										goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.loginFacebook (User.accessTokenFacebook, getTypeDive (), uuidMe, versionMe, getCodeOS ()));
								} else {
										getUUID ();
										if (typeLogin == 1) {
												goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.login (tmpTK, tmpMK, uuidMe, getTypeDive (), versionMe, getCodeOS ()));
										} else if (typeLogin == 0) {
												goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.regedit (tfTkRe.GetComponent<UIInput> ().value, tfMkRe.GetComponent<UIInput> ().value, "1", getTypeDive (), uuidMe, tfMkRere.GetComponent<UIInput> ().value));
										} else {
												goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.loginQuick (uuidMe, getTypeDive (), versionMe, getCodeOS ()));
										}
								}
						} else {
								if (m_loginFacebook) {
										getUUID ();
										goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.loginFacebook (Facebook.Unity.AccessToken.CurrentAccessToken.TokenString, getTypeDive (), uuidMe, versionMe, getCodeOS ()));
								} else {
										getUUID ();
										if (typeLogin == 1) {
												goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.login (tmpTK, tmpMK, uuidMe, getTypeDive (), versionMe, getCodeOS ()));
										} else if (typeLogin == 0) {
												goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.regedit (tfTkRe.GetComponent<UIInput> ().value, tfMkRe.GetComponent<UIInput> ().value, "1", getTypeDive (), uuidMe, tfMkRere.GetComponent<UIInput> ().value));
										} else {
												goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.loginQuick (uuidMe, getTypeDive (), versionMe, getCodeOS ()));
										}
								}
						}
				} else {
						// On failure the screen downloads a JSON config. WaitForRequest uses it to
						// refresh the server address, support number, charing flag and notice text
						// in User.
						PelviRexLoadView.instance.hiddenLoading ();
						PelviRexMess.instance.setText ("Lỗi kết nối tới máy chủ. Kiểm tra lại mạng!");
						String url = "http://config.example/1/android2.json";

						WWW www = new WWW (url);
						StartCoroutine (WaitForRequest (www));
						Util.Log ("connect fail 22222" + e.Successful);
				}
		}

		private IEnumerator WaitForRequest (WWW www)
		{
				yield return www;
				// check for errors
				if (www.error == null) {
						Util.Log ("WWW Ok!: " + www.text);
						// Each key is read and cast to string. A missing key throws
						// KeyNotFoundException, and a non-numeric "port" makes int.Parse throw,
						// leaving the User fields only partly updated.
						Dictionary<string, object> jsonData = Json.Deserialize (www.text) as Dictionary<string, object>;
						string ip = (string)jsonData ["ip"];
						string port = (string)jsonData ["port"];
						string support = (string)jsonData ["support"];
						Util.Log ("CHARING ON 1 : " + User.charing);
						string charing = (string)jsonData ["charing"];
						string email = (string)jsonData ["email"];
						Util.Log ("CHARING ON 2 : " + charing);
						User.textThongBao = (string)jsonData ["mess"];

						User.ip = ip;
						User.port = int.Parse (port);
						User.numberSupport = support;
						User.charing = charing;
						Debug.Log ("CHARING ON 3 : " + User.charing);
						User.email = email;

						// A non-empty "mess" opens the notice panel with that text.
						if (!User.textThongBao.Equals (string.Empty)) {
								goThongBao.SetActive (true);
								txtThongBao.text = User.textThongBao;
						}

				}
		}

		private void onPluginMessageEvent (PluginMessageEvent ev)
		{
				Util.Log ("onPluginMessageEvent Login " + ev.Parameters.ToString ());
				Util.Log ("PLUGIN NAME " + ev.PluginName);
				// Only these two plugins carry login and register replies, but every message still
				// goes through handleReconnect.
				if (ev.PluginName.Equals ("LaGenteCore") || ev.PluginName.Equals ("LoginGame")) {
						loginVsRegedit (ev);
				}
				handleReconnect (ev);
		}

		private void handleReconnect (PluginMessageEvent ev)
		{
				// Runs for every plugin message, so the player list is reset even when cmd is not
				// 93.
				GameInfo.arrPlayer = new List<Player> ();
				int CMD = ev.Parameters.getInteger ("cmd", -1);
				// cmd 93 means the user is still seated in a game. The event is kept in
				// GameInfo.evReconnect for the game scene, and key "82" picks the scene; an
				// unknown name only sets User.isReconnect. For "demla" and "phom", a value of 2 in
				// key "13" switches to the solo title.
				if (CMD == 93) {
						User.isReconnect = true;
						int maxuser = ev.Parameters.getInteger ("13", 0);
						Util.Log ("MAXUSER " + maxuser);
						GameInfo.evReconnect = ev;
						string gamename = ev.Parameters.getString ("82", string.Empty);
						if (gamename.Equals ("chinese_poker")) {
								GameInfo.gameName = "Binh";
								GameInfo.name_plugin_select = "LobbyChinesePokerPlugin";
								Application.LoadLevel ("Binh");
						} else if (gamename.Equals ("xocdia")) {
								GameInfo.gameName = "Xóc Đĩa";
								GameInfo.name_plugin_select = "LobbySocDiaPlugin";
								Application.LoadLevel ("XocDia");
						} else if (gamename.Equals ("poker")) {
								GameInfo.gameName = "Poker";
								GameInfo.name_plugin_select = "LobbyPockerPlugin";
								Application.LoadLevel ("Pocker");
						} else if (gamename.Equals ("demla")) {
								GameInfo.gameName = "Đếm Lá Tự Do";
								if (maxuser == 2) {
										Util.Log ("MAXUSER0000 " + maxuser);
										GameInfo.gameName = "Đếm Lá SoLo";
								}
								GameInfo.name_plugin_select = "LobbyDemLaPlugin";
								Application.LoadLevel ("TlmnDemLa");
								Util.Log ("MAXUSER1111 " + maxuser);
						} else if (gamename.Equals ("three_cards")) {
								GameInfo.name_plugin_select = "LobbyO3cPlugin";
								GameInfo.gameName = "Ba Cây";
								Application.LoadLevel ("BaCay");
						} else if (gamename.Equals ("lieng")) {
								GameInfo.name_plugin_select = "LobbyLiengPlugin";
								GameInfo.gameName = "Liêng";
						} else if (gamename.Equals ("phom")) {
								GameInfo.name_plugin_select = "LobbyPhomPlugin";
								GameInfo.gameName = "Phỏm Tự Do";
								if (maxuser == 2) {
										GameInfo.gameName = "Phỏm SoLo";
								}
								Application.LoadLevel ("Phom");
						} else if (gamename.Equals ("sam")) {
								GameInfo.name_plugin_select = "LobbySamPlugin";
								GameInfo.gameName = "Sâm";
								Application.LoadLevel ("GameXam");
						} else if (gamename.Equals ("taixiu")) {
								GameInfo.name_plugin_select = "LobbyTaiXiuPlugin";
								GameInfo.gameName = "Tài Xỉu";
								Application.LoadLevel ("TaiXiu");
						}

				} else if (CMD == 5) {
						Application.LoadLevel ("SelectZone");
				}
		}

		public void loginVsRegedit (PluginMessageEvent ev)
		{
				
				Util.Log ("dang ki dang nhep " + ev.Parameters.ToString ());
				// cmd 109 carries a notice in key "75", kept in User.textThongBaoAlterLogin.
				if (ev.Parameters.getInteger ("cmd", 77777) == 109) {
						User.textThongBaoAlterLogin = ev.Parameters.getString ("75", string.Empty);
				}
				// A 510 bonus message stops here, so it is never read as a register or login
				// reply. Otherwise the "n" key marks a register reply and the "l" key a login
				// reply.
				if (ev.Parameters.getInteger ("cmd", 0) == 510) {
						Util.Log ("TANG TIEN NHÉ");
						Save.strBonusFirstLogin = ev.Parameters.getInteger ("22", 0) + string.Empty;
						
				} else 
				if (ev.Parameters.getString ("n", null) != null) {
						// On a successful register, the new credentials are copied into the login
						// fields and the counter file is increased by one. The player is then
						// logged in at once, which starts a new connection as type 1.
						if (ev.Parameters.getString ("n", string.Empty).Equals ("ok")) {
								PelviRexLoadView.instance.hiddenLoading ();
								Save.isRegisterAccount = true;

								tfTk.GetComponent<UIInput> ().value = tfTkRe.GetComponent<UIInput> ().value;
								tfMk.GetComponent<UIInput> ().value = tfMkRe.GetComponent<UIInput> ().value;
								panelBegin.SetActive (true);
								panelLogin.SetActive (false);
								panelRegister.SetActive (false);
								//Save File
								AndroidJavaClass jc = new AndroidJavaClass ("android.os.Environment");
								AndroidJavaObject externalStorageDirectory = jc.CallStatic<AndroidJavaObject> ("getExternalStorageDirectory");
								string path = externalStorageDirectory.Call<string> ("getAbsolutePath");
								string filePath = path + "/.rootin_system_";
								// Needs the counter file that sendRequestDangki creates when
								// storage is mounted. Example: content that decrypts to "0" is
								// rewritten as the encryption of "1".
								string[] arr = File.ReadAllLines (filePath);
								int pp = Convert.ToInt32 (DecryptText (arr [0], "YOUR_FILE_KEY")) + 1;
								StreamWriter sw = File.CreateText (filePath);
								string xx = EncryptText (pp + "", "YOUR_FILE_KEY");
								sw.Write (xx);
								sw.Close ();
								clickDangNhap ();
						} else {
								PelviRexLoadView.instance.hiddenLoading ();
								int re_type = ev.Parameters.getInteger ("re", 0);
								string tmpStr = string.Empty;
								// Maps server reason codes to messages; unknown codes get a
								// general register error.
								switch (re_type) {
								case 6:
										tmpStr = "Tài khoản đã tồn tại";
										break;
								case 8:
										tmpStr = "Imei không hợp lệ";
										break;
								case 9:
										tmpStr = "Quá giới hạn đăng ký.Tối đa 10 tài khoản.";
										break;
								case 16:
										tmpStr = "Tài khoản chỉ từ 6 → 32 ký tự.";
										break;
								case 19:
										tmpStr = "Tên tài khoản chỉ cho phép A-Z a-z 0-9";
										break;
								case 20:
										tmpStr = "Mật khẩu phải từ (6-32 kí tự)";
										break;
								default:
										tmpStr = " Lỗi đăng ký.";
										break;
								}
								PelviRexMess.instance.setText (tmpStr);
						}
				} else if (ev.Parameters.getString ("l", null) != null) {

						if (ev.Parameters.getString ("l").Equals ("ok")) {

								
								// The "u" object holds the profile copied into User; its keys "1"
								// and "2" are the zone ids used for the join below.
								EsObject obj = ev.Parameters.getEsObject ("u", null);
								User.uuid = obj.getString ("uuid", string.Empty);
								User.userName = obj.getString ("userName", string.Empty);
								User.money = obj.getString ("money", string.Empty);
								User.exp = obj.getInteger ("exp", 0);
								User.level = obj.getInteger ("level", 0);
								User.point = obj.getInteger ("point", 0);
								User.vip = obj.getInteger ("vip", 0);
								User.expArchive = obj.getInteger ("nextLevel", 0);
								User.pointArchive = obj.getInteger ("nextVip", 0);
								// Facebook logins leave the saved name and password as they were.
								if (!m_loginFacebook) {
										PlayerPrefs.SetString ("userName", obj.getString ("userName", string.Empty));
										PlayerPrefs.SetString ("pass", tmpMK);
								}
								Util.Log ("so tien cua ban la " + obj.getString ("money", string.Empty));
								// Starts keep-alive pings at the server's interval, 15 when the
								// key is missing.
								goSocket.GetComponent<PelviRexSocket> ().pingPong (obj.getInteger ("pingInterval", 15));
								// -1 clears any previous zone or room before the new join.
								GameInfo.zoneIDOld = -1;
								GameInfo.roomIDOld = -1;

								goSocket.GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.joinZoneNew (obj.getInteger ("1", 0), obj.getInteger ("2", 0)));

						} else if (ev.Parameters.getString ("l", string.Empty).Equals ("err")) {
								PelviRexLoadView.instance.hiddenLoading ();
								// 1001 marks a missing "re" key; in that case no message is shown.
								int re_type = ev.Parameters.getInteger ("re", 1001);
								if (re_type != 1001) {
										if (re_type == 18) {
												// Reason 18 shows the update panel; its button calls
												// updateGame to open this link.
												linkSwitch = ev.Parameters.getString ("me");
												goUpdate.SetActive (true);		
										} else if (re_type == 0) {
												//tk khong ton tai
												PelviRexMess.instance.setText ("Tài khoản không tồn tại.");
										} else if (re_type == 1) {
												//mats kahu khong dung
												PelviRexMess.instance.setText ("Mật khẩu không chính xác.");
										} else if (re_type == 21) {
												PelviRexMess.instance.setText ("Tài khoản đã bị khóa.");
										} else {
												PelviRexMess.instance.setText ("Lỗi đăng nhập.");
										}
								}
						} else {
								// An "l" value other than "ok" or "err" is treated as a network
								// problem.
								PelviRexMess.instance.setText ("Kiểm tra lại kết nối mạng");
						}

				}
		}

		public void updateGame ()
		{
				// Hides the update panel and opens linkSwitch.
				goUpdate.SetActive (false);
				Application.OpenURL (linkSwitch);
		}

		private void OnDestroy ()
		{
				if (goSocket != null) {
						// Removing a newly built delegate works because delegates with the same
						// target and method compare equal.
						goSocket.GetComponent<PelviRexSocket> ().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess (onPluginMessageEvent);
						goSocket.GetComponent<PelviRexSocket> ().MyConnectionResponse -= new PelviRexSocket.DelegateConnectionResponse (onConnectResquonse);
				}
		}
		
		private void Update ()
		{
				// GetKey is true on every frame the key is held, so holding Escape (the Android
				// back key) quits the app.
				if (Input.GetKey (KeyCode.Escape)) {
						Application.Quit ();
				}
		}
		//dang nhap
		public void clickFacebook ()
		{
				// The flags are set before any SDK call, so onConnectResquonse sends a Facebook
				// login. If the SDK is not initialized, FB.Init runs and onInitComplete asks for
				// permissions. If it is already logged in, the token is saved and the connection
				// starts. Otherwise the login dialog opens, and LoginCallback continues.
				Util.Log ("CLICK FACE BOOK ");
				User.isLoginFacebook = true;
				m_loginFacebook = true;
				PelviRexLoadView.instance.showLoading ();

				if (FB.IsInitialized) {

						if (FB.IsLoggedIn) {
								PelviRexLoadView.instance.showLoading ();
								User.accessTokenFacebook = Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
								PlayerPrefs.SetString ("accessTokenFacebook", User.accessTokenFacebook);
								goSocket.GetComponent<PelviRexSocket> ().connectEs222 (); 
						} else {
								var perms = new List<string> () { "public_profile", "email", "user_friends" };
								FB.LogInWithReadPermissions (perms, LoginCallback);
						}
				} else {
						FB.Init (onInitComplete, onHideUnity);
				}
		}

		

		private void LoginCallback (IResult result)
		{
				// Checked in order: an SDK error, then cancel, then a non-empty raw result as
				// success.
				if (!String.IsNullOrEmpty (result.Error)) {
						PelviRexMess.instance.setText (result.Error);
				} else if (result.Cancelled) {
						PelviRexMess.instance.setText ("Bạn hủy đăng nhập facebook!");
				} else if (!String.IsNullOrEmpty (result.RawResult)) {
						PelviRexLoadView.instance.showLoading ();
						User.accessTokenFacebook = Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
						PlayerPrefs.SetString ("accessTokenFacebook", User.accessTokenFacebook);
						goSocket.GetComponent<PelviRexSocket> ().connectEs222 (); 
				} else {
						PelviRexMess.instance.setText ("Không có phản hồi từ Facebook, vui lòng thông báo với nhà phát triển\n");
				}
		}

		private void onInitComplete ()
		{
				var perms = new List<string> () { "public_profile", "email", "user_friends" };
				FB.LogInWithReadPermissions (perms, LoginCallback);
		}

		private void onHideUnity (bool isUnityHide)
		{
				if (!isUnityHide) {
						// Pauses game time while the SDK has Unity hidden and resumes it when
						// Unity is shown again.
						Time.timeScale = 0;
				} else {
						Time.timeScale = 1;
				}
		}

		public void clickRegisterBg ()
		{

				// Opens the register panel and shows the back button.
				btBack.SetActive (true);
				panelBegin.SetActive (false);
				panelLogin.SetActive (false);
				panelRegister.SetActive (true);
		}

		public void clickLoginBg ()
		{
				// Opens the login panel and shows the back button.
				btBack.SetActive (true);
				panelBegin.SetActive (false);
				panelLogin.SetActive (true);
				panelRegister.SetActive (false);
		}

		public void sendRequestDangki ()
		{
				// Gets the per-device registration count before checking the form. A missing file
				// is created holding the encryption of "0".
				string lines = string.Empty;

				AndroidJavaClass jc = new AndroidJavaClass ("android.os.Environment");
				string value = jc.CallStatic<string> ("getExternalStorageState");
				if (value.Equals ("mounted")) {
						AndroidJavaObject externalStorageDirectory = jc.CallStatic<AndroidJavaObject> ("getExternalStorageDirectory");
						string path = externalStorageDirectory.Call<string> ("getAbsolutePath");

						string filePath = path + "/.rootin_system_";
						if (File.Exists (filePath)) {
								string[] arr = File.ReadAllLines (filePath);
								lines = arr [0];
						} else {
								StreamWriter sw = File.CreateText (filePath);
								lines = EncryptText ("0", "YOUR_FILE_KEY");
								sw.Write (lines);
								sw.Close ();
						}
						
						
				} else {
						// Without mounted storage the count is treated as 11, so the limit check
						// below always refuses.
						lines = EncryptText ("11", "YOUR_FILE_KEY");
				}
				Util.Log ("sendRequestDangki");
				// Set before checking the form, so the connection that follows sends regedit.
				typeLogin = 0;
				if (tfTkRe.GetComponent<UIInput> ().value.Equals (string.Empty)) {
						PelviRexMess.instance.setText ("Nhập tên đăng nhập");
				} else if (Save.HasSpecialCharacters (tfTkRe.GetComponent<UIInput> ().value)) {
						PelviRexMess.instance.setText ("Tên tài khoản chỉ cho phép A-Z a-z 0-9");
				} else if (tfMkRe.GetComponent<UIInput> ().value.Equals (string.Empty)) {
						PelviRexMess.instance.setText ("Nhập mật khẩu");
				} else if (tfMkRe.GetComponent<UIInput> ().value.Length <= 5 || tfMkRe.GetComponent<UIInput> ().value.Length > 32) {
						PelviRexMess.instance.setText ("Mật khẩu phải từ (6-32 kí tự)");
				} else if (!Regex.IsMatch (tfMkRe.GetComponent<UIInput> ().value, @"[a-z]", RegexOptions.CultureInvariant) && !Regex.IsMatch (tfMkRe.GetComponent<UIInput> ().value, @"[A-Z]", RegexOptions.CultureInvariant) || !Regex.IsMatch (tfMkRe.GetComponent<UIInput> ().value, @"[\d]", RegexOptions.CultureInvariant)) {
						PelviRexMess.instance.setText ("Mật khẩu phải bao gồm cả số và chữ.");
				} else if (Convert.ToInt32 (DecryptText (lines, "YOUR_FILE_KEY")) > 10) {
						PelviRexMess.instance.setText ("Bạn đã đăng ký quá giới hạn cho phép trên thiết bị!");
				} else {
						Util.Log ("showload ding");
						PelviRexLoadView.instance.showLoading ();
						// This only connects; the register message is sent from the connection
						// handlers.
						goSocket.GetComponent<PelviRexSocket> ().connectEs222 (); 
				}
		}

		public void backLaiBegin ()
		{
				// Goes back to the begin panel and hides the back button.
				btBack.SetActive (false);
				panelBegin.SetActive (true);
				panelLogin.SetActive (false);
				panelRegister.SetActive (false);
		}

		public void clickChoiNgay ()
		{
				// Type 2 makes the connection handlers send a quick login with only the device id.
				typeLogin = 2;
				User.isLoginFacebook = false;
				PelviRexLoadView.instance.showLoading ();
				m_loginFacebook = false;
				if (goSocket != null) {
						goSocket.GetComponent<PelviRexSocket> ().connectEs222 (); 
				} else {
						Util.Log ("null");
				}
		}

		public void clickDangNhap ()
		{
				User.isLoginFacebook = false;
				PelviRexLoadView.instance.showLoading ();
				// The type is set before the check below, so empty fields still leave it at 1, and
				// the next connection response saves that value.
				typeLogin = 1;

				m_loginFacebook = false;
				Util.Log ("CLICK DANG NHAP Tai khoan" + tfTk.value);
				Util.Log ("mat khau ***");
				tmpTK = tfTk.value;
				tmpMK = tfMk.value;
				if (!tmpTK.Equals (string.Empty) && !tfMk.value.Equals (string.Empty)) {
						if (goSocket != null) {
								goSocket.GetComponent<PelviRexSocket> ().connectEs222 (); 
						} else {
								Util.Log ("null");
						}
				} else {
						PelviRexLoadView.instance.hiddenLoading ();
						PelviRexMess.instance.setText ("Cần cập nhập đầy đủ thông tin.");
				}
		}

		//Nhớ mật khẩu
		public void luuMK ()
		{

				// Flips "rememberMe" between 1 and 0 and swaps the checkbox sprite. Any value but
				// 1, including a missing key read as 0, becomes 1.
				Util.Log ("le van binh");

				if (PlayerPrefs.GetInt ("rememberMe") == 1) {
						PlayerPrefs.SetInt ("rememberMe", 0);
						UIButton btn = _btnSave.GetComponent<UIButton> ();
						btn.normalSprite = "lg_check_off";
						
				} else {
						PlayerPrefs.SetInt ("rememberMe", 1);
						UIButton btn = _btnSave.GetComponent<UIButton> ();
						btn.normalSprite = "lg_check_on";
				}
		}

		
		
		private IEnumerator load ()
		{
				Util.Log ("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
				// Loads build index 2 in the background but holds activation until ActivateScene
				// sets allowSceneActivation.
				async = Application.LoadLevelAsync (2);
				async.allowSceneActivation = false;
				yield return async;
		}
		
		public  void ActivateScene ()
		{
				async.allowSceneActivation = true;
		}
		
		public void setCharacterToLower (GameObject go)
		{
				// Chooses the input to lowercase by the caller's GameObject name, so renaming
				// those objects breaks this.
				if (go.name.Equals ("tf_User")) {
						tfTk.value = tfTk.value.ToLower ();
				}
				if (go.name.Equals ("tf_User_Re")) {
						tfTkRe.value = tfTkRe.value.ToLower ();
				}
		}

		/// <summary>
		/// PBKDF2 (Rfc2898DeriveBytes, 1000 iterations, fixed salt) gives a 32-byte key and then
		/// the next 16 bytes as the IV. The same password always yields the same key and IV, so
		/// AES_Decrypt can undo the result. With the default PKCS7 padding, output length is a
		/// multiple of 16.
		/// </summary>
		public byte[] AES_Encrypt (byte[] bytesToBeEncrypted, byte[] passwordBytes)
		{
				byte[] encryptedBytes = null;
				
				// Set your salt here, change it to meet your flavor:
				// The salt bytes must be at least 8 bytes.
				byte[] saltBytes = new byte[] {
						0,
						0,
						0,
						0,
						0,
						0,
						0,
						0
				};
				
				using (MemoryStream ms = new MemoryStream()) {
						using (RijndaelManaged AES = new RijndaelManaged()) {
								AES.KeySize = 256;
								AES.BlockSize = 128;
								
								var key = new Rfc2898DeriveBytes (passwordBytes, saltBytes, 1000);
								AES.Key = key.GetBytes (AES.KeySize / 8);
								AES.IV = key.GetBytes (AES.BlockSize / 8);
								
								AES.Mode = CipherMode.CBC;
								
								using (var cs = new CryptoStream(ms, AES.CreateEncryptor (), CryptoStreamMode.Write)) {
										cs.Write (bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
										// Closing the CryptoStream writes the final padded block;
										// reading ms before this would lose the last block.
										cs.Close ();
								}
								encryptedBytes = ms.ToArray ();
						}
				}
				
				return encryptedBytes;
		}
		
		/// <summary>
		/// Must use the same derivation as AES_Encrypt. A different password or damaged input
		/// usually fails the padding check and throws CryptographicException.
		/// </summary>
		public byte[] AES_Decrypt (byte[] bytesToBeDecrypted, byte[] passwordBytes)
		{
				byte[] decryptedBytes = null;
				
				// Set your salt here, change it to meet your flavor:
				// The salt bytes must be at least 8 bytes.
				byte[] saltBytes = new byte[] {
						0,
						0,
						0,
						0,
						0,
						0,
						0,
						0
				};
				
				using (MemoryStream ms = new MemoryStream()) {
						using (RijndaelManaged AES = new RijndaelManaged()) {
								AES.KeySize = 256;
								AES.BlockSize = 128;
								
								var key = new Rfc2898DeriveBytes (passwordBytes, saltBytes, 1000);
								AES.Key = key.GetBytes (AES.KeySize / 8);
								AES.IV = key.GetBytes (AES.BlockSize / 8);
								
								AES.Mode = CipherMode.CBC;
								
								using (var cs = new CryptoStream(ms, AES.CreateDecryptor (), CryptoStreamMode.Write)) {
										cs.Write (bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
										cs.Close ();
								}
								decryptedBytes = ms.ToArray ();
						}
				}
				
				return decryptedBytes;
		}
		
		public string EncryptText (string input, string password)
		{
				// Get the bytes of the string
				SHA256Managed sha256hasher = new SHA256Managed ();
				// The input is UTF-8 encoded, and the password is hashed with SHA-256 to 32 bytes
				// that feed the key derivation. Example: "0" is 1 byte, padded to 16, which Base64
				// encodes as 24 characters.
				byte[] bytesToBeEncrypted = Encoding.UTF8.GetBytes (input);
				byte[] passwordBytes = Encoding.UTF8.GetBytes (password);
				passwordBytes = sha256hasher.ComputeHash (Encoding.UTF8.GetBytes (password));
				
				byte[] bytesEncrypted = AES_Encrypt (bytesToBeEncrypted, passwordBytes);
				
				string result = Convert.ToBase64String (bytesEncrypted);
				
				return result;
		}
		
		public string DecryptText (string input, string password)
		{
				// Get the bytes of the string
				byte[] bytesToBeDecrypted = Convert.FromBase64String (input);
				// Same hashed password as EncryptText. Convert.FromBase64String above throws
				// FormatException if a stored file line is not Base64.
				byte[] passwordBytes = Encoding.UTF8.GetBytes (password);
				passwordBytes = SHA256.Create ().ComputeHash (passwordBytes);
				
				byte[] bytesDecrypted = AES_Decrypt (bytesToBeDecrypted, passwordBytes);
				
				// Reverses the UTF-8 step; callers compare this string with the device id or pass
				// it to Convert.ToInt32.
				string result = Encoding.UTF8.GetString (bytesDecrypted);
				
				return result;
		}
}
