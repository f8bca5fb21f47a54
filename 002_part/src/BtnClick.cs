using UnityEngine;

public class btnClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("call login");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Tints the UIWidget on this object and throws if there is none.
	/// </summary>
	void makeGreen(){
		GetComponent<UIWidget>().color = Color.green;
	}
	void makeRed(){
		GetComponent<UIWidget>().color = Color.red;
	}
}
