using UnityEngine;

//this is the main part of the game ie..the brain and the hart of game
//this script keeps track of various events happening via messaging

public class GameController : MonoBehaviour
{
	public Vector3 gameGravity;// gravity in the game
	public GameObject scoreCard;
	public GameObject messageDisplayerObject;
	
	//save the last points count in the lastReference
	private int lastPointsCount;
	private int lastBallCount;
	
	private int canContainerIndex; 
	public GameObject[] canContainers;

	public static  bool showBallVelocity;
	private bool lastShowBallVelocity;
	
	public static bool GamePaused;
	public static bool showAddedBall;
	public static int ForceBallCount;
	
	//this holds how many cans are on the screen
	public static int OnScreenCansCount=0;
	
	private bool lastshowAddedBall;
	public static bool GameEnded;
	private bool lastGamestatus;
	public Material exPlosiveMaterial;
	public Material XtraMaterial;
	public Material forceMaterial;
	public GameObject ballObject;

	public static bool isShuttingDown;
	
	public static GameModes selectedMode;
	public enum GameModes{
		//basic current mode of game ie.get ultimate score with lots of xtra balls
		casualMode=0,
		//level by level with fixed can layouts and 3 balls
		levelMode=1,
		//None
		none=2
	}
	
	
	// The cans count themselves in their Start, which may run before this Start, so the count
	// from the last scene is cleared in Awake.
	void Awake () {
		OnScreenCansCount=0;
	}
	
	//initial conditions
	void Start () {

	
		// Any scene whose name contains "level" runs in level mode; every other scene runs in
		// casual mode.
		if(Application.loadedLevelName.Contains("level"))
			selectedMode=GameModes.levelMode;
		else
			selectedMode=GameModes.casualMode;
		
		// The starting ball count depends on the mode: 10 balls for casual mode and 3 for level
		// mode.
		switch(selectedMode)
		{
		case GameModes.casualMode:
			ScoreDisplayer.ballsLeftCount=10;
			break;
		case GameModes.levelMode:
			ScoreDisplayer.ballsLeftCount=3;
			break;

		}
		
		GamePaused=false;
		GameEnded=false;
		// Gravity is global to the physics engine, so it is set again here whenever a scene
		// starts.
		Physics.gravity = gameGravity;
		
		if(scoreCard==null) scoreCard= GameObject.Find("scoreCard");
		
		ScoreDisplayer.pointsGainedCount=0;
		BallControl.ballUsedCount=0;
		
		// These sends use RequireReceiver, so a scoreCard with no handler for the message logs an
		// error.
		scoreCard.SendMessage("ShowChangedBallCount",SendMessageOptions.RequireReceiver);
		scoreCard.SendMessage("ShowChangedPoints",SendMessageOptions.RequireReceiver);
		
		if(messageDisplayerObject!=null) messageDisplayerObject.SetActive(false);
		canContainerIndex=0;
		
		BallControl.lastExplosionTime=Time.timeSinceLevelLoad;
		
		// The first ball appears 1.3 seconds after the scene starts.
		Invoke("lateLoadBall",1.3f);
	}
	
	void lateLoadBall()
	{
	
		Instantiate(ballObject);
	}
	

	
	//update loop to which keeps track of game modes & handles obstacle layouts
	//it perticularly deals with casual and levels mode
	
