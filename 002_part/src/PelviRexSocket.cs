/*
 * Owns the single ElectroServer connection, kept alive across scenes, and fans engine events out
 * to screens through its public events. connectEs222 builds a new engine, wires every handler, and
 * connects on a worker thread. Engine events are queued and delivered when FixedUpdate calls
 * Dispatch. If the connection closes inside a game scene, or the server reports UserAlreadyInRoom,
 * the object reconnects and logs in again from the credentials saved in PlayerPrefs. Update gives
 * that attempt 10 seconds before falling back to the Login scene. Room ids move through GameInfo
 * so that joining a new room leaves the previous one.
 */
using UnityEngine;
using System.Collections;
using System;
using Electrotank.Electroserver5.Api;
using System.Threading;

	public class PelviRexSocket : MonoBehaviour {
		public Electrotank.Electroserver5.Core.ElectroServer eser ;
		public delegate void DelegatePluginMessageOnProcess(PluginMessageEvent ev);
		public event DelegatePluginMessageOnProcess MyEventPluginMessage ;

		public delegate void DelegatePublicMessageEvent(PublicMessageEvent ev);
		public event DelegatePublicMessageEvent MyPublicMessageEvent ;

		public delegate void DelegatePrivateMessageEvent(PrivateMessageEvent ev);
		public event DelegatePrivateMessageEvent MyPrivateMessageEvent ;
		public delegate void DelegateLeaveRoomEvent(LeaveRoomEvent ev);
		public event DelegateLeaveRoomEvent MyLeaveRoomEvent ;
		public delegate void DelegateJoinRoomEvent(JoinRoomEvent ev);
		public event DelegateJoinRoomEvent MyJoinRoomEvent ;
		public delegate void DelegateConnectionResponse(ConnectionResponse ev);
		public event DelegateConnectionResponse MyConnectionResponse ;

		private bool isLoadLogin = false;
		private bool isReconnect = false;
		private bool isConnectAgainSucess = false ;
		private Thread conThread ;
		private bool isTimeout = false ;
		private float timeoutReconnect = 10f;

		/// <summary>
		/// Messages are sent only when an engine exists and reports Connected; otherwise they are
		/// discarded without error. Plugin requests are logged with their parameters and name
		/// before sending.
		/// </summary>
		public void sendEsMess(EsMessage mess){
			
			if(eser !=  null && eser.Engine.Connected){
				if(mess.MessageType == MessageType.PluginRequest){
					PluginRequest plu = (PluginRequest)mess;
					Util.Log("SEND=========="+ plu.Parameters.ToString() + "name " + plu.PluginName);
				}
				eser.Engine.Send(mess);
			}
		}
		// Use this for initialization
		void Start () {
				// Turns off screen dimming (Unity's NeverSleep value), and DontDestroyOnLoad keeps
				// this connection across scene changes.
				Screen.sleepTimeout = -1 ;
				// setup
				DontDestroyOnLoad(gameObject);
		}

		private void onServerKickUserEvent(ServerKickUserEvent user){
			GameInfo.isDisWhenFormGame = true ;
			// A kick carrying an EsObject with a non-empty "reasonKick" gets the "logged in
			// elsewhere" text. Without an EsObject, the text depends on whether the error was
			// UserLogOutRequested. An EsObject with an empty reason leaves errorType unchanged.
			if (user.EsObject != null) {
				string reasonKick = user.EsObject.getString ("reasonKick" , string.Empty );
				if(!reasonKick.Equals(string.Empty)){
					GameInfo.errorType = "Tài khoản này đã đăng nhập trên thiết bị khác!";
				}
					} else {
				if(user.Error == ErrorType.UserLogOutRequested){
					GameInfo.errorType = "Bạn đã thoát game !";
				}else{
					GameInfo.errorType = "Mất kết nối đến máy chủ !";
				}
			}

			Debug.Log("server kick" + user.Error.ToString());
			Util.Log("ONCONNECTCLOSE ");
			// isLoadLogin makes this run once even if several close or kick paths fire. Destroying
			// this object before loading Login drops the persistent socket, so a later connection
			// starts from a fresh instance.
			if (!Application.loadedLevelName.Equals ("Login") && !isLoadLogin) {

				GameInfo.isDisWhenFormGame = true ;
				isLoadLogin = true;
				Destroy (gameObject);
				Application.LoadLevel ("Login");
			}
		}

		public void handleLoginAgain(PluginMessageEvent ev){
			// Setting the old ids to -1 tells onJoinRoomEvent that the next join follows a fresh
			// login, so it must not send a leave for a stale room.
			GameInfo.zoneIDOld = -1 ;
			GameInfo.roomIDOld = -1 ;
			// The reply counts as a successful login only when "l" equals "ok". The user fields
			// then come from the nested "u" object, and its keys "1" and "2" give the zone and
			// room to join.
			if (ev.Parameters.getString ("l", null) != null && ev.Parameters.getString("l").Equals("ok")) {
				EsObject u = ev.Parameters.getEsObject ("u", null);
				User.uuid = u.getString("uuid",string.Empty);
				User.userName = u.getString("userName",string.Empty);
				User.money = u.getString("money",string.Empty);
				// This starts the ping coroutine with the server's interval, which defaults to 15
				// seconds when the key is absent.
				pingPong(u.getInteger("pingInterval",15));
				sendEsMess (PelviRexBussinessMessage.joinZoneNew ( u.getInteger ("1" , 0) , u.getInteger ("2" , 0)  ) );
			}
		}
		public void handleLoginAgain2(PluginMessageEvent ev){
			GameInfo.zoneIDOld = -1 ;
			GameInfo.roomIDOld = -1 ;
			if (ev.Parameters.getString ("l", null) != null && ev.Parameters.getString("l").Equals("ok")) {
				EsObject u = ev.Parameters.getEsObject ("u", null);
				User.uuid = u.getString("uuid",string.Empty);
				User.userName = u.getString("userName",string.Empty);
				User.money = u.getString("money",string.Empty);
				pingPong(u.getInteger("pingInterval",15));
				sendEsMess (PelviRexBussinessMessage.joinZoneNew ( u.getInteger ("1" , 0) , u.getInteger ("2" , 0)  ) );
				// This differs from handleLoginAgain only by switching to the SelectZone scene
				// after requesting the zone join.
				Application.LoadLevel ("SelectZone");
			}
		}

		private void onUserEvictedFromRoomEvent(UserEvictedFromRoomEvent user){
			try{
				GameInfo.strReason = string.Empty ;
				// Only evictions of the local user, matched on User.uuid, set a reason. Codes not
				// listed leave strReason empty, and any exception is caught and logged.
				if (user.UserName.Equals (User.uuid)) {
					string lyDo = user.Reason;
					if (lyDo.Equals("5")) {
							GameInfo.strReason = "Mạng yếu!";
					}else if (lyDo.Equals("4")) {
							GameInfo.strReason = "Bạn không đủ tiền, vui lòng nạp tiền!";
					}else if (lyDo.Equals("3")) {
							GameInfo.strReason = "Bạn thoát vì không bắt đầu game";
					}else if (lyDo.Equals("2")) {
							GameInfo.strReason = "Bạn bị đuổi khỏi bàn";
					}else if (lyDo.Equals("100")) {
							GameInfo.strReason = "Bạn bị chủ phòng kick. ";
					}else if (lyDo.Equals("101")) {
							GameInfo.strReason = "Không đủ tiền tiếp tục chơi.";
					}else if (lyDo.Equals("102")) {
							GameInfo.strReason = "Mất kết nối tới máy chủ. ";
					}else if (lyDo.Equals("103")) {
							GameInfo.strReason = "Ván chơi kết thúc ra phòng chờ để đợi kết quả";
					}else if (lyDo.Equals("104")) {
							GameInfo.strReason = "Không đủ tiền để mua vào bàn.";
					}
				}
				
				Debug.Log ("nguyen cong"+user.Reason);
			} catch (Exception a) {
				Util.Log ("CATCH USEREVICT " + a.Message);
			}
		}
		private void onLeveRoom(LeaveRoomEvent ev){
			if (MyLeaveRoomEvent != null) {
				MyLeaveRoomEvent(ev);
			}
		}
		// receive private Messenger
		private void onPrivateMessageEvent(PrivateMessageEvent ev){
			Debug.Log("PrivateMessageEvent" + ev.Message);
			if (MyPrivateMessageEvent != null) {
				MyPrivateMessageEvent(ev);
			}
		}
		// receive public Messenger
		private void onPublicMessageEvent(PublicMessageEvent ev){
			if (MyPublicMessageEvent != null) {
				MyPublicMessageEvent(ev);
			}
		}
	private void handleReconnect(PublicMessageEvent ev){
	}
	public void reconnect(){
		eser.Engine.Close();
	}
	private void onConectClose(ConnectionClosedEvent ev){
		// Closing during one of these game scenes starts an in-place reconnect. The 10-second
		// countdown is reset, isTimeout is cleared so Update can expire it, and the loading
		// overlay is shown before a new engine is built.
		if (Application.loadedLevelName.Equals ("Binh") || Application.loadedLevelName.Equals ("Pocker")  || Application.loadedLevelName.Equals ("TlmnDemLa") || Application.loadedLevelName.Equals ("Phom") ||  Application.loadedLevelName.Equals ("BaCay") || Application.loadedLevelName.Equals ("XocDia") || Application.loadedLevelName.Equals ("GameXam") || Application.loadedLevelName.Equals ("TaiXiu")) {
				isReconnect = true ;
				User.isReconnect = true ;
				timeoutReconnect = 10f;
				isTimeout = false;
				PelviRexLoadView.instance.showLoading();
				PelviRexLoadView.instance.setText("Đang kết nối lại...");
				connectEs222 ();
			} else {
				// Outside game scenes a close sends the player to Login with an error text, unless
				// Login is already loaded or being loaded.
				if (!Application.loadedLevelName.Equals ("Login") && !isLoadLogin) {
					
					GameInfo.isDisWhenFormGame = true ;
					Util.Log("mat ket noi noi may chu");
					GameInfo.errorType = "Không thể kết nối đến máy chủ !";
					isLoadLogin = true;
					Destroy (gameObject);
					Application.LoadLevel ("Login");
				}
			}


	}
	public void connectEs222(){
				// A new engine is created on each call. The previous one is not reused, so every
				// handler is subscribed again on this instance.
				eser = new Electrotank.Electroserver5.Core.ElectroServer();
				// With external queueing, engine events wait until Dispatch is called, which
				// FixedUpdate does each physics step, so handlers run on Unity's main thread.
				eser.Engine.Queueing = Electrotank.Electroserver5.Core.EsEngine.QueueDispatchType.External;
				eser.Engine.ServerKickUserEvent += onServerKickUserEvent ;
				eser.Engine.UserEvictedFromRoomEvent += onUserEvictedFromRoomEvent ;
				eser.Engine.PluginMessageEvent += onPluginMessageEvent ;
				eser.Engine.JoinRoomEvent += onJoinRoomEvent ;
				eser.Engine.ConnectionClosedEvent += onConectClose ;
				eser.Engine.PrivateMessageEvent += onPrivateMessageEvent ;
				eser.Engine.PublicMessageEvent += onPublicMessageEvent ;
				eser.Engine.PingResponse += onPingResponse ;
				eser.Engine.LeaveRoomEvent += onLeveRoom ;
				eser.Engine.GenericErrorResponse += onGenericErrorResponse ;
				eser.Engine.ConnectionResponse += onConnectResquonse;
				Util.Log("connect 2");

				var server = new Electrotank.Electroserver5.Core.Server("server1");

				var connection = new Electrotank.Electroserver5.Core.AvailableConnection(User.ip, User.port, Electrotank.Electroserver5.Core.AvailableConnection.TransportType.BinaryTCP);
				server.AddAvailableConnection(connection);
				eser.Engine.AddServer(server);
				Debug.Log("start connecting...");
				// Connect runs on a separate thread so the call does not hold up the frame. Its
				// result arrives later as a ConnectionResponse through Dispatch.
				conThread = new Thread(threadCon);
				conThread.Start();
				Debug.Log("connecting completed!!");
	}
	void threadCon(){
		eser.Engine.Connect();
	}
		private void onPluginMessageEvent(PluginMessageEvent ev){
			// Subscribers are notified before the uuid update below, so during this call they
			// still see the previous User.uuid.
			if (MyEventPluginMessage != null) {
				MyEventPluginMessage (ev);
			}
				Util.Log(ev.Parameters.ToString());
				// Login replies from these two plugins with "l" equal to "ok" refresh User.uuid
				// from the nested "u" object.
				if (ev.PluginName.Equals ("LaGenteCore") || ev.PluginName.Equals("LoginGame")) {
					if (ev.Parameters.getString ("l", null) != null && ev.Parameters.getString("l").Equals("ok")) {
						EsObject u = ev.Parameters.getEsObject ("u", null);
						Debug.Log("set lai uuid");
						User.uuid = u.getString("uuid",string.Empty);
					}
				}
		}
	private void onJoinRoomEvent(JoinRoomEvent ev){
		// Trace: after login both old ids are -1, so the first join sends no leave. It then copies
		// the previous current ids into the old slots and stores the new room. On the next join
		// the old ids are set, so a leave is sent for GameInfo.zoneID/roomID, the room being left,
		// before the ids are overwritten again.
		if (GameInfo.zoneIDOld != -1 && GameInfo.roomIDOld != -1 ) {
			sendEsMess( PelviRexBussinessMessage.leaveZoneNew ( GameInfo.zoneID , GameInfo.roomID) ) ;
		}
		GameInfo.roomIDOld = GameInfo.roomID ;
		GameInfo.zoneIDOld = GameInfo.zoneID ;
		GameInfo.roomID = ev.RoomId ;
		GameInfo.zoneID = ev.ZoneId ;

		Util.Log("JOIN  current Z:" + GameInfo.zoneID + "_R:" + GameInfo.roomID ) ;

		if (MyJoinRoomEvent != null) {
			MyJoinRoomEvent(ev);
		}

	}
	void onPingResponse(PingResponse ping){
		Debug.Log("Ping");
	}
	void onGenericErrorResponse(GenericErrorResponse gen){
		Debug.Log("GenericErrorResponse" + "================================================================================================================================================================================================"+ gen.ErrorType.ToString () );
		// UserAlreadyInRoom is handled like a dropped game connection: the same countdown reset,
		// loading overlay and fresh connectEs222.
		if (gen.ErrorType == ErrorType.UserAlreadyInRoom) {
			isReconnect = true ;
			timeoutReconnect = 10f;
			isTimeout = false;
			PelviRexLoadView.instance.showLoading();
			PelviRexLoadView.instance.setText("Đang kết nối lại...");
			connectEs222 ();
		}
	}
	public void pingPong(int timePing){
		StartCoroutine (checkConnection (timePing));
	}

	/// <summary>
	/// Each run sends one ping, waits timePing seconds, and then starts a new coroutine of itself,
	/// so the ping repeats until this object is destroyed. A value of 0 becomes 15; for example,
	/// pingInterval 0 gives a ping every 15 seconds.
	/// </summary>
	public IEnumerator checkConnection(int timePing){
		sendEsMess ( PelviRexBussinessMessage.pingElec() ) ;
		if (timePing == 0) {
			timePing = 15 ;
		}

		yield return new WaitForSeconds (timePing);

		StartCoroutine (checkConnection (timePing));
	}

	void OnDestroy(){
		// With no engine, connectEs222 never ran and nothing is subscribed. Otherwise every
		// handler it added is removed so the engine holds no delegates to this destroyed object.
		if (eser == null) {
			return;
		}
		eser.Engine.ServerKickUserEvent -= onServerKickUserEvent ;
		eser.Engine.UserEvictedFromRoomEvent -=  onUserEvictedFromRoomEvent ;
		eser.Engine.PluginMessageEvent -=  onPluginMessageEvent ;
		eser.Engine.JoinRoomEvent -=  onJoinRoomEvent ;
		eser.Engine.ConnectionClosedEvent -=  onConectClose ;
		eser.Engine.PrivateMessageEvent -=  onPrivateMessageEvent ;
		eser.Engine.PublicMessageEvent -=  onPublicMessageEvent ;
		eser.Engine.PingResponse -=  onPingResponse ;
		eser.Engine.LeaveRoomEvent -=  onLeveRoom ;
		eser.Engine.GenericErrorResponse -=  onGenericErrorResponse ;
		eser.Engine.ConnectionResponse -=  onConnectResquonse;
		if (eser != null) {
			eser = null;
		}
	}
	public void onConnectResquonse(ConnectionResponse e){
		// During a reconnect, success sets isTimeout, which stops Update's countdown, and then
		// repeats the login. The login method is chosen from User.isLoginFacebook and the saved
		// "typeLogin": 1 means username and password, anything else means quick login by uuid.
		// Failure builds a new engine and tries again while the countdown keeps running. Outside a
		// reconnect the response is only forwarded to subscribers.
		if (isReconnect) {
			if (e.Successful == true) {
				Debug.Log("ket noi thanh cong");
				PelviRexLoadView.instance.setText("Đang tải ...");
				isTimeout = true;
				isConnectAgainSucess = true;
				string userNameLogin = PlayerPrefs.GetString ("userName", string.Empty);
				string passLogin = PlayerPrefs.GetString ("pass", string.Empty);
				string uuid = PlayerPrefs.GetString ("uuidMe", string.Empty);
				string typeDevice = PlayerPrefs.GetString ("typeDevice", string.Empty);
				int codeOS = PlayerPrefs.GetInt ("CodeOS", 1);
				string tokenFace = PlayerPrefs.GetString ("accessTokenFacebook", string.Empty);
				if (!User.isLoginFacebook) {
					int typeLogin = PlayerPrefs.GetInt ("typeLogin" , 1);
					if (typeLogin == 1) {
						sendEsMess (PelviRexBussinessMessage.login (userNameLogin, passLogin, uuid, typeDevice, Constant.VERSION, codeOS));
					} else {
						sendEsMess (PelviRexBussinessMessage.loginQuick (uuid, typeDevice, Constant.VERSION, codeOS));
					}
				} else {
					sendEsMess (PelviRexBussinessMessage.loginFacebook (tokenFace, typeDevice, uuid, Constant.VERSION, codeOS));
				}
			} else {
				connectEs222 ();
			}
		} else {
			if(MyConnectionResponse != null) {
				MyConnectionResponse(e);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (isReconnect) {
			// Example: with timeoutReconnect at 10 and frames of 0.02 s, the Login fallback fires
			// after about 500 frames, unless a successful ConnectionResponse has set isTimeout
			// first.
			timeoutReconnect = timeoutReconnect - Time.deltaTime ;
			if(timeoutReconnect <= 0f && !isTimeout){
				isTimeout = true;
				if (!Application.loadedLevelName.Equals ("Login") && !isLoadLogin) {
					
					GameInfo.isDisWhenFormGame = true ;
					Util.Log("mat ket noi noi may chu");
					GameInfo.errorType = "Không thể kết nối đến máy chủ !";
					isLoadLogin = true;
					Destroy (gameObject);
					Application.LoadLevel ("Login");
				}
			}
		}
	}

	void FixedUpdate () {
		// Exceptions from Dispatch, including those thrown inside event handlers, are caught and
		// logged so one bad event does not break later dispatching.
		try{
		if (eser !=  null) {
			eser.Engine.Dispatch();
		}
		}catch(Exception e){
			Util.Log ("CATCH FIXUPDATE " + e.Message);
		}
	}
	void OnApplicationQuit(){
		// A logout is sent on quit only when running in the Windows editor.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			sendEsMess (PelviRexBussinessMessage.logout ());
		}
	}
}
