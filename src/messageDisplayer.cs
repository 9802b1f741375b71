using UnityEngine;
using System.Collections;

//this script displays some message using transform.position and iTweens
//we call it a slider animation

public class messageDisplayer : MonoBehaviour {

	public Transform sliderParent;
	
	public TextMesh messageDisplayerTextMesh;
	public TextMesh messageDisplayerShadowTextMesh;
	
	public static string message;
	public Vector3 tweenStartPosition;
	public Vector3 tweenEndPosition;
	public Vector3 tweenShowPosition;
	
	
	//all it does is show and hide itself at the proper location for given wait time
	//called from gameController when the ball velocity or an xtra ball message is generated
	void OnEnable()
	{
		StartCoroutine("playTweenAnim");
	}
	
	/// <summary>
	/// The message is read from the static field each time the object is enabled, so it must be set
	/// before the enable.
	/// </summary>
	IEnumerator playTweenAnim ()
	{
		messageDisplayerTextMesh.text=message;
		messageDisplayerShadowTextMesh.text=message;
		sliderParent.localPosition=tweenStartPosition;
		
		yield return new WaitForSeconds(0.2f);
		
		// The message slides in after 0.2 seconds, stays on screen for about 2 seconds, slides
		// out, and then the object turns itself off.
		iTween.MoveTo(sliderParent.gameObject,iTween.Hash("position",tweenShowPosition,"ignoretimescale", true,"time",0.5f,"easetype",iTween.EaseType.easeInBack,"islocal",true));
		yield return new WaitForSeconds(2f);
		iTween.MoveTo(sliderParent.gameObject,iTween.Hash("position",tweenEndPosition,"ignoretimescale", true,"time",0.2f,"easetype",iTween.EaseType.easeInOutBack,"islocal",true));
		yield return new WaitForSeconds(1f);
		
		// Turning the object off means the next SetActive(true) plays the animation again.
		gameObject.SetActive(false);
	}
}
