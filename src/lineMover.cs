using UnityEngine;

public class lineMover : MonoBehaviour {

	public Transform[] targets;
	public float speed;
	private int targetIndex;
	// Use this for initialization
	void Start () {
	
		
		// The "time" value is speed, so speed is a duration in seconds per leg, and larger values
		// move more slowly.
		iTween.MoveTo(gameObject,iTween.Hash("name","line"+gameObject.GetHashCode(),"position",targets[targetIndex].position,"time",speed,"oncomplete","changeTarget","easetype",iTween.EaseType.linear));
		
		foreach(Transform each in targets)
		{
			each.renderer.enabled=false;
		}
		
	}
	
	void changeTarget()
	{
		// After the last target the index wraps to 0, so the object loops through targets.
		targetIndex++;
		if(targetIndex>targets.Length-1) targetIndex=0;
		StartCoroutine("Start");
	}
	
}
