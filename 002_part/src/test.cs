using UnityEngine;
using Electrotank.Electroserver5.Core;
using Electrotank.Electroserver5.Api;
using System.Text;
using System.Security.Cryptography;
using System;

public class test : MonoBehaviour {

	public GameObject mePhom;
	public GameObject youPhom;
	public GameObject btnMove;
	public GameObject testPos;
	ElectroServer eser = new ElectroServer();

	/// <summary>
	/// Uppercase hex MD5 of the UTF-8 bytes with dashes between bytes, 47 characters for 16 bytes.
	/// </summary>
	public static string encryptData(string data)
	{
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] encodedBytes;
		UTF8Encoding utf8Coding = new UTF8Encoding();
		encodedBytes = md5.ComputeHash(utf8Coding.GetBytes(data));
		
		return BitConverter.ToString(encodedBytes);
	}
	
	/// <summary>
	/// Lowercase hex MD5 without separators, 32 characters. Its format differs from encryptData, so
	/// the two outputs never compare equal.
	/// </summary>
	private static string GetMd5Hash(string input) {

		MD5 md5Hash = MD5.Create();
		// Convert the input string to a byte array and compute the hash.
		byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
		
		// Create a new Stringbuilder to collect the bytes
		// and create a string.
		StringBuilder sBuilder = new StringBuilder();
		
		// Loop through each byte of the hashed data 
		// and format each one as a hexadecimal string.
		for (int i = 0; i < data.Length; i++)
		{
			sBuilder.Append(data[i].ToString("x2"));
		}
		return sBuilder.ToString();
	}

	private void addCard(){

	}

	void Start () {
	}
	
	void onPluginMessageEvent(PluginMessageEvent ev){
		Debug.Log("pluinname "+ev.PluginName);
	}

	/// <summary>
	/// On success sends a login carrying a "zoneInfo" user variable with pid "0". A failure is only
	/// logged.
	/// </summary>
	void onConnectResquonse(ConnectionResponse e){
		if(e.Successful){
			Debug.Log("connect success "+e.Successful);
			LoginRequest req = new LoginRequest();
			req.UserName = "demo_user";
			req.Password = GetMd5Hash("PASSWORD_PLACEHOLDER");
			EsObject eo = new EsObject();
			eo.setString("pid","0");
			System.Collections.Generic.Dictionary<string, EsObject> userVariables = new System.Collections.Generic.Dictionary<string, EsObject>();
			userVariables.Add("zoneInfo",eo);
			req.UserVariables = userVariables;
			Debug.Log("md5 "+GetMd5Hash("123"));
			eser.Engine.Send(req);
		}else{
			Debug.Log("connect fail ");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Deals a fixed 13-card array into mePhom.
	/// </summary>
	public void makeGreen(){
		int[] arr = new int[]{1,2,3,6,43,26,24,15,16,17,58,49,10};
        mePhom.GetComponent<TUPhom>().arrNumberCards = arr;
		mePhom.GetComponent<TUPhom>().dealCard();
	}
	/// <summary>
	/// Removes the listed cards from mePhom's view and adds the same card objects to youPhom.
	/// </summary>
	public void makeRed(){
		int[] arr = new int[]{6, 3,2,1};

		System.Collections.Generic.List<GameObject> listCard = mePhom.GetComponent<TUPhom>().getListCardRemove(arr);
		youPhom.GetComponent<TUPhom>().addArrCardViewNew(listCard,true);
	}
}
