/*
 * Shows a loading screen that fetches a JSON config, copies its server and contact values into the
 * static User fields, then fills a slider and switches to the Login scene. Start and reconnect
 * both request the config and hand it to WaitForRequest. On success, a timer raises valueLoad, and
 * Update mirrors it into the slider until it reaches 1. On failure, isDisConnect makes Update call
 * reconnect, which shows the alert and requests again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.Net;
using System;
using System.Timers;

public class Loadding : MonoBehaviour
{
    public GameObject slider;
    public GameObject goAlert;
	/// <summary>
	/// Returns true as soon as str holds any character of the set, which includes space and both
	/// quote kinds; an empty string gives false.
	/// </summary>
	public static bool HasSpecialCharacters (string str) {  
     string TestChar = "%!@#$%^&*()?/>.<,:;'\\|}]{[_~`+=-\" "; 
     char[] TestCharArr = TestChar.ToCharArray();  
     int index = str.IndexOfAny(TestCharArr); 
     if (index == (-1)) { 
         return false; 
     } else { 
         return true; 
     } 
    } 
	private bool grab;
	private float valueLoad = 0;
	private Timer _timer;
	private WebClient client;
	private bool isDisConnect = false;
	private bool isConnect = false;
	private bool isShowAlert = false;
	void Start ()
	{
        
        SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
		Util.Log("Application.platform  == .>> " + Application.platform);
		goAlert.SetActive(false);
		slider.GetComponent<UISlider>().value = 0;
		 
		var ip = "http://config.example/1/android2.json";

		WWW www = new WWW (ip);
		 
		 
		StartCoroutine(WaitForRequest(www));
        
        Save.isTraking = true;
	}
	/// <summary>
	/// Waits for the download, then reads ip, port, support, charing, email, mess and push from the
	/// JSON object.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
		
	 
        if (www.error == null)
        {
            Util.Log("WWW Ok!: " + www.text);
			// Stays set when the body can't be read, so Update asks for the config again.
			isDisConnect = true;
			isShowAlert = true;
			var jsonData = Json.Deserialize(www.text) as Dictionary<string, object>; 
			var ip = (string)jsonData["ip"];
			var port = (string)jsonData["port"];
			var support = (string)jsonData["support"];
			
			Util.Log("CHARING ON 1 : " +User.charing);
            String charing = (string)jsonData["charing"];
            String email = (string)jsonData["email"];
            
            Util.Log("CHARING ON 2 : " + charing);

            User.textThongBao = (String)jsonData["mess"];
			User.ipPushNotification =(String)jsonData["push"];;
			User.ip = ip;		
			// int.Parse throws on a non-numeric port; the exception ends the coroutine before
			// isDisConnect is cleared, so a retry follows.
			User.port = int.Parse(port);
			User.numberSupport = (string)support;
			User.charing = charing;
            Debug.Log("CHARING ON 3 : " + User.charing);
			User.email = email;
			isDisConnect = false;

			// Each 10 ms tick adds 0.01 to valueLoad, so about 100 ticks, nominally one second,
			// bring it to 1 and trigger push.
			_timer = new Timer(10);	
			_timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
			_timer.Enabled = true;
		}
        else
        {
            isDisConnect = true;
        }
    }
	private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e) {
     	valueLoad =  e.ProgressPercentage;
    }

	/// <summary>
	/// Parses a WebClient string download the same way as WaitForRequest, without the mess and push
	/// fields; a null result or any exception sets isDisConnect, and the handler then removes
	/// itself from client.
	/// </summary>
	private void Completed(object sender, DownloadStringCompletedEventArgs e) {
		try{
				
		  if(e.Result!=null){
		  		Debug.Log("RUN Result != null ");
				isDisConnect = false;
				isShowAlert = true;
				var jsonData = Json.Deserialize(e.Result) as Dictionary<string, object>;
				var ip = (string)jsonData["ip"];
				var port = (string)jsonData["port"];
				var support = (string)jsonData["support"];
				
				Util.Log("CHARING ON 1 : " +User.charing);
	            String charing = (string)jsonData["charing"];
	            String email = (string)jsonData["email"];
	            
	            Util.Log("CHARING ON 2 : " + charing);
	            
	           
				User.ip = ip;		
				User.port = int.Parse(port);
				User.numberSupport = (string)support;
				User.charing = charing;
	            Debug.Log("CHARING ON 3 : " + User.charing);
				User.email = email;
				_timer = new Timer(10);	
				_timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
				_timer.Enabled = true;
				
		  }else{
			Debug.Log("ERERESULT NULL");	
			isDisConnect = true;
		  }
			
		}catch(Exception){
			isDisConnect = true;
        }
		Debug.Log("RUN COMPLETTE ");
		client.DownloadStringCompleted -= Completed;
 }
	/// <summary>
	/// Shows the alert, resets the slider and repeats the request made in Start.
	/// </summary>
	private void reconnect(){
		goAlert.SetActive(true);
		slider.GetComponent<UISlider>().value = 0;
		var url = "http://config.example/1/android2.json";	
		WWW www = new WWW (url);
		
		StartCoroutine(WaitForRequest(www));
		
	}
	
	private void _timer_Elapsed(object sender, ElapsedEventArgs e)
	{
		valueLoad +=0.01f;
	}
	 
	void OnPostRender()
	{
		// Copies the full rendered frame into User.screenOld once per push, then clears the flag.
		if (grab) {
			User.screenOld = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			User.screenOld.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			User.screenOld.Apply();
			grab = false;
		}
	}
	public bool isLoaded = false;
	public void push()
	{
		grab = true;
		// grab is set first so the next post-render capture can store the current screen.
		Application.LoadLevel ("Login");
		isLoaded = true;
	}
	float aa = 0;
	void Update ()
	{
		aa += Time.deltaTime;
		if(aa > 2){
			
		}
		// Set by WaitForRequest once a response arrives; hides the alert that reconnect showed.
		if(isShowAlert){
			isShowAlert = false;
			goAlert.SetActive(false);	
		}
		if(valueLoad!=0){
			slider.GetComponent<UISlider>().value = valueLoad;	
		}
		// isLoaded keeps push and the timer shutdown to a single call once the bar is full.
		if(valueLoad >= 1 && !isLoaded){

			push();
			_timer.Enabled = false;	
			isLoaded = true;
		}
		if(isDisConnect){
			isDisConnect = false;
			reconnect();
		}else{
			
		}
	}
	public void tess(){
		
	}
	
}
