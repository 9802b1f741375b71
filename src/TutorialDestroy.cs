/*
 * A release more than 0.2 screen heights from the press destroys the tutorial; on a
 * 1080-pixel-high screen, that is over 216 pixels.
 */
using UnityEngine;

public class TutorialDestroy : MonoBehaviour {
	
	public Vector2 startPos;
	//simple touch script for destroying the tutorial swipe
	void Start () {
	
	}
	
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.Mouse0)) {startPos =Input.mousePosition;}
		if (Input.GetKeyUp(KeyCode.Mouse0) )
		{
			var distance = Vector2.Distance(Input.mousePosition,startPos)/Screen.height;
			if(distance>0.2f)Destroy(gameObject);
		}
	}
	
    public void destroyTutorial()
    {
        Destroy(gameObject);
    }
	
}
