/*
 * Scales the pop-up, fades it to transparent over 2.7 seconds, then destroys it, each step started
 * by the previous tween's oncomplete.
 */
using UnityEngine;

public class xtraPopUp : MonoBehaviour
{
	void Start ()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("scale", new Vector3(-2.4f,-1.4f,0.001f), "time",0.8f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete", "fadeOut"));
	
	}
	
	void fadeOut()
	{
		iTween.FadeTo(gameObject,iTween.Hash("alpha",0,"time",2.7f,"easetype",iTween.EaseType.easeInOutBack,"oncomplete","destroy"));
	}
	
	void destroy()
	{
		Destroy(gameObject);
	}
}
