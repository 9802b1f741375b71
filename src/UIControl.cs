using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Handles the pause, resume and restart buttons and the end-of-game score cards.
/// </summary>
public class UIControl : MonoBehaviour {
	
	//main UI channel to control different events involved with user Interactions or system events
	//this is also a channel itself and couples different modes of activity for pausing and resuming based on events
	

	public GameObject finalScoreCard;
	public GameObject pauseBoard;
	public GameObject leveScoreCard;
	public TextMesh currentScoreTextMesh;
	public TextMesh bestScoreTextMesh;
	public TextMesh LevelRankStatus;
	public GameObject fullBlackTransBackGround;
	public Camera uiCam;
	private GameObject inGameScore;
	
	public starDisplayController displaystars;
	public GameObject nextButton;
	public GameObject ButtonGroup_levelMode;
	
	public GameObject tutorialObject;
	private int bestScore;
	
	
	//we get the ingameScore object and show the tutorial to new players
	IEnumerator Start()
	{
		inGameScore = GameObject.FindGameObjectWithTag("inGameScore");
	
		yield return new WaitForSeconds(2.5f);
		// The tutorial shows when no best score has been saved yet, or in any scene whose name
		// contains "level-1".
		if(PlayerPrefs.GetInt("BestScore",0)==0 || Application.loadedLevelName.Contains("level-1")) Instantiate(tutorialObject);
	}
	
	//update loop for Checking on input or escape key on pc
	void Update()
	{
		
		if(Input.GetKeyUp(KeyCode.Mouse0))
		{
			Ray ray = uiCam.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;			
			// Raycasts use the UI camera and reach up to 300 units.
			if (Physics.Raycast(ray, out hit,300))			
			{
				buttonUp(hit.collider.name);
			}
		}
		
		
		
		//here the user can pause the game by sending pause event
		//there will be a transparent black background and user motion is resumed again 
		//when the resume object on the button pause menu board presented
		
		
		if(Input.GetKeyUp(KeyCode.Escape) && !GameController.GameEnded) {
			// Escape toggles pause while the game is running. After the game ends, Escape goes
			// back to the main menu.
			if(GameController.GamePaused==false) {
				GameController.GamePaused=true;
				showPauseBoard();
			}else{
				GameController.GamePaused=false;
				hidePauseBoard();
			}
		}
		//here the escape key has a altertive action
		else if(Input.GetKeyUp(KeyCode.Escape) && GameController.GameEnded) {
			
			Application.LoadLevel("mainMenu");
		}
	}
	
	
	//handles buttons from below
	//the button names represent the event it triggers
	public void buttonUp(string buttonName)
	{
		switch (buttonName) {
		case "Pause":
			GameController.GamePaused=true;
			showPauseBoard();
			break;
		case "Resume":
			GameController.GamePaused=false;
			hidePauseBoard();
			
			break;
		case "Again":
		case "Restart":
			Application.LoadLevel(Application.loadedLevelName);
			break;	
		case "Home":
			Application.LoadLevel("mainMenu");
			break;	
		case "Next":
			int nextLevel = Application.loadedLevel + 1;
			
			// After level-9 the next scene is build index 0.
			if(Application.loadedLevelName=="level-9")
				nextLevel=0;
			
			
			Application.LoadLevel(nextLevel);	
			break;	
		}
	}
	
	//pause menu with transparent background to go
	public void hidePauseBoard(){
		// Restoring the time scale resumes the physics and the timed game logic.
		Time.timeScale=1;
		if(inGameScore!=null) inGameScore.SendMessage("showIngameScore",SendMessageOptions.RequireReceiver);
		fullBlackTransBackGround.SetActive(false);
		iTween.MoveTo(pauseBoard,iTween.Hash("position",new Vector3(4,0,0),"ignoretimescale", true,"time",1.2f,"easetype",iTween.EaseType.easeInOutBack,"delay",0));
	}
	
	//pause menu with transparent background to come
	public void showPauseBoard(){
		// A time scale of 0 freezes the game. The UI tweens set ignoretimescale, so they still
		// animate.
		Time.timeScale=0;
		if(inGameScore!=null) inGameScore.SendMessage("hideScoreCard",SendMessageOptions.RequireReceiver);
		fullBlackTransBackGround.SetActive(true);
		iTween.MoveTo(pauseBoard,iTween.Hash("position",new Vector3(0,0,0),"ignoretimescale", true,"time",1.2f,"easetype",iTween.EaseType.easeInOutBack,"delay",0f));
	}
	
