/*
 * Drives a settings panel that is loaded lazily from a prefab and shared as a singleton. The panel
 * toggles sound, vibration and auto-invite and can open the help screen. Each flag lives in a
 * static field on Save and is mirrored in PlayerPrefs as "1" or "0". Every change redraws the
 * button's icon sprite and its check sprite. The instance property must run before setShow, hidden
 * or onClickSupport, because it is what creates and assigns the static panelSetting.
 */
using UnityEngine;
using System;

public class PelviRexSetting : MonoBehaviour {
	private static PelviRexSetting _instance;
	/// <summary>
	/// This is static so it is shared with the instance getter: it holds the instantiated prefab
	/// root, whose PelviRexSetting component becomes _instance.
	/// </summary>
	private static GameObject panelSetting ;
	public GameObject goBtnSound;
	public GameObject goBtnVibrate;
	public GameObject goBtnSupport;
	public GameObject goBtnAutoInvited;

	public PelviRexSetting(){      }
	// Use this for initialization
	void Start () {
		// The support button is hidden when User.charing is "0".
		if(User.charing.Equals("0")){
			goBtnSupport.SetActive(false);
		}
		// When the key exists, the Save flag is set from it. When the key is missing, "1" is
		// stored but the Save flag keeps its current value, so the first run shows whatever Save
		// starts with. The vibration and auto-invite blocks below follow the same rule.
		if (PlayerPrefs.HasKey ("settingSound")) {
			if(PlayerPrefs.GetString("settingSound").Equals("1")){
				Save.isSound = true;
			}else{
				Save.isSound = false;
			}
		} else {
			PlayerPrefs.SetString("settingSound","1");
			PlayerPrefs.Save ();
		}
		if (PlayerPrefs.HasKey ("settingvibration")) {
			if(PlayerPrefs.GetString("settingvibration").Equals("1")){
				Save.isVibrate = true;
			}else{
				Save.isVibrate = false;
			}
		} else {
			PlayerPrefs.SetString("settingvibration","1");
			PlayerPrefs.Save();
		}
		if (PlayerPrefs.HasKey ("settingAutoInvite")) {
			if(PlayerPrefs.GetString("settingAutoInvite").Equals("1")){
				Save.isAutoInvite = true;
			}else{
				Save.isAutoInvite = false;
			}
		} else {
			PlayerPrefs.SetString("settingAutoInvite","1");
			PlayerPrefs.Save();
		}
		// The button's first child shows the feature icon, and the button's normal sprite shows
		// the checkbox state.
		goBtnSound.transform.GetChild (0).GetComponent<UISprite> ().spriteName = Save.isSound ? "sound_on" : "sound_off" ;
		goBtnSound.GetComponent<UIButton> ().normalSprite = Save.isSound ? "pp_check_on": "pp_check_off";
		goBtnVibrate.transform.GetChild (0).GetComponent<UISprite> ().spriteName = Save.isVibrate ? "vibration_on" : "vibration_off" ;
		goBtnVibrate.GetComponent<UIButton> ().normalSprite = Save.isVibrate ? "pp_check_on": "pp_check_off";
		goBtnAutoInvited.transform.GetChild (0).GetComponent<UISprite> ().spriteName = Save.isAutoInvite ? "tudongmoichoi_on" : "tudongmoichoi_off" ;
		goBtnAutoInvited.GetComponent<UIButton> ().normalSprite = Save.isAutoInvite ? "pp_check_on": "pp_check_off";
	}

	public void onClickSound(){
		// Flip the flag first, then persist it and redraw both sprites from the new value, keeping
		// the three in step.
		Save.isSound = !Save.isSound;
		PlayerPrefs.SetString ("settingSound", Save.isSound ? "1" : "0");
		goBtnSound.transform.GetChild (0).GetComponent<UISprite> ().spriteName = Save.isSound ? "sound_on" : "sound_off" ;
		goBtnSound.GetComponent<UIButton> ().normalSprite = Save.isSound ? "pp_check_on": "pp_check_off";
	}
	public void onClickVibrate(){
		Save.isVibrate = !Save.isVibrate;
		PlayerPrefs.SetString ("settingvibration", Save.isVibrate ? "1" : "0");
		goBtnVibrate.transform.GetChild (0).GetComponent<UISprite> ().spriteName = Save.isVibrate ? "vibration_on" : "vibration_off" ;
		goBtnVibrate.GetComponent<UIButton> ().normalSprite = Save.isVibrate ? "pp_check_on": "pp_check_off";
	}
	
	public void onClickSupport(){
		// Hides the settings panel and hands the root of its current parent hierarchy to the help
		// screen.
		panelSetting.SetActive (false);
		Help.instance.setShow (panelSetting.transform.root.gameObject);
	}
	public void onClickAutoInvite(){
		Save.isAutoInvite = !Save.isAutoInvite;
		PlayerPrefs.SetString ("settingAutoInvite", Save.isAutoInvite ? "1" : "0");
		goBtnAutoInvited.transform.GetChild (0).GetComponent<UISprite> ().spriteName = Save.isAutoInvite ? "tudongmoichoi_on" : "tudongmoichoi_off" ;
		goBtnAutoInvited.GetComponent<UIButton> ().normalSprite = Save.isAutoInvite ? "pp_check_on": "pp_check_off";
	}

	public void setShow(GameObject goPa){
		// The panel is reparented under goPa and its local position and scale are reset. This
		// makes it appear centred and at natural size inside whatever panel it is shown from.
		panelSetting.transform.parent = goPa.transform ;
		panelSetting.transform.localPosition = new Vector3 (0f, 0f, 0f);
		panelSetting.transform.localScale = new Vector3 (1f , 1f , 1f);
		panelSetting.SetActive (true);
	}
	public void hidden(){
		panelSetting.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	}
	public void doNothing(){

	}
	public static PelviRexSetting instance
	{
		get
		{
			if( _instance == null )
			{
				// The first access loads "pf_setting" from Resources, keeps it hidden, and takes
				// its component as the singleton. Later accesses reuse it for as long as _instance
				// is not null.
				panelSetting = (GameObject)Instantiate(Resources.Load ("pf_setting"));
				panelSetting.SetActive (false);
				_instance = panelSetting.GetComponent<PelviRexSetting>();
			}
			return _instance;
		}
	}
}
