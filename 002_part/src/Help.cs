using UnityEngine;

/// <summary>
/// The support panel (hotline and email), made once from the prefab "pf_help" and shown on a screen.
/// </summary>
public class Help : MonoBehaviour {
	private static Help _instance;
	private static GameObject panelHelp ;
	public UILabel lbHotline;
	public UILabel lbEmail;

	public void setShow(GameObject goPa){
		panelHelp.transform.parent = goPa.transform ;
		panelHelp.transform.localPosition = new Vector3 (0f, 0f, 0f);
		panelHelp.transform.localScale = new Vector3 (1f , 1f , 1f);
		lbHotline.text = User.numberSupport;
		lbEmail.text = User.email;
		panelHelp.SetActive (true);
	}
	public static Help instance
	{
		get
		{
			if( _instance == null )
			{
				panelHelp = (GameObject)Instantiate(Resources.Load ("pf_help"));
				panelHelp.SetActive (false);
				_instance = panelHelp.GetComponent<Help>();
			}
			return _instance;
		}
	}
}