	//performed when there are no cans to knock down or user failed to knock down 
	public void ShowFinalScoreCard()
	{
		
		if(inGameScore!=null) inGameScore.SendMessage("hideScoreCard",SendMessageOptions.RequireReceiver);
		fullBlackTransBackGround.SetActive(true);
	
		//in casual mode the best score is saved and shown with the current score
		if(GameController.selectedMode==GameController.GameModes.casualMode)
		{
			bestScore = PlayerPrefs.GetInt("BestScore",0);
			
			// The best score is saved only when the current score is higher.
			if(bestScore<ScoreDisplayer.pointsGainedCount)
			{
				PlayerPrefs.SetInt("BestScore",ScoreDisplayer.pointsGainedCount);
				bestScore = ScoreDisplayer.pointsGainedCount;
			}
			
			//best score of the player is the Player Prefs best score
			//not the current level
			//so we used the player prefs Best score and handled it over there and only desplay it here
			bestScoreTextMesh.text = String.Empty+bestScore;
			currentScoreTextMesh.text= String.Empty+ ScoreDisplayer.pointsGainedCount;
			
			iTween.MoveTo(finalScoreCard,iTween.Hash("position",Vector3.zero,"ignoretimescale", true,"time",1.2f,"easetype",iTween.EaseType.easeInOutBack,"delay",0.5f));
		}
		//in level mode we have pre defined obstacles with fixed points not much calculation involved just point number to of stars    
		else
		{
			iTween.MoveTo(leveScoreCard,iTween.Hash("position",Vector3.zero,"ignoretimescale", true,"time",1f,"easetype",iTween.EaseType.easeInOutBack,"delay",0.9f));
			// The star calculation is delayed 2 seconds so that the level card arrives first.
			Invoke("levelModeFinalCaliculation",2);
		}
		
		// If any cans are left, the level counts as failed and the Next button is hidden.
		if(GameController.OnScreenCansCount>0)
		{
			nextButton.SetActive(false);
		}
		
		Invoke("DisplayADs",0.55f);
	}
	
	void DisplayADs(){
		admanagers.showFullAd();
	}
	
	
	// based on various ball used count we display stars and  text
	void levelModeFinalCaliculation()
	{
		// The ball count is clamped to 1 to 4. For example, 1 ball gives 3 stars, 2 balls give 2
		// stars, and 3 or more balls give 1 star.
		int useCount = Mathf.Clamp(BallControl.ballUsedCount, 1, 4) ;
		// An earlier, better rating of this level is kept.
		int savedStars = PlayerPrefs.GetInt(Application.loadedLevelName,-1);
		
		//performed when cans are still left on the screen
		if(GameController.OnScreenCansCount>0)
			{
			displaystars.ShowStars(0);
			LevelRankStatus.text="No Star";
			Invoke("punchLevelRankStatus",0.6f);
			// A failed level saves -1 unless it was rated before. The menu shows -1 as 0 stars,
			// with the lock showing.
			PlayerPrefs.SetInt(Application.loadedLevelName,savedStars);
		}
		
		//gets the rank earned by the user when finished all the cans.
		else
		{
			switch(useCount)
			{
			case 1:
				displaystars.ShowStars(3);
				LevelRankStatus.text="Excellent";
				Invoke("punchLevelRankStatus",1.6f);
				PlayerPrefs.SetInt(Application.loadedLevelName,3);
				break;
			case 2:
				displaystars.ShowStars(2);
				LevelRankStatus.text="Good";
				Invoke("punchLevelRankStatus",1.2f);
				PlayerPrefs.SetInt(Application.loadedLevelName,Mathf.Max(savedStars,2));
				break;
			case 3:
			case 4:
				displaystars.ShowStars(1);
				LevelRankStatus.text="Nice";
				Invoke("punchLevelRankStatus",0.6f);
				PlayerPrefs.SetInt(Application.loadedLevelName,Mathf.Max(savedStars,1));
				break;
			}
		}
		
		
	}
	
	//simpleAnim
	void punchLevelRankStatus()
	{
		LevelRankStatus.gameObject.SetActive(true);
		iTween.PunchScale(LevelRankStatus.gameObject, iTween.Hash ("amount",new Vector3(0.01f,0.01f,0),"ignoretimescale", true,"time",1f,"easetype",iTween.EaseType.easeInOutBack));

		iTween.MoveTo(ButtonGroup_levelMode,iTween.Hash("position",new Vector3(0,0,0),"ignoretimescale", true,"time",0.5f,"easetype",iTween.EaseType.easeOutSine,"islocal",true,"delay",0.4f));

	}
}
