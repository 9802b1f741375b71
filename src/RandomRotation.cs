using UnityEngine;

public class RandomRotation : MonoBehaviour {
	
	//rotates the object by a random multiple of 45 degrees on start
	//and counts how many instances have started
	
	private static  int count=1;
	
	void Start () {
		// Random.Range(1,5) returns 1 to 4, so the rotation is 45, 90, 135 or 180 degrees.
		transform.Rotate(0,0,Random.Range(1,5)*45);
		count++;
	}
	
}
