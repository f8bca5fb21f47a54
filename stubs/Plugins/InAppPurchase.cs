// Stand-in of Stan's Assets' in-app purchase managers (a billing service): it always answers unpaid.
using UnityEngine;

public class UM_InAppPurchaseManager
{
	public bool IsInited { get; private set; }

	public void Init()
	{
		IsInited = true;
		Debug.Log("billing stand-in: in-app purchases initialised");
	}
}
