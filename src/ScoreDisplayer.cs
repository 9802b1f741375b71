using UnityEngine;
using System;

/// <summary>
/// The ball and point counts are static, so they carry over between scenes until
/// GameController.Start resets them.
/// </summary>
public class ScoreDisplayer : MonoBehaviour {
	
	public TextMesh ballCountTextMesh;
	public TextMesh pointsCountTextMesh;
	
	public static int ballsLeftCount;
	public static int pointsGainedCount=0;
	
	public Vector3 showAtPosition;
	public Vector3 hideAtPosition;
	
	//sets the initial position of score object just outside the screen
	void OnEnable()
	{
		// This raises the card 2 units each time the object is enabled, before it tweens into
		// place.
		transform.Translate(0,2,0);
	}
	
	public void Start()
	{
		showIngameScore();
	}
	
	
	//tweens to the score board top left side 
	public void showIngameScore()
	{
		
		// ignoretimescale lets the tween play while the game is paused with a time scale of 0.
		iTween.MoveTo(gameObject,iTween.Hash("position",showAtPosition,"ignoretimescale", true,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"delay",0.5f));
		
	}
	
	// handles any change in points via message from game controller
	public void ShowChangedPoints()
	{
		// Concatenating with an empty string turns the int into text.
		pointsCountTextMesh.text = String.Empty+pointsGainedCount;

		iTween.PunchScale(pointsCountTextMesh.gameObject, iTween.Hash ("amount",new Vector3(0.1f,0.1f,0.1f),"time",0.8f,"ignoretimescale", true));
	}
	
	// handles any change in ball count  via message from game controller
	public void ShowChangedBallCount()
	{
		ballCountTextMesh.text = String.Empty+ballsLeftCount;

		iTween.PunchScale(ballCountTextMesh.gameObject, iTween.Hash ("amount",new Vector3(0.1f,0.1f,0.1f),"time",0.8f,"ignoretimescale", true));
	}
	
	// hides the score board from top left to outside the screen.
	//sent by UIControl when the pause menu or the final score card is shown
	public void hideScoreCard()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",hideAtPosition,"ignoretimescale", true,"time",1.2f,"easetype",iTween.EaseType.easeInOutBack,"delay",0f));
	}
}
