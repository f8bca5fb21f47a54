/*
 * Drives one seat at a card table. Assigning player either fills or empties the seat, and
 * GameInfo.name_plugin_select adds poker-only bet, hand-rank and card displays. Chat and
 * setTextMauBinh messages stay up for six seconds on a shared timer that Update clears. Start
 * builds a countdown overlay from the TapProgress resource over the avatar and stores it in
 * goTuRound. Tapping the seat opens user info for an occupied seat, or else invites or sits down.
 */
using UnityEngine;
using Electrotank.Electroserver5.Api;
using System;
using System.Globalization;
using Random=UnityEngine.Random;

public class playView : MonoBehaviour {
    /// <summary>
    /// mTimer is the seconds left before chat text clears, and mDem says whether that countdown
    /// runs. Both setTextChat and setTextMauBinh reset it to 6, so a newer message extends the
    /// older one.
    /// </summary>
    private float mTimer = 0;
    private bool mDem = false;
    public UILabel username;
    public UILabel money;
    public GameObject textChat;
    public UILabel gameState;
    public GameObject rankOfHand;
    public GameObject goMoneyBet;
    public UISprite avatar;
    public GameObject imgOwner = null;
    public GameObject _imgBanker;
    public GameObject goCardConLai;
    public GameObject goTuRound;
    public GameObject forView;
    public GameObject goMoiChoi;
    public GameObject bg_ghe;

    public GameObject goPhomCatch;
    public GameObject goPhomDrop;
    public GameObject goOnHandCardView;
    public GameObject lblMoneyCuoc;
    public GameObject lblDiem;
    public int moneyLostTemp = 0;

    public GameObject popupUserInfo;
    public int slotIndex;
    public GameObject goCardPoker;
    public GameObject goTapChat;
    public GameObject goPosition;

    private Player _player;
	
	public void setTextMoney(String moneyStr){
		money.text = Save.convertMoney(moneyStr);
	}
	
	public void setPlayerGameState(String message){
		gameState.GetComponent<UILabel>().text = message;
	}
	
	public void updateTien(){
	}
	
	/// <summary>
	/// Returns an empty string unchanged and otherwise groups thousands with commas, so 1234567
	/// becomes "1,234,567". Text that isn't an integer makes Convert.ToInt64 throw.
	/// </summary>
	private String convertMoney(String value){
		if(value.Equals(String.Empty))
			return value;
		{
			String money = Convert.ToInt64(value).ToString("0,0",CultureInfo.InvariantCulture);
			
			// @Fix bug kieu tien nhu la: 90,0
			if(money.Length == 2)
			{
				// The "0,0" format always writes at least two digits, so 5 first becomes "05".
				// Parsing that back to int drops the zero and gives "5".
				money = Convert.ToInt32(money)+String.Empty;
			}
			
			return money;
		}
	}

