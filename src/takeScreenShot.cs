/*
 * Persists across scenes. Pressing G sets a 640x1136 windowed resolution and saves a PNG named
 * with the resolution and a counter.
 */
using UnityEngine;

public class takeScreenShot : MonoBehaviour {
    string resolution;
    // Use this for initialization
    void Start () {
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.G)){
            Screen.SetResolution(640, 1136, false);
            resolution = string.Empty + Screen.width + "X" + Screen.height;
            Application.CaptureScreenshot("ScreenShot-"+resolution+"-" + PlayerPrefs.GetInt("number", 0) + ".png");
            // The counter is stored in PlayerPrefs, so file names keep counting up across
            // sessions.
            PlayerPrefs.SetInt("number", PlayerPrefs.GetInt("number", 0) + 1);
        }
	}
}
