using UnityEngine;

/// <summary>
/// The root script of the Pocker scene: a seat's click sits the user down at that slot.
/// </summary>
public class PockerVC : MonoBehaviour {
	public void clickSitDown(int slotIndex){
		GameObject.Find ("PelviRexSocket").GetComponent<PelviRexSocket> ().sendEsMess (PelviRexBussinessMessage.sitDown (GameInfo.zoneID, GameInfo.roomID, slotIndex));
	}
}
