/*
 * Static state shared across scenes: sound and vibration flags, last scene, notice text, web
 * address, room flags, plus money-formatting and input-check helpers.
 */
using UnityEngine;
using System;
using System.Globalization;


public class Save
{
    public static string provider = Constant.codeViettel;
	
    // app attributes
    public static bool isSound = true;
    public static bool isVibrate = true;
    public static string lastScene = "SelectZone";
	public static bool isBack = false;
	public static bool m_isHiddenBuyGold = false;
	public static bool isXocDia = false;
	public static bool isTraking = false;
	public static bool isRegisterAccount = false;
	public static bool isAutoInvite = true;
    // data
    public static string strNotify = "";
    public static string strBonusFirstLogin = "";
    public static string strNotifyPush = "";
    
	public static string urlWeb=Constant.urlwebNews;
	
	public static long moneyBeforeInGame = 0;
	public static bool isInRoom = false;
	public static bool isQuitGame = false;
	
	public static string convertMoney(string value)
	{
		if(!value.Equals(""))
		{
			// The "0,0" format adds thousands separators with invariant commas but pads to two
			// digits, so "5" becomes "05" while "1234567" becomes "1,234,567"; a non-numeric
			// string throws here.
			string s =Convert.ToInt64(value).ToString("0,0", CultureInfo.InvariantCulture);
			// Converts the padded two-character result back through int, so "05" becomes "5"; "12"
			// stays "12".
			if(s.Length == 2)
				s = Convert.ToInt32(s) +"";
			
			return s + " V";
		}
		// An empty string comes back unchanged, with no " V" suffix; a null value throws at the
		// Equals call.
		return value;
	}
	
	public static bool HasSpecialCharacters(string str) 
	{
		// The set includes punctuation, the double quote and the space, so any blank in the input
		// makes this return true.
		string specialCharacters = @"%!@#$%^&*()?/>.<,:;'\|}]{[_~`+=-" + "\"" + " ";
		
		char[] specialCharactersArray = specialCharacters.ToCharArray();
		
		int index = str.IndexOfAny(specialCharactersArray);
		
		//-1 means unfound , everything else means found
		if (index == -1)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
}
