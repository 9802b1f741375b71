using UnityEngine;

public class heyzapTest : MonoBehaviour {

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Three or more touches are detected, but nothing is done.
		if (Input.touchCount > 2 ) {
		}
	}
}
