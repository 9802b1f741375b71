using UnityEngine;

public class shakeCamera : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
		lastTime =0f;
	}
	
	/// <summary>
	/// Static, so every instance shares one cooldown: a shake happens at most once per two seconds,
	/// reset on Start.
	/// </summary>
	private static float lastTime=0;
	
	public void shakeCam()
	{
		if((Time.timeSinceLevelLoad-lastTime) >2f )
		{
			
			iTween.ShakePosition(gameObject,new Vector3(0.2f,0.1f,0f),0.9f);
			lastTime = Time.timeSinceLevelLoad;
			
		}

		
	}
	
	public void OnCollisionEnter()
	{
		shakeCam();
	}
}
