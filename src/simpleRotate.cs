using UnityEngine;

public class simpleRotate : MonoBehaviour {

	private Transform thisTrans;
	private Vector3 originalScle;
	
	public float speed;
	
	
	/// <summary>
	/// The collider stays off for 0.2 seconds after enabling, then returns with the scale captured
	/// at enable; speed is degrees per second about local Y.
	/// </summary>
	void OnEnable()
	{
		thisTrans = transform;
		GetComponent<Collider>().enabled=false;
		originalScle = thisTrans.localScale;
		Invoke("lateScaler",0.2f);
	}
	
	void lateScaler()
	{
		GetComponent<Collider>().enabled=true;
		thisTrans.localScale = originalScle;
	}
	
	// Update is called once per frame
	void Update () {
		
		thisTrans.Rotate(0,speed*Time.deltaTime,0);	
	}
}