    /// <summary>
    /// Common setup runs first and the plugin branches run after it. For LobbyPockerPlugin this
    /// means the money label is overwritten with moneyUseInGame, and the owner marker is hidden
    /// even when isOwner showed it.
    /// </summary>
    public Player player
    {
        get
        {
            return _player;
        }
        set
        {
            _player = value;
            if (_player != null)
            {

                forView.SetActive(true);
                username.text = player.userName;
                money.text = Save.convertMoney(player.money);
                // The collider is enabled only when this seat object has a BoxCollider.
                if (gameObject.GetComponent<BoxCollider>())
                {
                    gameObject.GetComponent<BoxCollider>().enabled = true;
                }
                if (GameInfo.name_plugin_select.Equals("LobbyPockerPlugin"))
                {
                    money.text = Save.convertMoney(player.moneyUseInGame);
                }
                textChat.GetComponent<UILabel>().text = "";
                // Depth 1000 draws the chat text over lower-depth widgets, and the alpha reset
                // makes it fully visible again.
                textChat.GetComponent<UILabel>().depth = 1000;
                textChat.GetComponent<UILabel>().alpha = 1;
                // goMoiChoi is optional. When it is set, filling the seat hides it and shows the
                // chair background.
                if (goMoiChoi)
                {
                    goMoiChoi.SetActive(false);
                    bg_ghe.SetActive(true);
                }
                // check owner
                if (player.isOwner)
                {
                    imgOwner.SetActive(true);
                }
                else
                {
                    imgOwner.SetActive(false);
                }
                // check plugin
                if (GameInfo.name_plugin_select.Equals("LobbyChinesePokerPlugin"))
                {
                    rankOfHand.SetActive(false);
                    rankOfHand.transform.GetChild(0).GetComponent<UILabel>().text = "";
                }
                if (GameInfo.name_plugin_select.Equals("LobbyPockerPlugin"))
                {
                    gameObject.SetActive(true);

                    gameState.text = "";
                    rankOfHand.SetActive(false);
                    rankOfHand.transform.GetChild(0).GetComponent<UILabel>().text = "";

                    // A bet chip appears only when moneyBetPoker is neither empty nor "0".
                    if (!(player.moneyBetPoker.Equals("") || player.moneyBetPoker.Equals("0")))
                    {
                        goMoneyBet.SetActive(true);
                        goMoneyBet.transform.GetChild(0).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(player.moneyBetPoker);
                    }

                    if (player.isHaveCardPoker)
                    {
                        // Two fixed values are handed to the card view. They are inserted only
                        // while GameInfo.gameState equals the in-play text.
                        int[] cards = new int[] { 100, 200 };
                        goCardPoker.GetComponent<TUPhom>()._isBaCay = true;

                        if (GameInfo.gameState.Equals("Bàn đang chơi."))
                        {
                            goCardPoker.GetComponent<TUPhom>().insertNumberFromOtherPoker(cards, goOnHandCardView.transform.localPosition);
                        }
                    }

                    Util.Log("GAME STATE == " + player.stringState);
                    // The single & evaluates both comparisons. Any stringState other than empty or
                    // "0" replaces the shown name.
                    if (!player.stringState.Equals("") & !player.stringState.Equals("0"))
                    {
                        username.text = player.stringState;
                    }

                    imgOwner.SetActive(false);
                }
                // _imgBanker is optional and mirrors isBanker only when it is assigned.
                if (_imgBanker)
				{
					if (player.isBanker)
					{ 
						_imgBanker.SetActive (true);
					} 
					else
					{
						_imgBanker.SetActive(false);
					}
				}
            }
            else
            {
			    // Empty seat: markers and the info group are hidden. For poker, the rank, bet chip
			    // and card views are cleared and the invite marker shows. Other plugins show the
			    // invite marker and hide the chair background when goMoiChoi exists.
			    if (_imgBanker){
				    _imgBanker.SetActive(false);
			 	}
                imgOwner.SetActive(false);
                forView.SetActive(false);
                // check plugin
                if (GameInfo.name_plugin_select.Equals("LobbyChinesePokerPlugin"))
                {
                    rankOfHand.SetActive(false);
                    rankOfHand.transform.GetChild(0).GetComponent<UILabel>().text = "";
                }
                if (GameInfo.name_plugin_select.Equals("LobbyPockerPlugin"))
                {
                    gameState.text = "";
                    rankOfHand.SetActive(false);
                    rankOfHand.transform.GetChild(0).GetComponent<UILabel>().text = "";

                    goMoneyBet.SetActive(false);
                    goMoneyBet.transform.GetChild(0).GetComponent<UILabel>().text = "";
                    goMoiChoi.SetActive(true);

                    goCardPoker.GetComponent<TUPhom>().clearTuPhom();
                    // The on-hand view named ListCardMe is kept; any other seat's on-hand cards
                    // are cleared.
                    if (goOnHandCardView.name.Equals("ListCardMe") == false)
                    {
                        goOnHandCardView.GetComponent<TUPhom>().clearTuPhom();
                    }
                }
                else if (goMoiChoi != null)
                {
                    goMoiChoi.SetActive(true);
                    bg_ghe.SetActive(false);
                }
            }
        }
    }

    public void setRankOfHand(String message)
    {
        // Empty text is ignored and any earlier rank stays visible; hideRankOfHand clears it.
        if(!message.Equals(""))
        {
            rankOfHand.SetActive(true);
            rankOfHand.transform.GetChild(0).GetComponent<UILabel>().text = message;
        }
    }

    public void hideRankOfHand()
    {
        rankOfHand.SetActive(false);
        rankOfHand.transform.GetChild(0).GetComponent<UILabel>().text = "";
    }

    public void setTextChat(String message)
    {
        if (!message.Equals(""))
        {
            // Update clears this text six seconds later unless another message restarts the timer.
            textChat.GetComponent<UILabel>().text = message;
            mTimer = 6f;
            mDem = true;
        }
    }

    public void setTextMauBinh(String message)
    {
        if (!message.Equals(""))
        {
            // This uses the same timer as chat, but Update clears this label only under
            // LobbyChinesePokerPlugin.
            lblMoneyCuoc.GetComponent<UILabel>().text = message;
            mTimer = 6f;
            mDem = true;
        }
    }

