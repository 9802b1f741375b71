/*
 * Shows a full-screen ad once each time restartTex becomes enabled and re-arms when it is disabled
 * again; without restartTex it requests one ad at start and disables itself.
 */
using UnityEngine;

public class enableAd : MonoBehaviour {

	public GUITexture restartTex;
	private bool canAdbePresented = true;

	// Use this for initialization
	void Start () {
		if (restartTex == null)
		{
			admanagers.showFullAd();
			this.enabled = false;
		}
			
	}
	
	// Update is called once per frame
	void Update () {
		if (restartTex == null)
			return;
		if ((restartTex.enabled == true) && (canAdbePresented == true))
		{
			Debug.Log("ad manager showfullad");
			canAdbePresented = false;
			admanagers.showFullAd();
		}
		
		if ((canAdbePresented == false) && (restartTex.enabled == false))
		{
			canAdbePresented = true;
		}
	}
}
