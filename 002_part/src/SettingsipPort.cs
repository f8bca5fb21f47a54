/*
 * Static fields shared by all instances, plus an instance status string.
 */
using UnityEngine;

public class SettingsipPort : MonoBehaviour {
	public static bool manualIpPort = false;
	private string statusManual = "OFF";
	public static string ipToEdit = string.Empty;
}
