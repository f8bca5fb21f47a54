/*
 * A loading overlay kept as one lazily made instance: the first use of instance loads the
 * "PelviRexLoading" prefab, hidden; addTo moves it under a screen at zero offset and unit scale;
 * showLoading and hiddenLoading switch it on and off.
 */
using UnityEngine;

/// <summary>
/// The loading overlay, made once from the prefab "PelviRexLoading" and moved onto each screen.
/// </summary>
public class PelviRexLoadView : MonoBehaviour {
	private static PelviRexLoadView _instance;
	private static GameObject panelLoading ;
	public UILabel lbText;

	public void showLoading(){
		gameObject.SetActive (true);
	}
	public void hiddenLoading(){
		gameObject.SetActive (false);
	}
	public void setText(string text){
		lbText.text = text;
	}
	public void addTo(GameObject goPa){
		transform.parent = goPa.transform ;
		transform.localPosition = new Vector3 (0f, 0f, 0f);
		transform.localScale = new Vector3 (1f , 1f , 1f);
	}
	public static PelviRexLoadView instance
	{
		get
		{
			// Unity's == also treats a destroyed overlay as null, so a new one is made then.
			if( _instance == null )
			{
				panelLoading = (GameObject)Instantiate(Resources.Load ("PelviRexLoading"));
				panelLoading.SetActive (false);
				_instance = panelLoading.GetComponent<PelviRexLoadView>();
			}
			return _instance;
		}
	}
}
