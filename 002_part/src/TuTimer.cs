/*
 * Counts down a duration set by Begin and, when it reaches zero or below, stops and raises
 * onFinish once with the leftover time and its GameObject.
 */
using UnityEngine;

public class TuTimer : MonoBehaviour {

	public delegate void Finish(float timeDiff,GameObject goParent);
	public event Finish onFinish;

	float timeStart;
	bool isStart;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isStart){
			timeStart = timeStart - Time.deltaTime;
			if(timeStart <= 0){
				isStart = false;
				if(onFinish != null)
					onFinish(timeStart,this.gameObject);
			}
		}
	}

	public void Begin(float time){
		timeStart = time;
		isStart = true;
	}

	/// <summary>
	/// Returns the TuTimer already on goadd and adds one only when none exists, so repeated calls
	/// share one countdown.
	/// </summary>
	public static TuTimer instance(GameObject goadd){
		
		TuTimer tu = goadd.GetComponent<TuTimer>();
		
		if (tu == null)
		{
			tu = goadd.AddComponent<TuTimer>();
		}
		return tu;
	}
}
