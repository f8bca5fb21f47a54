/*
 * Writes a message to the Unity console only while isDebug is true, which it is not by default.
 */
using UnityEngine;
using System;

public class Util
{
	public static bool isDebug = false;
	public static void Log(System.Object mes)
    {
        if (Util.isDebug)
            Debug.Log(mes.ToString());
    }

}
