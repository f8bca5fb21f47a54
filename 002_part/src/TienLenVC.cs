/*
 * Runs the client side of a card table over a socket connection. Start hooks three handlers onto
 * the shared PelviRexSocket object, seats the players from GameInfo.arrPlayer into the seat views,
 * and replays any deal, turn or reconnect events already stored in GameInfo. Server plugin
 * messages reach onPluginMessageEvent. Traffic from "NodePlugin" goes on to handleTienLen, which
 * switches on the integer "cmd" and calls the handlers that deal cards, move the turn timer, show
 * played cards, change money and show results. Button handlers send requests through
 * PelviRexBussinessMessage on the same socket. The handlers share the player list, the seat array,
 * isPlaying and isTudongthoat, and OnDestroy unhooks the socket handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Electrotank.Electroserver5.Api;


public class TienLenVC : MonoBehaviour
{

    /// <summary>
    /// Banner used by private messages and broadcast "91" messages. lbNotify scrolls across it with
    /// a TweenPosition, and onFinishNotify hides it again.
    /// </summary>
    public GameObject goNotify;
    public UILabel lbNotify;
    public GameObject gotest;
    
    /// <summary>
    /// Start points this at the same list object as GameInfo.arrPlayer, so reconnect's Clear and
    /// Add also change that shared list. onCreateRoomZ replaces the reference with a new list.
    /// fillPosition reads it to decide which seat each player sits in.
    /// </summary>
    private List<Player> _arrPlayers;

    /// <summary>
    /// Seat views, each with a playView component, indexed by relative seat. fillPosition rotates
    /// seats so the local player lands at index 0. Several handlers skip the seat named "Ghe1" when
    /// they show remaining-card counters.
    /// </summary>
    public GameObject[] arrPlayerView;

    /// <summary>
    /// Toggled by autoOut. When it is true, onMatchEnd schedules delayAutoOut to leave the table
    /// after the results are shown.
    /// </summary>
    bool isTudongthoat;
    /// <summary>
    /// Set true when cards are dealt or a reconnect snapshot arrives, and false at match end.
    /// clearbai, delayAutoOut and onIsMastOwerRoom read it to tell whether a new hand has started
    /// since.
    /// </summary>
    bool isPlaying;

    /// <summary>
    /// Result rows. onMatchEnd fills them in the order the server lists players and hides any rows
    /// left over.
    /// </summary>
    public GameObject[] arrKetQuaView;

    public GameObject btnAuto;
    /// <summary>
    /// Found by name in Start, so it stays null if Start never ran. OnDestroy checks for that
    /// before unhooking.
    /// </summary>
    GameObject goSocket;



    public GameObject goChat;
    public GameObject btnChat;
    public GameObject goUserInfor;



    public GameObject mePhom;
    public GameObject otherPhom;

    /// <summary>
    /// Play, sort, pass and start buttons. Turn and state handlers switch them on and off, and
    /// Start hides them all at first.
    /// </summary>
    public GameObject _btnDanh;
    public GameObject _btnXepSap;
    public GameObject _btnBoLuot;

    public GameObject _btnBatDau;

    public GameObject otherNewPhom;
    public GameObject goKetQuaVIew;

    public GameObject goQuitGame;
    public GameObject title;
    public GameObject hotline;


    public GameObject pf_VongQuayGiaiDen;
    public GameObject go_myMoney;
    public GameObject goPoolCards;
    public GameObject btVqgd;

    /// <summary>
    /// Only loadCoroutine sets and uses this.
    /// </summary>
    public AsyncOperation async;						// An AsyncOperation that represents the lower level load operation
    public string level;

    /// <summary>
    /// Confirmation panel opened by clickThoatHayKo.
    /// </summary>
    public GameObject goThoatHayKo;

        /// <summary>
        /// Waits one frame before handing the sorted cards to TUPhom and calling dealCard.
        /// onGetPoker clears the hand and then starts this, so the clear runs a frame before the
        /// deal.
        /// </summary>
        IEnumerator delayDealCard(int[] arrcard)
        {
            yield return null;
            this.mePhom.GetComponent<TUPhom>().arrNumberCards = arrcard;
            this.mePhom.GetComponent<TUPhom>().dealCard();
        }


    public void onClickSettings()
    {
        // Opens the shared settings overlay, passing this scene object.
        PelviRexSetting.instance.setShow(this.gameObject);
    }





    // Use this for initialization
    void Start()
    {

        // Start runs once when the scene loads. It wires up the socket, seats players and replays
        // any cached events in GameInfo.
        Util.Log("ON START TIEN LEN");

        // Attaches the shared message, loading and top-up overlay singletons to this scene object
        // so they can show over the table.
        PelviRexMess.instance.addTo(this.gameObject);
        PelviRexLoadView.instance.addTo(this.gameObject);
        PelviRexNapThe.instance.addTo(this.gameObject);

        // A User.charing value of "0" hides the chat button.
        if (User.charing.Equals("0"))
        {
            this.btnChat.SetActive(false);
        }





        // The rest of the UI setup waits one frame in loadElementDelay.
        StartCoroutine(loadElementDelay());

       

        this.goKetQuaVIew.transform.localPosition = new Vector3(0, 0f, 0f);

        // The scene must contain an object named PelviRexSocket. GameObject.Find returns null when
        // no object has that name.
        this.goSocket = GameObject.Find("PelviRexSocket");
        // Adds three handlers. OnDestroy removes the same three.
        this.goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage += new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
        this.goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent += new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);
        this.goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent += new PelviRexSocket.DelegatePublicMessageEvent(onPublicMessageEvent);

        // This assigns the reference, not a copy, so _arrPlayers and GameInfo.arrPlayer are the
        // same list from here on.
        this._arrPlayers = GameInfo.arrPlayer;
        this.goKetQuaVIew.SetActive(false);



        Util.Log("MAXUSER03333"+GameInfo.gameName);
        

       



        // In the solo layout only the seats "Ghe1" and "Ghe3" stay. The other seats are hidden and
        // arrPlayerView shrinks to those two, so fillPosition rotates over a length of 2 instead
        // of the full array.
        if (GameInfo.gameName.Equals("Đếm Lá SoLo"))
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject view in arrPlayerView)
            {
                if (view.name.Equals("Ghe1") || view.name.Equals("Ghe3"))
                {
                    list.Add(view);
                }
                else
                {
                    view.GetComponent<playView>().goCardConLai.SetActive(false);
                    view.SetActive(false);
                }
            }
            this.arrPlayerView = list.ToArray();
        }
       


        // Seats each known player relative to the local user before any cached event reads the
        // seats.
        this.fillPosition();

           


        // All action buttons start hidden. Server events turn them on later.
        this._btnDanh.SetActive(false);
        this._btnBoLuot.SetActive(false);
        this._btnBatDau.SetActive(false);
        this._btnXepSap.SetActive(false);


        // The start button shows only when the local user is the room owner.
        for (int i = 0; i < this._arrPlayers.Count; i++)
        {
            Player p = (Player)_arrPlayers[i];
            if (p.isOwner && p.uuid.Equals(User.uuid))
            {
                this._btnBatDau.SetActive(true);
            }
        }


        // Remaining-card counters start hidden on every seat except "Ghe1". onGetPoker or a
        // reconnect snapshot turns them on.
        foreach (GameObject go in arrPlayerView)
        {
            if (!go.name.Equals("Ghe1"))
            {
                go.GetComponent<playView>().goCardConLai.SetActive(false);

            }
        }

        // Replays a cached deal event and then a cached turn event, in that order, so the hand
        // exists before the turn buttons show.
        if(GameInfo.evInforDealCard!=null)
        {
            this.onGetPoker(GameInfo.evInforDealCard);
        }

        if (GameInfo.evTurnNext != null)
        {
            this.onPlayerHaveIsTurn(GameInfo.evTurnNext);
        }

        // A reconnect snapshot is applied only on reconnect and is then cleared, so a later load
        // of this scene does not apply it again.
        if (User.isReconnect)
        {
            if(GameInfo.evReconnect !=null)
            {
                this.handelePluginReconnect(GameInfo.evReconnect);
            }
            GameInfo.evReconnect = null;
        }

        


        
      
    }

    /// <summary>
    /// Runs one frame after Start. It sets the labels, moves the chat panel under this object and
    /// hides the loading overlay.
    /// </summary>
    IEnumerator loadElementDelay()
    {
        yield return null;

       
        this.hotline.GetComponent<UILabel>().text = "HỖ TRỢ : " + User.numberSupport;

   
        // Any game name other than this exact string gets the solo title prefix.
        if (GameInfo.gameName.Equals("Đếm Lá Tự Do"))
        {
            title.GetComponent<UILabel>().text = "Đếm_Lá_Tự_do_" + GameInfo.name_banchoi_select;
        }
        else
        {
            title.GetComponent<UILabel>().text = "Đếm_Lá_Solo_" + GameInfo.name_banchoi_select;

        }


        // Shows a pending game-state message left in GameInfo.
        if (!GameInfo.gameState.Equals(string.Empty))
        {
            PelviRexMess.instance.setText(GameInfo.gameState);
        }

        // A User.charing value of "-1" hides the first child of the quit panel.
        if (User.charing.Equals("-1"))
        {
            goQuitGame.transform.GetChild(0).gameObject.SetActive(false);
        }



        // Moves the chat panel under this object and resets its local position and scale. This
        // puts it at the centre at unit scale whatever its old parent was.
        this.goChat.transform.parent = this.gameObject.transform;
        this.goChat.transform.localPosition = new Vector3(0f, 0f, 0f);
        this.goChat.transform.localScale = new Vector3(1f, 1f, 1f);

        this.goChat.SetActive(false);
        this.goQuitGame.SetActive(false);

        // Ends the loading overlay shown while the scene was being entered.
        PelviRexLoadView.instance.hiddenLoading();


    }

    /// <summary>
    /// Rebuilds the whole table from a server snapshot. It is used by Start for a cached event and
    /// by cmd 93. Key "p" holds the local identity, "b" the table number, "18" the players, "16"
    /// the game state, "cP" the current player, "rmT" the turn time left in milliseconds and "cDC"
    /// the cards on the table.
    /// </summary>
    private void handelePluginReconnect(PluginMessageEvent ev)
    {
        EsObject esPlayer = ev.Parameters.getEsObject("p", null);

        Util.Log("thong tin cua minh");

        this.isPlaying = true;

        if (esPlayer != null)
        {
            // Replaces the local uuid and name with the server's values, so all later uuid
            // comparisons use them.
            User.uuid = esPlayer.getString("5", string.Empty);
            User.userName = esPlayer.getString("u", string.Empty);
        }

        int[] arrMyCard = null;

        // A state of 3 is handled as no hand in progress. The owner gets the start button, and the
        // turn, sort and table-card restore steps are all skipped.
        int stateSv = ev.Parameters.getInteger("16", 0);//Trang thai game


        

        
        if (GameInfo.gameName.Equals("Đếm Lá Tự Do"))
        {
            title.GetComponent<UILabel>().text = "Đếm_Lá_Tự_do_" + ev.Parameters.getInteger("b", 0).ToString();
        }
        else
        {
            title.GetComponent<UILabel>().text = "Đếm_Lá_Solo_" + ev.Parameters.getInteger("b", 0).ToString();

        }
        // Keeps the table number so loadElementDelay-style titles stay consistent later.
        GameInfo.name_banchoi_select = ev.Parameters.getInteger("b", 0).ToString();

        // lay player neu co
        EsObject[] arrEso = ev.Parameters.getEsObjectArray("18", null);
        // The list is rebuilt from scratch. Through the alias set in Start, this also empties
        // GameInfo.arrPlayer.
        this._arrPlayers.Clear();
        if (arrEso != null)
        {
            foreach (EsObject esplayer in arrEso)
            {
                Player p = new Player();
                p.numberRemainCardTL = esplayer.getInteger("nCs", 0);
                p.uuid = esplayer.getString("5", string.Empty);
                p.userName = esplayer.getString("u", string.Empty);
                p.money = esplayer.getString("6", string.Empty);
                // A player with no position field defaults to 4.
                p.position = esplayer.getInteger("9", 4);
                p.currentBet = esplayer.getString("cB", string.Empty);
                p.isOwner = esplayer.getBoolean("11", false);
                Debug.Log("sds" + p.uuid + "dsds" + esplayer.ToString());
                // Only the entry whose uuid matches the local user carries the hand in "20".
                if (User.uuid.Equals(p.uuid))
                {
                    arrMyCard = esplayer.getIntegerArray("20", null);
                    if (p.isOwner && stateSv == 3)
                    {//chu phong va het 60 s
                        this._btnBatDau.SetActive(true);
                    }
                }
                p.avatar = "sg_avata";
                this._arrPlayers.Add(p);


            }
        }



        // Reseats everyone after the list is rebuilt. Seats that were filled before are cleared
        // first inside fillPosition.
        fillPosition();



        // Shows the counter on other seats whose player still holds cards. The count text is the
        // UILabel on child 1 of the counter object.
        foreach (GameObject go in arrPlayerView)
        {
            if (go.GetComponent<playView>().player != null && !go.name.Equals("Ghe1")
                &&  go.GetComponent<playView>().player.numberRemainCardTL>0)
            {
                go.GetComponent<playView>().goCardConLai.SetActive(true);
                go.GetComponent<playView>().goCardConLai.transform.GetChild(1).GetComponent<UILabel>().text = go.GetComponent<playView>().player.numberRemainCardTL.ToString();
            }
        }

        Util.Log("RUN onGetPoker 1");
        this.isPlaying = true;

        if (arrMyCard != null)
        {
            // Sorts the hand into ascending card numbers before TUPhom gets it.
            System.Array.Sort<int>(arrMyCard);

            // With dealCardEnable off, the hand is inserted directly with insertNumber instead of
            // being dealt with animation.
            this.mePhom.GetComponent<TUPhom>().dealCardEnable = false;
            this.mePhom.GetComponent<TUPhom>().clearTuPhom();
            this.mePhom.GetComponent<TUPhom>().arrNumberCards = arrMyCard;
            this.mePhom.GetComponent<TUPhom>().insertNumber(arrMyCard, false);

            if (stateSv != 3)
            {
                this._btnXepSap.SetActive(true);
            }
        }


        // Only for a hand in progress: it restores whose turn it is, the remaining time and the
        // cards on the table.
        if (stateSv != 3)
        {
            string pUUID = ev.Parameters.getString("cP", string.Empty);



            // Stops every seat's timer so only the current player's runs.
            foreach (GameObject go in this.arrPlayerView)
            {
                go.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
            }

            GameObject goPlayer = this.getGheFromName(pUUID);

            if (goPlayer != null)
            {
                Debug.Log("nguyen cong");
                // "rmT" is in milliseconds and integer division drops the remainder, so 14500
                // becomes 14 seconds. drawTime applies it one frame later.
                StartCoroutine(drawTime(goPlayer, ev.Parameters.getInteger("rmT", 0) / 1000));
            }

            // The play and pass buttons show only when the current player is the local user.
            if (pUUID.Equals(User.uuid))
            {
                this._btnDanh.SetActive(true);
                this._btnBoLuot.SetActive(true);
            }
            else
            {
                this._btnDanh.SetActive(false);
                this._btnBoLuot.SetActive(false);
            }

            // Cards already on the table go into otherPhom after both piles are cleared.
            int[] arrMyOtherCards = ev.Parameters.getIntegerArray("cDC", null);
            if (arrMyOtherCards != null)
            {
                this.otherPhom.GetComponent<TUPhom>().clearTuPhom();
                this.otherNewPhom.GetComponent<TUPhom>().clearTuPhom();
                this.otherPhom.GetComponent<TUPhom>().insertNumber(arrMyOtherCards, false);
            }
        }

        // Closes the loading overlay for both branches.
        PelviRexLoadView.instance.hiddenLoading();
    }


    /// <summary>
    /// Waits one frame, then starts the given seat's turn timer with the given number of seconds.
    /// </summary>
    IEnumerator drawTime(GameObject gheNGuoiDanh1, int time)
    {
        yield return null;
        gheNGuoiDanh1.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = time;

    }


    /// <summary>
    /// Shows a public chat line in the bubble of the seat whose player uuid equals the sender name.
    /// If no seat matches, nothing is shown.
    /// </summary>
    void onPublicMessageEvent(PublicMessageEvent ev)
    {


        GameObject ghe = getGheFromName(ev.UserName);
        if (ghe != null)
        {
            ghe.GetComponent<playView>().goTapChat.GetComponent<TapChat>().setText(ev.Message);


        }

    }
    void onPrivateMessageEvent(PrivateMessageEvent ev)
    {
        // Only messages longer than six characters whose first six characters are not "invite" are
        // shown. Messages of six characters or fewer are ignored.
        if (ev.Message.Length > 6 && !ev.Message.Substring(0, 6).Equals("invite"))
        {
            this.goNotify.SetActive(true);

            this.lbNotify.text = ev.Message;

            // The travel distance is half the label width plus 500. The tween goes from +distance
            // to -distance and lasts distance/50 seconds. For example, a width of 400 gives a
            // distance of 700 and a duration of 14 seconds.
            float distance = (this.lbNotify.GetComponent<UILabel>().width / 2) + 500;

            this.lbNotify.GetComponent<TweenPosition>().from = new Vector3(distance, 0, 0);
            this.lbNotify.GetComponent<TweenPosition>().to = new Vector3(-distance, 0, 0);

            this.lbNotify.GetComponent<TweenPosition>().duration = 10 * distance / 500;
            // The banner is hidden after a fixed 20 seconds, whatever the tween duration.
            StartCoroutine(onFinishNotify());
        }
    }
    /// <summary>
    /// Hides the notification banner 20 seconds after it was shown.
    /// </summary>
    IEnumerator onFinishNotify()
    {
        yield return new WaitForSeconds(20);
        this.goNotify.SetActive(false);
    }

    /// <summary>
    /// Asks the hand view to re-sort the local cards.
    /// </summary>
    public void onSapXep()
    {
        this.mePhom.GetComponent<TUPhom>().sapXepPhomWhenClickNutDemLA();
    }
    public void inItUI()
    {

    }

    public void clickNapthe()
    {
        // Closes the quit panel before opening the top-up overlay.
        this.goQuitGame.SetActive(false);
        PelviRexNapThe.instance.setShow();
    }

    /// <summary>
    /// Shows loading until the server answers. Handlers such as cmd 4 or cmd 20 hide it again.
    /// </summary>
    public void batDau()
    {
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.startGame(GameInfo.zoneID, GameInfo.roomID));

    }

    public void clickVQGD()
    {
        // Disables the button's collider so repeated clicks send no more requests. The cmd 706
        // reply turns it back on when packs arrive.
        this.btVqgd.GetComponent<BoxCollider>().enabled = false;
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.getItemLuckyCycle());
    }

    public void danhBai()
    {
        // Sends the cards the local player has selected in the hand view. A successful play comes
        // back as cmd 23, and a rejection as cmd 4 or 28.
        int[] arrAtrattack = mePhom.GetComponent<TUPhom>().getArrCardPush();

        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.danhBai(arrAtrattack, GameInfo.zoneID, GameInfo.roomID));
    }

    public void boLuot()
    {
        // Asks the server to pass this turn. The server confirms with cmd 44.
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.boLuot(GameInfo.roomID, GameInfo.zoneID));
    }



    public void quytGame()
    {
        // Sends the quit request behind the loading overlay. The reply is handled as cmd 5 by
        // onQuitGame.
        PelviRexLoadView.instance.showLoading();
        goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.quitGame(GameInfo.zoneID, GameInfo.roomID));

    }

    
    /// <summary>
    /// Entry point for all plugin messages while this scene is active.
    /// </summary>
    void onPluginMessageEvent(PluginMessageEvent ev)
    {
        Util.Log("PLUGIN NAME " + ev.PluginName);
        Util.Log("onPluginMessageEvent " + ev.Parameters);
        EsObject param = ev.Parameters;
        string pluginName = ev.PluginName;
        // A missing "cmd" reads as 7777, which no handler below matches.
        int cmd = ev.Parameters.getInteger("cmd", 7777);

        if (ev.PluginName.Equals("LaGenteCore"))
        {
            // For "LaGenteCore", a login value of "ok" hands the event to the socket's re-login
            // handling. Otherwise cmd 5 sends the player back to the zone selection scene.
            if (ev.Parameters.getString("l", null) != null && ev.Parameters.getString("l").Equals("ok")) {
                goSocket.GetComponent<PelviRexSocket>().handleLoginAgain(ev);
            }
            else if(cmd == 5) {
                Application.LoadLevel("SelectZone");
                return;
            }

        }



        // "NodePlugin" carries the table game. Any plugin name containing "LuckyCyclePlugin"
        // carries the wheel.
        if (pluginName.Equals("NodePlugin"))
        {
            Util.Log("RUN DAY 1");
            handleTienLen(ev);
        }
        else if (pluginName.Contains("LuckyCyclePlugin"))
        {
            PelviRexLoadView.instance.hiddenLoading();
            // For cmd 706, the wheel packs are stored in GameInfo. The wheel button is enabled
            // again and the wheel shown only when packs are present.
            if (cmd == 706)
            {
                GameInfo.arrPacks = param.getEsObjectArray("packs", null);
                if (GameInfo.arrPacks != null)
                {
                    this.btVqgd.GetComponent<BoxCollider>().enabled = true;
                    this.pf_VongQuayGiaiDen.SetActive(true);
                }
            }else if(cmd == 91)
            {
                // A broadcast is skipped when the sender name "u" is the local user. Otherwise it
                // scrolls in the same way as onPrivateMessageEvent.
                if (!User.userName.Equals(ev.Parameters.getString("u",string.Empty)))
                {
                    this.goNotify.SetActive(true);

                    this.lbNotify.text = ev.Parameters.getString("m", string.Empty);

                    float distance = (this.lbNotify.GetComponent<UILabel>().width / 2) + 500;

                    this.lbNotify.GetComponent<TweenPosition>().from = new Vector3(distance, 0, 0);
                    this.lbNotify.GetComponent<TweenPosition>().to = new Vector3(-distance, 0, 0);

                    this.lbNotify.GetComponent<TweenPosition>().duration = 10 * distance / 500;
                    StartCoroutine(onFinishNotify());
                }
            }
        }



    }
    /// <summary>
    /// Starts a new hand. It clears both table piles, hides results, marks the game as playing,
    /// removes the start button and sets every other occupied seat's counter to 13. It then deals
    /// the sorted local hand and enables sorting two timer seconds later.
    /// </summary>
    void onGetPoker(PluginMessageEvent ev)
        {

            this.otherPhom.GetComponent<TUPhom>().clearTuPhom();
            this.otherNewPhom.GetComponent<TUPhom>().clearTuPhom();
            Util.Log("RUN onGetPoker 1");
            this.goKetQuaVIew.SetActive(false);
            this.isPlaying = true;
            this._btnBatDau.SetActive(false);

            //Chia bai cho cac nguoi khác
            foreach (GameObject go in arrPlayerView)
            {
                if (go.GetComponent<playView>().player != null && !go.name.Equals("Ghe1"))
                {
                    go.GetComponent<playView>().goCardConLai.SetActive(true);
                    // Every opponent starts at 13. danhBaiThanhCong subtracts played cards from
                    // this label.
                    go.GetComponent<playView>().goCardConLai.transform.GetChild(1).GetComponent<UILabel>().text = "13";
                }
            }


            int[] arrMyCard = ev.Parameters.getIntegerArray("20", null);

            if (arrMyCard != null)
            {

                System.Array.Sort<int>(arrMyCard);

                this.mePhom.GetComponent<TUPhom>().clearTuPhom();
            
                // Dealing runs one frame later, after the clear above.
                StartCoroutine(delayDealCard(arrMyCard));
                if (Save.isSound)
                {
                    // Fifteen click sounds are played during the deal.
                    playSound(15);
                }



            }
            else
            {

                // A deal event with no "20" array shows an error, but the timer below still
                // starts.
                PelviRexMess.instance.setText("Lỗi lấy card");
            }
            // onFinishTuTime unsubscribes itself, so each deal adds exactly one handler and it
            // fires once.
            TuTimer.instance(this.gameObject).Begin(2);
            this.gameObject.GetComponent<TuTimer>().onFinish += new TuTimer.Finish(onFinishTuTime);

        }

        /// <summary>
        /// Counts down from numberCard. Each step is a coroutine that waits 0.1 s, plays the
        /// title's AudioSource and calls back with one fewer. playSound(15) gives 15 plays over
        /// about 1.5 s, and 0 or less plays nothing.
        /// </summary>
        void playSound(int numberCard)
        {
           
            if (numberCard > 0)
            {
                StartCoroutine(this.playSoundCard(numberCard));
            }
        }

        IEnumerator playSoundCard(int numberCard)
        {

            yield return new WaitForSeconds(0.1f);
           
            this.title.GetComponent<AudioSource>().Play();
            numberCard--;
            this.playSound(numberCard);
        }





        /// <summary>
        /// Runs when the deal timer ends. It removes itself from TuTimer.onFinish and shows the
        /// sort button.
        /// </summary>
        void onFinishTuTime(float timeDiff, GameObject goParent)
        {
            this.gameObject.GetComponent<TuTimer>().onFinish -= new TuTimer.Finish(onFinishTuTime);
           
            this._btnXepSap.SetActive(true);

        }

        /// <summary>
        /// Waits 0.01 s, then joins the zone and room given in "1" and "2".
        /// </summary>
        IEnumerator delayjoinGame(PluginMessageEvent ev)
        {
            yield return new WaitForSeconds(0.01f);
            goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));
        }
    /// <summary>
    /// Handle Tien Len lang
    /// </summary>
    /// <param name="ev"></param>
    private void handleTienLen(PluginMessageEvent ev)
    {
        // A missing "cmd" reads as 7777 and falls to default, so it is ignored.
        int cmd = ev.Parameters.getInteger("cmd", 7777);

        switch (cmd)
        {

            case 4:
                PelviRexLoadView.instance.hiddenLoading();
                onError(ev);
                break;
            case 91:
                // Shows a scrolling banner unless the sender is the local user. The distance and
                // duration work the same way as in onPrivateMessageEvent.
                if (!User.userName.Equals(ev.Parameters.getString("u", string.Empty)))
                {
                    this.goNotify.SetActive(true);
                
                    this.lbNotify.text = ev.Parameters.getString("m", string.Empty);
                    
                    float distance = (this.lbNotify.GetComponent<UILabel>().width / 2) + 500;
                    
                    this.lbNotify.GetComponent<TweenPosition>().from = new Vector3(distance, 0, 0);
                    this.lbNotify.GetComponent<TweenPosition>().to = new Vector3(-distance, 0, 0);

                    this.lbNotify.GetComponent<TweenPosition>().duration = 10 * distance / 500;
                    StartCoroutine(onFinishNotify());
                }
                break;

            case 93:
                // Same reconnect rebuild that Start applies to a cached snapshot.
                this.handelePluginReconnect(ev);
                break;

            case 95:
                // Gives the first player with this user name the uuid sent in "5". Later seat
                // lookups by uuid then find that player.
                string userName = ev.Parameters.getString("u", string.Empty);
                //Cap nhat lai uuid
                foreach (Player p in this._arrPlayers)
                {
                    if (p.userName.Equals(userName))
                    {
                        p.uuid = ev.Parameters.getString("5", string.Empty);
                        break;
                    }
                }
                break;

            case 5: //Quit game

                this.onQuitGame(ev);
                break;

            case 120:

                // cmd 120 joins another table after a short delay. cmd 121 clears the stored old
                // ids to -1 and joins at once.
                int zoneid = ev.Parameters.getInteger("1", 0);
                int roomid = ev.Parameters.getInteger("2", 0);

                int oldZoneid = GameInfo.zoneID;
                int oldroomid = GameInfo.roomID;
                StartCoroutine(delayjoinGame(ev));

               
                break;

            case 121:
               
                GameInfo.zoneIDOld = -1;
                GameInfo.roomIDOld = -1;

               
                this.goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.joinZoneNew(ev.Parameters.getInteger("1", 0), ev.Parameters.getInteger("2", 0)));


                break;
            case 6:
                PelviRexLoadView.instance.hiddenLoading();
                // Both cmd 6 and cmd 27 end the match through onMatchEnd.
                this.onMatchEnd(ev);

                break;

            case 14:
                PelviRexLoadView.instance.hiddenLoading();

                // Copies User.money into the local player's record before the leave is handled.
                // cmd 15 does the same before a join.
                foreach (Player p in _arrPlayers)
                {
                    if (p.uuid.Equals(User.uuid))
                    {
                        p.money = User.money;
                        break;
                    }
                }
                this.onPlayerLeaveRoom(ev);

                break;
            case 15:
                PelviRexLoadView.instance.hiddenLoading();
                foreach (Player p in _arrPlayers)
                {
                    if (p.uuid.Equals(User.uuid))
                    {
                        p.money = User.money;
                        break;
                    }
                }


                this.onPlayerJoinRoom(ev);
                break;
            case 16:
                // The "15" status is read with no default. Status 2 sends a ping back, and status
                // 3 gives the start button back to the local user when they own the room.
                int status = ev.Parameters.getInteger("15");
                if (status == 2)
                {
                    this.goSocket.GetComponent<PelviRexSocket>().sendEsMess(PelviRexBussinessMessage.pingPong(GameInfo.zoneID, GameInfo.roomID));
                }
                else if (status == 3)
                {
                    foreach (Player p in _arrPlayers)
                    {
                        if (p.uuid == User.uuid && p.isOwner == true)
                        {
                            this._btnBatDau.SetActive(true);
                        }
                    }
                }

                break;

            case 20:
                PelviRexLoadView.instance.hiddenLoading();
                // Deal. The handlers below cover owner change (21), a successful play (23), a turn
                // (26), a pass (44), a new round (45) and money transfer (46).
                this.onGetPoker(ev);
                break;

            case 21:
                PelviRexLoadView.instance.hiddenLoading();
                this.onIsMastOwerRoom(ev);
                break;
            case 23:

                PelviRexLoadView.instance.hiddenLoading();

                this.danhBaiThanhCong(ev);


                break;
            case 26:
                PelviRexLoadView.instance.hiddenLoading();
                this.onPlayerHaveIsTurn(ev);
                break;
            case 27:
                PelviRexLoadView.instance.hiddenLoading();
                this.onMatchEnd(ev);
                break;
            case 44:
                PelviRexLoadView.instance.hiddenLoading();
                this.onBoLuot(ev);
                break;
            case 45:
                PelviRexLoadView.instance.hiddenLoading();
                this.onNextRound(ev);
                break;
            case 46:
                PelviRexLoadView.instance.hiddenLoading();
                this.onChatChem(ev);
                break;
            case 47:
                // Changes User.money only when the update belongs to the local uuid.
                string usergold = ev.Parameters.getString("5", string.Empty);
                if (usergold.Equals(User.uuid))
                {
                    User.money = ev.Parameters.getString("6", string.Empty);
                }
                break;

            case 2020:
                break;

            case 2120:
                // cmd 2120 shows the same money transfer as cmd 46 but leaves the loading overlay
                // alone.
                onChatChem(ev);
                break;

            case 2320:
                break;

            case 28:
                // The error code here is a string under "4", unlike onError, which reads an
                // integer "ec". Each known code gets its own message.
                string errorCode = ev.Parameters.getString("4");



                string msg = string.Empty;
                if (errorCode.Equals("99"))
                {
                    msg = "Trùng IP";
                }
                else if (errorCode.Equals("105"))
                {
                    msg = "Không đủ tiền";
                }
                else if (errorCode.Equals("12"))
                {
                    msg = "số người chơi không đủ bắt đầu";
                }
                else if (errorCode.Equals("11"))
                {
                    msg = "Nếu bàn đã đang chơi rồi, sẽ không được start";
                }
                else if (errorCode.Equals("7"))
                {
                    msg = "không phải là chủ phòng";
                }
                else if (errorCode.Equals("15"))
                {
                    msg = "Game chưa bắt đầu";
                }
                else if (errorCode.Equals("6"))
                {
                    msg = "Chưa đến lượt đánh";
                }
                else if (errorCode.Equals("13"))
                {
                    msg = "Khong phai nhom bai danh";
                }
                else if (errorCode.Equals("2"))
                {
                    msg = "danh bai khong phai cua minh";
                }
                else if (errorCode.Equals("16"))
                {
                    msg = "Người chơi đầu tiên không đc đánh quân nhở nhất";
                }
                else if (errorCode.Equals("17"))
                {
                    msg = "bon doi thong khong hop le";
                }
                else if (errorCode.Equals("9"))
                {
                    msg = "bai danh khong hop le";
                }

                else if (errorCode.Equals("18"))
                {
                    msg = "người chơi là người chiến thắng phải đánh vòng mới không được bỏ lượt";
                }

                // Codes not listed leave msg at its initial value and it is still passed to
                // setText.
                PelviRexMess.instance.setText(msg);

                break;

            case 29:

                // cmd 29, 31 and 32 edit the cached table list used by the room screen.
                this.updateRoom(ev, 29);
                break;
            case 31:
                this.updateRoom(ev, 31);
                break;
            case 32:
                Util.Log("XOA BAN");
                this.updateRoom(ev, 32);

                break;

            case 36:
                // cmd 36 removes a leaving player without the money copy that cmd 14 does.
                this.onPlayerLeaveRoom(ev);
                break;

            case 40:
                // Starts a fresh turn with empty table piles. The player comes from "7" rather
                // than "5" and gets a fixed 20-second timer.
                this.otherPhom.GetComponent<TUPhom>().clearTuPhom();
                this.otherNewPhom.GetComponent<TUPhom>().clearTuPhom();


                string pUUID = ev.Parameters.getString("7");
                foreach (GameObject go in this.arrPlayerView)
                {
                    go.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
                }

                GameObject goPlayer = this.getGheFromName(pUUID);
                if (goPlayer != null)
                {
                    goPlayer.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 20;
                }


                if (pUUID.Equals(User.uuid))
                {
                    this._btnDanh.SetActive(true);
                    this._btnBoLuot.SetActive(true);
                }
                else
                {
                    this._btnDanh.SetActive(false);
                    this._btnBoLuot.SetActive(false);
                }
                break;

            // These commands are received and ignored.
            case 100:
                break;
            case 200:
                break;
            case 1002:
                break;
            default:
                break;

        }
    
       

    }

    public void MyEventUpdateMoneyForVQGD()
    {
    }

    /// <summary>
    /// Keeps GameInfo.listBanTrongPhong in step with room events. Type 29 sets field "4" on the
    /// first entry whose "3" matches. Type 32 removes the first such entry. Type 31 appends the
    /// "data" object.
    /// </summary>
    private void updateRoom(PluginMessageEvent ev, int type)
    {

        if (type == 29)
        {
            int bal = ev.Parameters.getInteger("3", 0);

            for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++)
            {
                EsObject es = (EsObject)GameInfo.listBanTrongPhong[i];
                if (es.getInteger("3") == bal)
                {
                    es.setInteger("4", ev.Parameters.getInteger("4", 0));

                    GameInfo.listBanTrongPhong[i] = es;
                    break;
                }
            }
        }
        else if (type == 32)
        {
            Util.Log("XOA BAN NHE");
            int bal = ev.Parameters.getInteger("3");

            for (int i = 0; i < GameInfo.listBanTrongPhong.Count; i++)
            {
                EsObject es = (EsObject)GameInfo.listBanTrongPhong[i];
                if (es.getInteger("3") == bal)
                {
                    // Breaks right after Remove, so the loop never reads an index that shifted
                    // when the entry was removed.
                    GameInfo.listBanTrongPhong.Remove(es);
                    break;
                }
            }
        }
        else if (type == 31)
        {
            EsObject esBan = ev.Parameters.getEsObject("data", null);
            GameInfo.listBanTrongPhong.Add(esBan);
        }
    }

    /// <summary>
    /// Puts each player into a seat so the local user is at index 0 and the others keep their order
    /// around the table. The rotation is delta = seat count - own position, wrapped once. For
    /// example, with 4 seats and the user at 2, delta is 2: the user goes 4→0, position 3 goes 5→1
    /// and position 0 goes to 2.
    /// </summary>
    private void fillPosition()
    {
        int positionMe = 0;
        foreach (GameObject go in arrPlayerView)
        {
            // Every seat is cleared first, so players who are no longer in the list lose their
            // seat.
            go.GetComponent<playView>().player = null;
        }

        // Rotation works on positionNew so the server's position value is kept.
        foreach (Player p in _arrPlayers)
        {
            p.positionNew = p.position;
        }

        foreach (Player p in _arrPlayers)
        {
            if (p.uuid.Equals(User.uuid))
            {
                positionMe = p.positionNew;
                break;
            }
        }

        int delta = 0;

        // If the user is at 0 or is not in the list, positionMe stays 0 and seats match the server
        // positions.
        if (positionMe != 0)
        {
            delta = arrPlayerView.Length - positionMe;
            foreach (Player p in _arrPlayers)
            {
                int newPosition = p.positionNew + delta;
                // Only one wrap is applied, so every position must lie between 0 and the seat
                // count minus 1 for the index below to be in range.
                if (newPosition >= arrPlayerView.Length)
                {
                    newPosition = newPosition - arrPlayerView.Length;
                }
                p.positionNew = newPosition;

            }
        }

        foreach (Player p in _arrPlayers)
        {
            GameObject ghe = arrPlayerView[p.positionNew];
            ghe.GetComponent<playView>().player = p;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void LateUpdate()
    {

    }
    public void onCreateRoomZ(PluginMessageEvent ev)
    {
        // Builds a fresh list from "6" using different field keys from the other handlers. It
        // replaces _arrPlayers, which from then on no longer points at GameInfo.arrPlayer.
        EsObject[] arrUserInfo = ev.Parameters.getEsObjectArray("6");
        List<Player> list = new List<Player>();

        for (int i = 0; i < arrUserInfo.Length; i++)
        {
            EsObject es = arrUserInfo[i];
            Player p = new Player();
            p.uuid = es.getString("5", string.Empty);
            p.userName = es.getString("51");
            p.money = es.getString("10");
            p.position = es.getInteger("26");
            p.isOwner = es.getBoolean("61");
            p.avatar = "sg_avata";
            list.Add(p);


        }

        Util.Log("so luong nguoi choi" + list.Count);
        this._arrPlayers = list;

        this.fillPosition();
    }

    bool isNotFour(Player n, Player m)
    {
        // Compares the two references, not the players' contents.
        return n != m ? true : false;
    }

    void onStatusGame(PluginMessageEvent ev)
    {
        // Status 4 marks the game as playing and status 5 as not playing. Any other status leaves
        // isPlaying unchanged.
        int status = ev.Parameters.getInteger("15", 0);
        switch (status)
        {
            case 4:
                this.isPlaying = true;
                break;
            case 5:
                this.isPlaying = false;
                break;
        }
    }
    void onQuitGame(PluginMessageEvent ev)
    {
        // Sets Save.isBack on every quit reply before any scene change.
        Save.isBack = true;
        if (ev.Parameters.getString("r", string.Empty).Equals("World"))
        {
            Application.LoadLevel("SelectZone");
        }
        else
        {
            // A room reply replaces the cached table list with array "7" and loads the room scene.
            // If "7" is absent, no scene change happens.
            GameInfo.arrPhong = ev.Parameters.getEsObjectArray("7", null);
            if (GameInfo.arrPhong != null)
            {
                if (GameInfo.listBanTrongPhong.Count != 0)
                {
                    GameInfo.listBanTrongPhong.Clear();
                }
                foreach (EsObject es in GameInfo.arrPhong)
                {
                    GameInfo.listBanTrongPhong.Add(es);
                }
                Application.LoadLevel("SelectRoom");
            }
        }

    }

    void onLeveRoom(LeaveRoomEvent ev)
    {
        Util.Log("RUN ON LEVEATE " + Application.loadedLevelName);
    }

    /// <summary>
    /// Adds the joining player to the list and reseats everyone. The owner flag defaults to false
    /// and the position to 4 when missing.
    /// </summary>
    void onPlayerJoinRoom(PluginMessageEvent ev)
    {
        Util.Log("=== >> CO NGUOI JOIN PHONG");
        EsObject player = ev.Parameters;

        Player p = new Player();
        p.uuid = player.getString("5", string.Empty);
        p.userName = player.getString("u", string.Empty);
        p.money = player.getString("6", string.Empty);
        p.position = player.getInteger("9", 4);
        p.isOwner = player.getBoolean("11", false);
        p.avatar = "sg_avata";
        this._arrPlayers.Add(p);

        Util.Log("Danh sach MOI " + this._arrPlayers.Count);

        fillPosition();

    }
    /// <summary>
    /// Records the zone and room ids that later requests send.
    /// </summary>
    void onJoinRoomEvent(JoinRoomEvent ev)
    {
        Util.Log("onJoinRoomEvent  zoneId " + ev.ZoneId + "roomd:" + ev.RoomId);
        GameInfo.roomID = ev.RoomId;
        GameInfo.zoneID = ev.ZoneId;
    }

    void onPlayerLeaveRoom(PluginMessageEvent ev)
    {
        Util.Log("co nguoi roi phong");
        string uuid = ev.Parameters.getString("5", string.Empty);

        GameObject ghe = getGheFromName(uuid);

        // A leave for the local user is ignored here. Quitting goes through onQuitGame instead.
        if (uuid.Equals(User.uuid))
        {
            return;
        }

        // The player is removed from the list only when their seat was found, and the seat's
        // counter and timer are reset.
        if (ghe != null)
        {
            ghe.GetComponent<playView>().player = null;
            ghe.GetComponent<playView>().goCardConLai.SetActive(false);

            ghe.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;

            foreach (Player p in _arrPlayers)
            {
                if (p.uuid.Equals(uuid))
                {
                    // The loop breaks right after Remove, because going on with a foreach over a
                    // changed List throws.
                    _arrPlayers.Remove(p);
                    break;
                }
            }
        }


        Util.Log("Danh sach con lai " + this._arrPlayers.Count);
    }
    /// <summary>
    /// Marks the new owner on their seat and shows the owner icon. The start button appears only
    /// for the local user and only when no hand is being played.
    /// </summary>
    void onIsMastOwerRoom(PluginMessageEvent ev)
    {
        string uuid = ev.Parameters.getString("5", string.Empty);


        GameObject ghe = getGheFromName(uuid);

        if (ghe != null)
        {
            ghe.GetComponent<playView>().player.isOwner = true;
            ghe.GetComponent<playView>().imgOwner.SetActive(true);
        }

        if (uuid.Equals(User.uuid) && !isPlaying)
        {
            this._btnBatDau.SetActive(true);

        }
    }

    void onPlayerHaveIsTurn(PluginMessageEvent ev)
    {
        string uuid = string.Empty;
        // Takes the uuid from "5", falling back to "u". This lets both server turn events and the
        // cached GameInfo.evTurnNext use this handler.
        uuid = ev.Parameters.getString("5", string.Empty);

        if (uuid.Equals(string.Empty))
        {
            uuid = ev.Parameters.getString("u", string.Empty);
        }

        foreach (GameObject go in this.arrPlayerView)
        {
            go.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
        }

        GameObject goPlayer = this.getGheFromName(uuid);

        if (goPlayer != null)
        {
            // Each turn gets a fixed 20-second timer. Only reconnect restores the real remaining
            // time.
            goPlayer.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 20;
        }

        if (uuid.Equals(User.uuid))
        {
            this._btnDanh.SetActive(true);
            this._btnBoLuot.SetActive(true);
        }
        else
        {
            this._btnDanh.SetActive(false);
            this._btnBoLuot.SetActive(false);
        }

    }
    /// <summary>
    /// Shows "Bỏ lượt" on the passing player's seat. When the local user passed, their card
    /// selection is cleared.
    /// </summary>
    void onBoLuot(PluginMessageEvent ev)
    {
        string uuid = ev.Parameters.getString("5", string.Empty);
        Debug.Log("2");
        GameObject ghe = getGheFromName(uuid);
        Debug.Log("3");

        if (ghe != null && !uuid.Equals(User.uuid))
        {
            // Each component divides to 1, so other players' text turns white. The local user's
            // text keeps its color.
            ghe.GetComponent<playView>().textChat.GetComponent<UILabel>().color = new Color(255f / 255f, 255 / 255f, 255f / 255f, 255 / 255f);
        }
        Debug.Log("4");
        if (ghe != null)
        {
            ghe.GetComponent<playView>().setTextChat("Bỏ lượt");
        }
        Debug.Log("5");
        if (uuid.Equals(User.uuid))
        {
            Debug.Log("6");
            mePhom.GetComponent<TUPhom>().resetCardPush();
        }
        Debug.Log("7");
    }
    /// <summary>
    /// Starts a new round: clears both table piles, runs only the leader's 20-second timer and
    /// shows the turn buttons when the leader is the local user.
    /// </summary>
    void onNextRound(PluginMessageEvent ev)
    {

        this.otherPhom.GetComponent<TUPhom>().clearTuPhom();
        this.otherNewPhom.GetComponent<TUPhom>().clearTuPhom();
        string uuid = ev.Parameters.getString("5", string.Empty);

        foreach (GameObject go in this.arrPlayerView)
        {
            go.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;
        }

        GameObject goPlayer = this.getGheFromName(uuid);

        if (goPlayer != null)
        {
            goPlayer.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 20;
        }

        if (uuid.Equals(User.uuid))
        {
            this._btnDanh.SetActive(true);
            this._btnBoLuot.SetActive(true);
        }
        else
        {
            this._btnDanh.SetActive(false);
            this._btnBoLuot.SetActive(false);
        }
    }
    /// <summary>
    /// Handles a played set. The cards in otherPhom move to otherNewPhom, and the new cards go into
    /// otherPhom. Nothing happens when no seat matches the player.
    /// </summary>
    void danhBaiThanhCong(PluginMessageEvent ev)
    {

        if (Save.isSound)
        {
            // The confirmation sound plays before any seat lookup, whether or not the play can be
            // shown.
            mePhom.GetComponent<AudioSource>().Play();
        }

        string uuid = ev.Parameters.getString("5", string.Empty);
        GameObject go = getGheFromName(uuid);

        if (go != null)
        {
            go.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;

            // "19" lists the card numbers just played. They are used to remove the cards from the
            // local hand or to build views for another player.
            int[] arrRemove = ev.Parameters.getIntegerArray("19");

            List<GameObject> list = otherPhom.GetComponent<TUPhom>().getListAll();

            if (list != null)
            {
                otherNewPhom.GetComponent<TUPhom>().addArrCardViewNew(list, true);
            }

            if (uuid.Equals(User.uuid))
            {



                // For the local user, the played card views come out of their own hand and the
                // turn buttons hide.
                List<GameObject> cardremove = mePhom.GetComponent<TUPhom>().getListCardRemove(arrRemove);


                otherPhom.GetComponent<TUPhom>().addArrCardViewNew(cardremove, true);


                this._btnDanh.SetActive(false);
                this._btnBoLuot.SetActive(false);
            }
            else
            {

                Vector3 v = go == null ? new Vector3(0, 0, 0) : go.GetComponent<playView>().goPosition.transform.localPosition;

                // Another player's cards are built from their numbers, starting from that seat's
                // goPosition.
                otherPhom.GetComponent<TUPhom>().addArrCardNumber(arrRemove, v, true);


                // The counter text must parse as an integer. For example, "13" with 3 cards played
                // becomes "10".
                int currentCard = Convert.ToInt32(go.GetComponent<playView>().goCardConLai.transform.GetChild(1).GetComponent<UILabel>().text);
                go.GetComponent<playView>().goCardConLai.transform.GetChild(1).GetComponent<UILabel>().text = (currentCard - arrRemove.Length).ToString();


            }
        }
    }
    /// <summary>
    /// Returns the first seat whose player has this uuid, or null when none does. Empty seats are
    /// skipped.
    /// </summary>
    private GameObject getGheFromName(string uuid)
    {
        foreach (GameObject go in this.arrPlayerView)
        {
            if (go.GetComponent<playView>().player != null && go.GetComponent<playView>().player.uuid.Equals(uuid))
            {
                return go;
            }
        }

        return null;
    }
    void onError(PluginMessageEvent ev)
    {
        // Error codes here are integers under "ec". Unlisted codes show nothing.
        int errorCode = ev.Parameters.getInteger("ec", 0);
        switch (errorCode)
        {
            case 10:
                PelviRexMess.instance.setText("Chỉ chủ phòng mới được  thực hiện");
                break;
            case 11:


                PelviRexMess.instance.setText("Phải đánh cây/bộ bài chứa cây nhỏ nhất.");
                break;
            case 12:

                PelviRexMess.instance.setText("Vòng mới không được bỏ lượt.");

                break;
            case 13:
                PelviRexMess.instance.setText("Không đủ người chơi để bắt đầu");

                break;
            case 14:

                PelviRexMess.instance.setText("Bàn chơi chưa sẵn sàng để bắt đầu");

                break;
            case 15:
                PelviRexMess.instance.setText("Chưa đến lượt");
                break;
            case 16:
                PelviRexMess.instance.setText("Bài đánh không hợp lệ.");
                break;
            case 20:
                PelviRexMess.instance.setText("Không thể ăn bài.");
                break;

            case 21:

                PelviRexMess.instance.setText("Hạ bài không hợp lệ..");

                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Eight seconds after match end, clears the table piles only if no new hand has set isPlaying
    /// since.
    /// </summary>
    IEnumerator clearbai()
    {
        yield return new WaitForSeconds(8);
        if (!isPlaying)
        {
            this.otherPhom.GetComponent<TUPhom>().clearTuPhom();
            this.otherNewPhom.GetComponent<TUPhom>().clearTuPhom();
        }
    }
    /// <summary>
    /// Ends the hand. It hides the turn and sort buttons, stops all timers, hides opponent
    /// counters, fills the result rows and shows each seat's money change as floating text.
    /// </summary>
    void onMatchEnd(PluginMessageEvent ev)
    {
        // The table cards stay visible for eight seconds before clearbai clears them.
        StartCoroutine(clearbai());

        this._btnXepSap.SetActive(false);
       

        this.goKetQuaVIew.SetActive(true);
        this._btnDanh.SetActive(false);
        this._btnBoLuot.SetActive(false);
        this.isPlaying = false;

        foreach (GameObject go in arrPlayerView)
        {
            if (!go.name.Equals("Ghe1"))
            {
                go.GetComponent<playView>().goCardConLai.SetActive(false);
            }
            go.GetComponent<playView>().goTuRound.GetComponent<TuProcessRound>().timeRun = 0;

        }

        string tenbacbiet = string.Empty;
        // A missing "41" reads as 7777, meaning no special hand. Values 0 to 5 pick a special-hand
        // name, and other values leave it empty.
        if (ev.Parameters.getInteger("41", 7777) != 7777)
        {
            int bacbiet = ev.Parameters.getInteger("41");
            switch (bacbiet)
            {
                case 0:
                    tenbacbiet = "Tứ quý 3";
                    break;
                case 1:
                    tenbacbiet = "3 đôi thông chứa 3 bích";
                    break;
                case 2:
                    tenbacbiet = "Tứ quý 2";
                    break;
                case 3:
                    tenbacbiet = "6 Đôi";
                    break;
                case 4:
                    tenbacbiet = "5 Đôi thông";
                    break;
                case 5:
                    tenbacbiet = "Sảnh rồng";
                    break;
                default:
                    break;
            }
        }

        // "18" holds one result per player. arrViewKetQua uses the same index as this array.
        EsObject[] arrEsobject = ev.Parameters.getEsObjectArray("18");

        List<Player> arrPlayers = new List<Player>();
        KetQuaValue[] arrViewKetQua = new KetQuaValue[arrEsobject.Length];

        for (int i = 0; i < arrEsobject.Length; i++)
        {
            EsObject esPlayer = arrEsobject[i];

            KetQuaValue ketquaView = new KetQuaValue();
            ketquaView.userName = esPlayer.getString("u", string.Empty);

            string tiengiatangphom = esPlayer.getString("40", string.Empty);
            // With a special hand, a winner's money text is prefixed with the hand name and no
            // remaining-card score is set.
            if (!tenbacbiet.Equals(string.Empty))
            {
                //Co bac biet ap dụng 

                if (Convert.ToDouble(tiengiatangphom) > 0)
                {
                    tiengiatangphom = string.Empty + tiengiatangphom;
                    ketquaView.money = tenbacbiet + Save.convertMoney(tiengiatangphom);
                    ketquaView.status = "Thắng";
                }
                else
                {
                    ketquaView.status = "Thua";
                    tiengiatangphom = string.Empty + tiengiatangphom;
                    ketquaView.money = Save.convertMoney(tiengiatangphom);
                }

                ketquaView.arrCard = esPlayer.getIntegerArray("44");

                arrViewKetQua[i] = ketquaView;
            }
            else
            {
                if (Convert.ToDouble(tiengiatangphom) > 0)
                {
                    tiengiatangphom = string.Empty + tiengiatangphom;
                    ketquaView.status = "Thắng";
                }
                else
                {
                    ketquaView.status = "Thua";
                    tiengiatangphom = string.Empty + tiengiatangphom;
                    // A loser's score shows the length of the "44" array. For example, 4 cards
                    // give "Còn 4 lá".
                    ketquaView.score = "Còn " + esPlayer.getIntegerArray("44").Length.ToString() + " lá";
                }
                ketquaView.money = Save.convertMoney(tiengiatangphom);

                ketquaView.arrCard = esPlayer.getIntegerArray("44");

                arrViewKetQua[i] = ketquaView;
            }

            // Only players still in the local list get their record and seat updated. The seat
            // lookup runs after the uuid is rewritten.
            Player p = this.getPlayer(esPlayer.getString("5", string.Empty));
            if (p != null)
            {
                p.uuid = esPlayer.getString("5", string.Empty);
                p.userName = esPlayer.getString("u", string.Empty);
                p.money = esPlayer.getString("6", string.Empty);
                p.isOwner = esPlayer.getBoolean("11", false);

                GameObject ghe = this.getGheFromName(p.uuid);

                if (ghe != null)
                {
                    ghe.GetComponent<playView>().player = p;

                    // A change containing "-" shows without a prefix in red. Any other change gets
                    // "+" in gold. The text starts at y 0 and half alpha, then over 2 s fades in
                    // and rises to 70 for the local user or 90 for others.
                    ghe.GetComponent<playView>().setTextChat((tiengiatangphom.Contains("-")) ? Save.convertMoney(tiengiatangphom) : ("+" + Save.convertMoney(tiengiatangphom)));

                    GameObject gotext = ghe.GetComponent<playView>().textChat;
                    if (tiengiatangphom.Contains("-"))
                    {
                        gotext.GetComponent<UILabel>().color = new Color(255f / 255f, 0f / 255f, 0f / 255f);
                    }
                    else
                    {
                        gotext.GetComponent<UILabel>().color = new Color(255f / 255f, 194f / 255f, 0f / 255f);
                    }
                    gotext.transform.localPosition = new Vector3(gotext.transform.localPosition.x, 0f, 0f);
                    gotext.GetComponent<UILabel>().alpha = 0.5f;
                    TweenAlpha.Begin(gotext, 2f, 1f);

                    if (p.uuid.Equals(User.uuid))
                    {

                        // The local user's balance takes the server total from "6".
                        User.money = esPlayer.getString("6", string.Empty);


                        TweenPosition.Begin(gotext, 2f, new Vector3(gotext.transform.localPosition.x, 70f, 0f));
                    }
                    else
                    {
                        TweenPosition.Begin(gotext, 2f, new Vector3(gotext.transform.localPosition.x, 90f, 0f));
                    }

                }
            }
        }

        // Rows past the number of players are hidden. Players past the number of rows get no row.
        for (int i = 0; i < this.arrKetQuaView.Length; i++)
        {
            GameObject go = this.arrKetQuaView[i];
            if (i < arrEsobject.Length)
            {
                go.SetActive(true);
                go.GetComponent<KetQua>().ketquaValue = arrViewKetQua[i];
            }
            else
            {
                this.arrKetQuaView[i].SetActive(false);
            }
        }

        // With auto-quit on, leaves after 2.5 s unless a new hand has started by then.
        if (isTudongthoat)
        {
            StartCoroutine(this.delayAutoOut());
            return;
        }
        Util.Log("so luong nguoi choi" + arrPlayers.Count);
    }
    /// <summary>
    /// Waits 2.5 s and quits only if no new hand set isPlaying in the meantime.
    /// </summary>
    IEnumerator delayAutoOut()
    {
        yield return new WaitForSeconds(2.5f);
        if (!isPlaying)
        {
            this.quytGame();
        }
    }
    /// <summary>
    /// Returns the first player with this uuid, or null.
    /// </summary>
    private Player getPlayer(string uuid)
    {
        Player p = null;
        foreach (Player player in _arrPlayers)
        {
            if (player.uuid.Equals(uuid))
            {
                p = player;
                break;
            }
        }

        return p;
    }
    public void autoOut()
    {
        // Flips auto-quit and swaps the button's sprite to match.
        this.isTudongthoat = !this.isTudongthoat;
        this.btnAuto.GetComponent<UIButton>().normalSprite = !this.isTudongthoat ? "pp_thoat_auto_off" : "pp_thoat_auto_on";
    }


    /// <summary>
    /// Moves money between two players. "37" gains the amount in "39" and "38" loses the amount in
    /// "40". Each balance is rewritten as text, and a floating label shows on each seat.
    /// </summary>
    void onChatChem(PluginMessageEvent ev)
    {
        string uuidclick = ev.Parameters.getString("37", string.Empty);
        string uuidnold = ev.Parameters.getString("38", string.Empty);
        string goldclick = ev.Parameters.getString("39", string.Empty);
        string goldold = ev.Parameters.getString("40", string.Empty);
        GameObject gheclick = getGheFromName(uuidclick);
        GameObject gheol = getGheFromName(uuidnold);

        foreach (Player player in _arrPlayers)
        {

            if (player.uuid.Equals(uuidclick))
            {
                // The stored money string is parsed as a long and the gain as an int. For example,
                // "1000" plus "200" gives "1200".
                player.money = (Convert.ToInt64(player.money) + Convert.ToInt32(goldclick)).ToString();
               
                gheclick.GetComponent<playView>().player = player;

                gheclick.GetComponent<playView>().setTextChat("+" + Save.convertMoney(goldclick));
                if (gheclick != null)
                {
                    
                    GameObject gotext = gheclick.GetComponent<playView>().textChat;
                    gotext.GetComponent<UILabel>().color = new Color(255f / 255f, 0f / 255f, 0f / 255f);
                    gotext.transform.localPosition = new Vector3(gotext.transform.localPosition.x, 0f, 0f);
                    gotext.GetComponent<UILabel>().alpha = 0.5f;
                    TweenAlpha.Begin(gotext, 2f, 1f);

                    if (uuidclick.Equals(User.uuid))
                    {
                        // When the local user is involved, User.money follows the new balance.
                        User.money = player.money;
                        TweenPosition.Begin(gotext, 2f, new Vector3(gotext.transform.localPosition.x, 70f, 0f));
                    }
                    else
                    {
                        TweenPosition.Begin(gotext, 2f, new Vector3(gotext.transform.localPosition.x, 90f, 0f));
                    }             
                }
            }else if(player.uuid.Equals(uuidnold))
            {

                player.money = (Convert.ToInt64(player.money) - Convert.ToInt32(goldold)).ToString();
                gheol.GetComponent<playView>().player = player;
                gheol.GetComponent<playView>().setTextChat("-" + Save.convertMoney(goldold));
                if (gheol != null)
                {

                    GameObject gotext = gheol.GetComponent<playView>().textChat;
                    gotext.transform.localPosition = new Vector3(gotext.transform.localPosition.x, 0f, 0f);
                    gotext.GetComponent<UILabel>().color = new Color(255f / 255f, 194f / 255f, 0f / 255f);
                    gotext.GetComponent<UILabel>().alpha = 0.5f;
                    TweenAlpha.Begin(gotext, 2f, 1f);

                    if (uuidnold.Equals(User.uuid))
                    {
                        User.money = player.money;
                        TweenPosition.Begin(gotext, 2f, new Vector3(gotext.transform.localPosition.x, 70f, 0f));
                    }
                    else
                    {
                        TweenPosition.Begin(gotext, 2f, new Vector3(gotext.transform.localPosition.x, 90f, 0f));
                    }
                }

            }
        }
    }

    /// <summary>
    /// Starts an asynchronous load of the room scene and allows scene activation one frame later.
    /// </summary>
    IEnumerator loadCoroutine()
    {
        level = "SelectRoom";
        Debug.Log("Loading starts");			// Log it
        async = Application.LoadLevelAsync(level);	// Start an asynchronous operation to load the target level

        yield return 0;
        async.allowSceneActivation = true;            // now we allow to load the new scene
    }


    public void clickChat()
    {
        Util.Log("clickChat ");

        this.goChat.SetActive(true);
    }
    public void clickQuitGame()
    {
        Util.Log("click Quit Game ");
        this.goQuitGame.SetActive(true);
    }
    /// <summary>
    /// Swaps the quit panel for the confirmation panel.
    /// </summary>
    public void clickThoatHayKo()
    {
        this.goQuitGame.SetActive(false);
        goThoatHayKo.SetActive(true);
    }

    public void donothing()
    {
    }

    /// <summary>
    /// Unhooks the three socket handlers so the socket stops calling into this destroyed component.
    /// A new delegate removes the matching subscription because delegates are equal when target and
    /// method match.
    /// </summary>
    void OnDestroy()
    {

        Util.Log("ON DESTROY TIEN LEN");

        Util.Log("HUY BEN CUA CHU " + Application.loadedLevelName);
        if (goSocket != null)
        {
            goSocket.GetComponent<PelviRexSocket>().MyEventPluginMessage -= new PelviRexSocket.DelegatePluginMessageOnProcess(onPluginMessageEvent);
            goSocket.GetComponent<PelviRexSocket>().MyPrivateMessageEvent -= new PelviRexSocket.DelegatePrivateMessageEvent(onPrivateMessageEvent);
            goSocket.GetComponent<PelviRexSocket>().MyPublicMessageEvent -= new PelviRexSocket.DelegatePublicMessageEvent(onPublicMessageEvent);
        }
    }
}
