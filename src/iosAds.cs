/*
 * Holds an iOS interstitial call that only writes a log message.
 */
using UnityEngine;

public class iosAds : MonoBehaviour {
	
	void  Start (){
	}
	static public void DisplayInterstial () {
		Debug.Log("ios interstialDisplay");
	}
}