	private GameObject canGroup;
	void Update () {
	
		
		// In casual mode a new can layout spawns once the screen has held no cans for more than
		// 1.9 seconds since the last explosion. In level mode an empty screen ends the game.
		switch(selectedMode)
		{
		case GameModes.casualMode:
			//when there are no cans and the game is still running
			if(OnScreenCansCount<=0 && !GameEnded && (Time.timeSinceLevelLoad - BallControl.lastExplosionTime)>1.9f)
			{
				//if we ran out of cansPatterns to instantiate we start again from the fourth one
				if(canContainerIndex>canContainers.Length-1) canContainerIndex=3;
			
				// The old layout is destroyed half a second after the new one spawns, so the two
				// overlap briefly.
				if(canGroup!=null) Destroy(canGroup,0.5f);

				canGroup = Instantiate(canContainers[canContainerIndex]) as GameObject;

				audio.volume=1f;
				audio.Play();

				// This fades the spawn sound from full volume down to 0.01 over 2.5 seconds.
				iTween.AudioTo(gameObject,0.01f,1,2.5f);

				// Only the first layout gives no bonus ball. Every later layout, including the
				// repeats that start again at index 3, adds one ball.
				if(canContainerIndex!=0){
					ScoreDisplayer.ballsLeftCount++;
					messageDisplayer.message="Added <color=red>Xtra</color> Ball";
					showAddedBall=true;
				}
			
			
				canContainerIndex++;
			
			
			
				// Element 0 of this array is the group's own transform, so the random picks start
				// at 1. Random.Range with int arguments excludes its upper bound, which is the
				// array's length so that every child can be picked. The same child may be picked
				// more than once, in which case the later material and name win.
				Transform[] transforms = canGroup.GetComponentsInChildren<Transform>();

				
				//special cans are picked at random based on the balls used
				
				
				int childCount = transforms.Length;
				int i =1;


				// The special can types unlock as more balls are used: explosive after more than
				// 3, xtra after more than 5, and force after more than 6.
				if(BallControl.ballUsedCount>3)
				{
					i = Random.Range(1,childCount);transforms[i].renderer.material=exPlosiveMaterial;transforms[i].name="canExplosive";
				}
	
				if(BallControl.ballUsedCount>5)
				{
					i = Random.Range(1,childCount);transforms[i].renderer.material=XtraMaterial;transforms[i].name="canXtra";
				}
	
				if(BallControl.ballUsedCount>6)
				{
					i = Random.Range(1,childCount);transforms[i].renderer.material=forceMaterial;transforms[i].name="canForce";
				}
			}
			break;
		case GameModes.levelMode:
			//if there wer no cans on the screen then the game gameEnded
			if(OnScreenCansCount<=0){
				GameEnded=true;
			}
			break;
		}
		
		
		// 3 finger touch to reset the scene
		if(Input.touchCount>2) Application.LoadLevel(Application.loadedLevelName);
		
		//if there is a score change then we send a message to 
		//scoreCard to update the score text
		
		if(lastBallCount!=ScoreDisplayer.ballsLeftCount)
		{
			scoreCard.SendMessage("ShowChangedBallCount",SendMessageOptions.RequireReceiver);
			lastBallCount = ScoreDisplayer.ballsLeftCount;
		}
		
		if(lastPointsCount != ScoreDisplayer.pointsGainedCount)
		{
			scoreCard.SendMessage("ShowChangedPoints",SendMessageOptions.RequireReceiver);
			lastPointsCount = ScoreDisplayer.pointsGainedCount;
		}
		
		if(lastShowBallVelocity!=showBallVelocity && messageDisplayerObject!=null)
		{
			// For example, a ballVelocity of 0.42 is shown as "42 Kmph".
			messageDisplayer.message = "Speed <color=red>:</color> "+Mathf.RoundToInt(BallControl.ballVelocity*100)+" Kmph";
			messageDisplayerObject.SetActive(true);
			// The request flag is reset at once, so it can be raised again later.
			showBallVelocity=false;
			lastShowBallVelocity =showBallVelocity;
		}
		
		if(lastshowAddedBall!=showAddedBall && messageDisplayerObject!=null)
		{
			// The message object is switched off and then on again so that OnEnable runs and the
			// slide animation starts over.
			if(messageDisplayerObject.activeSelf) messageDisplayerObject.SetActive(false);
			messageDisplayerObject.SetActive(true);
			showAddedBall=false;
			lastshowAddedBall=showAddedBall;
		}
		
		// This fires on every change of GameEnded. Start sets GameEnded to false, which matches
		// the default false of lastGamestatus, so nothing is sent at the start of a scene.
		if(lastGamestatus != GameEnded)
		{
			GameObject.FindGameObjectWithTag("uiControl").SendMessage("ShowFinalScoreCard",SendMessageOptions.RequireReceiver);
			lastGamestatus = GameEnded;
		}
		
		// this is for testing that is to get more xtra balls to see all of the balls behaviour
		if(Input.GetKeyUp(KeyCode.F) && Application.isEditor) {ForceBallCount++;}
		
		
	}
	
	/// <summary>
	/// During application quit this returns null instead of creating an object, so callers have to
	/// handle a null result.
	/// </summary>
	public static GameObject SafeInstantiate(GameObject original, Vector3 position, Quaternion rotation)
	{
		if (isShuttingDown)
			return null;
		return Instantiate(original, position, rotation) as GameObject;
	}
	
	public void OnApplicationQuit()
	{
		isShuttingDown = true;
	}
	
}
