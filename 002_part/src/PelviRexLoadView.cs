using UnityEngine;

/// <summary>
/// The loading overlay, made once from the prefab "PelviRexLoading" and moved onto each screen.
/// </summary>
public class PelviRexLoadView : MonoBehaviour {
	private static PelviRexLoadView _instance;
	private static GameObject panelLoading ;
	public UILabel lbText;

	public void showLoading(){
		panelLoading.SetActive (true);
	}
	public void hiddenLoading(){
		panelLoading.SetActive (false);
	}
	public void setText(string text){
		lbText.text = text;
	}
	public void addTo(GameObject goPa){
		panelLoading.transform.parent = goPa.transform ;
		panelLoading.transform.localPosition = new Vector3 (0f, 0f, 0f);
		panelLoading.transform.localScale = new Vector3 (1f , 1f , 1f);
	}
	public static PelviRexLoadView instance
	{
		get
		{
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
