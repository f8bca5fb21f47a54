/*
 * Lets a popup close itself through PopupEffects.ZoomInPop, but only while its x scale is exactly
 * 1, so calls made mid-tween do nothing.
 */
using UnityEngine;

public class PopupScript : MonoBehaviour 
{
	void Start () 
	{

	}

	void Update () 
	{
	
	}

	public void HiddenSelf()
	{
		if(gameObject.transform.localScale.x == 1.0f)
		{
            PopupEffects.ZoomInPop(gameObject);
		}	
	}
}
