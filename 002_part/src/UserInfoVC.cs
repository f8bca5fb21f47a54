/*
 * Popup that shows a player's name and formatted money. The instance property lazily creates one
 * persistent, hidden copy from the pf_User resource. setShow reparents that copy under a given
 * object, resets its scale and position, and shows it. Assigning playerValue fills the labels, or
 * hides the popup when the value is null.
 */
using UnityEngine;

public class UserInfoVC : MonoBehaviour {

	private static UserInfoVC _instance;
	private static GameObject panelUserVC;

	public UILabel lblName;
	public UILabel lblMoney;
	public UILabel lblLevel;
	public UILabel lblVip;

	public UISprite progressLevel;
	public UISprite progressVip;
	public UILabel lb_percentLevel;
	public UILabel lb_percentVip;

    private Player _playerValue;

	// Use this for initialization
	void Start () {
		 
	}

	public static UserInfoVC instance{
		get{
            if (_instance == null)
            {
                // The prefab is loaded only on first access. DontDestroyOnLoad keeps it across
                // scene loads, and it starts inactive so nothing appears until setShow.
                panelUserVC = (GameObject)GameObject.Instantiate(Resources.Load("pf_User"));
                DontDestroyOnLoad(panelUserVC);
                _instance = panelUserVC.GetComponent<UserInfoVC>();
                panelUserVC.SetActive(false);
            }
			return _instance;
		}
	}

    public Player playerValue
    {
        get
        {
            return _playerValue;
        }
        set
        {
            _playerValue = value;
            if (_playerValue != null)
            {
                lblName.text = playerValue.userName;
                lblMoney.text =  GameInfo.convertMoney(""+playerValue.money); 
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }

	public void setShow(GameObject go){
		this.gameObject.transform.parent = go.transform;
		this.gameObject.transform.localScale = new Vector3(1,1,1);
		this.gameObject.transform.localPosition = new Vector3(0,0,0);
		this.gameObject.SetActive(true);
	}
}