    public void setGameState(string message)
    {
        username.text = message;
    }
    public void setMoneybet(string money)
    {
        // The single | evaluates both tests. "0" or empty hides the chip; any other amount shows
        // formatted by GameInfo.convertMoneyNum.
        if (money.Equals("0") | money.Equals(""))
        {
            goMoneyBet.SetActive(false);
        }
        else{
            goMoneyBet.SetActive(true);
            goMoneyBet.transform.GetChild(0).GetComponent<UILabel>().text = GameInfo.convertMoneyNum(money);
        }
    }
    public void hideMoneybet()
    {
        goMoneyBet.SetActive(false);
    }
    public void clickUserInfo()
    {
        // An occupied seat opens the info popup at local origin with this player.
        if (_player != null)
        {
            popupUserInfo.SetActive(true);
            popupUserInfo.GetComponent<UserInfoVC>().playerValue = _player;
            popupUserInfo.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (GameInfo.name_plugin_select.Equals("LobbyPockerPlugin"))
        {
            // player is already null here, so only goMoiChoi's active state chooses between
            // inviting and asking the root PockerVC to sit at slotIndex.
            if (player == null && !goMoiChoi.activeSelf)
            {
                onclickInvite();
            }
            else
            {
                gameObject.transform.root.GetComponent<PockerVC>().clickSitDown(slotIndex);
                Debug.Log("slot " + slotIndex);
            }
        }
        else
        {
            onclickInvite();
        }
    }

    public void onclickInvite()
    {
        Debug.Log("===== onclickInvite" + transform.root.name);
        // The invite list is shown under this seat's root object.
        DanhSachMoiChoi.instance.setShow(transform.root.gameObject);
    }

    void Start()
    {
        GameObject goProgressBar = (GameObject)GameObject.Instantiate(Resources.Load("TapProgress"));
        this.username.overflowMethod = UILabel.Overflow.ClampContent;
        this.username.height = 30;

        goProgressBar.transform.parent = base.gameObject.GetComponent<playView>().avatar.GetComponent<UISprite>().transform;
        // The overlay is first sized 2 units smaller than the avatar, drawn one depth above it and
        // inverted; a 100 by 100 avatar gives 98 by 98.
        goProgressBar.GetComponent<UISprite>().height = base.gameObject.GetComponent<playView>().avatar.GetComponent<UISprite>().height - 2;

        goProgressBar.GetComponent<UISprite>().width = base.gameObject.GetComponent<playView>().avatar.GetComponent<UISprite>().width - 2;
        goProgressBar.GetComponent<UISprite>().depth = base.gameObject.GetComponent<playView>().avatar.GetComponent<UISprite>().depth + 1;

        goProgressBar.GetComponent<UISprite>().invert = true;
        goProgressBar.transform.localScale = new Vector3(1, 1, 1);

        if (this.gameObject.name.Equals("Ghe1") && !GameInfo.name_plugin_select.Equals("LobbyPockerPlugin"))
        {
            goProgressBar.GetComponent<UISprite>().spriteName = "gp_process_time";
            goProgressBar.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            goProgressBar.GetComponent<UISprite>().spriteName = "gp_process_time";
            goProgressBar.transform.localPosition = new Vector3(0, 0, 0);
        }
        // Xu ly trong box user phom
        if (GameInfo.name_plugin_select.Equals("LobbyPockerPlugin"))
        {
            // For LobbyPockerPlugin the overlay shrinks to 7 units smaller, so 100 by 100 gives 93
            // by 93, and shifts to (-3, 4).
            goProgressBar.transform.parent = avatar.GetComponent<UISprite>().transform;
            goProgressBar.GetComponent<UISprite>().height = avatar.GetComponent<UISprite>().height - 7;
            goProgressBar.GetComponent<UISprite>().width = avatar.GetComponent<UISprite>().width - 7;

            goProgressBar.GetComponent<UISprite>().depth = avatar.GetComponent<UISprite>().depth + 1;
            goProgressBar.transform.localPosition = new Vector3(-3, 4, 0);
            goProgressBar.transform.localScale = new Vector3(1, 1, 1);
        }
        // The new overlay replaces whatever goTuRound held before.
        goTuRound = goProgressBar;
    }

    public void activeGhe(bool isActive)
    {
    }
    
    void Update(){
        if(mDem){
            mTimer -= Time.deltaTime;
            // Once the six seconds run out, chat text clears (and lblMoneyCuoc for
            // LobbyChinesePokerPlugin), and counting stops until the next message.
            if (mTimer <= 0)
            {
                    textChat.GetComponent<UILabel>().text = "";
                    if (GameInfo.name_plugin_select.Equals("LobbyChinesePokerPlugin"))
                    {
                        lblMoneyCuoc.GetComponent<UILabel>().text = "";

                    }
                    mDem = false;
            }
        }
    }
}
