/*
 * Fills the user info labels once in Start from the static User values, and nothing refreshes them
 * afterwards. The level and VIP bars show ratios: for example, exp 250 of expArchive 1000 shows
 * "250/1000" and a bar filled to a quarter.
 */
using UnityEngine;

public class UserInformation : MonoBehaviour 
{
    public UILabel lb_username;
    public UILabel lb_money;
    public UILabel lb_Level;
    public UILabel lb_Vip;
    public UILabel lb_percentLevel;
    public UILabel lb_percentVip;
    public UISprite sp_level;
    public UISprite sp_vip;
	// Use this for initialization
	void Start ()
    {
        lb_username.text = User.userName;
        lb_money.text = GameInfo.convertMoney(User.money);
        lb_Level.text = User.level.ToString();
        lb_Vip.text = User.vip.ToString();
        lb_percentLevel.text = User.exp.ToString() + "/" + User.expArchive.ToString();
        lb_percentVip.text = User.point.ToString() + "/" + User.pointArchive.ToString();
        // A zero expArchive or pointArchive makes the float division give infinity or NaN instead
        // of throwing.
        sp_level.fillAmount = (float)User.exp / (float)User.expArchive;
        sp_vip.fillAmount = (float)User.point / (float)User.pointArchive;
	}
    void Update()
    {

    }
}
