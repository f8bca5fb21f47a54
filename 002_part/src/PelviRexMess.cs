using UnityEngine;

/// <summary>
/// The message box, made once from the prefab "pf_mess" and moved onto each screen.
/// </summary>
public class PelviRexMess : MonoBehaviour {
	private static PelviRexMess _instance;
	private static GameObject panelMess ;
	public UILabel lbText;

	public void setText(string text){
		lbText.text = text;
		gameObject.SetActive (true);
	}
	public void addTo(GameObject goPa){
		transform.parent = goPa.transform ;
		transform.localPosition = new Vector3 (0f, 0f, 0f);
		transform.localScale = new Vector3 (1f , 1f , 1f);
	}
	public static PelviRexMess instance
	{
		get
		{
			if( _instance == null )
			{
				panelMess = (GameObject)Instantiate(Resources.Load ("pf_mess"));
				panelMess.SetActive (false);
				_instance = panelMess.GetComponent<PelviRexMess>();
			}
			return _instance;
		}
	}
}
