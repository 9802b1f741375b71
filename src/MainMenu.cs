/*
 * Drives the main menu by tweening this object between fixed positions, one for each menu state. A
 * mouse release is raycast from the main camera; on a hit, a short-lived effect is spawned at the
 * hit point and the collider's name goes to MouseUp, which only sets presentState. Update then
 * plays the move for a new state once, using lastState to detect the change. OnEnable refreshes
 * level stars and locks and shows the logo, Start moves to the play menu two seconds later, and
 * the loading state runs lateLoadLevel to load levelName.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour {
	
	public  enum menuStates 
	{
		lanneNorlogo,
		playmenu,
		gameModeSelection,
		levelSelection1,
		levelSelection2,
		credits,
		loadingDisplay,
		none
	}
	
	public menuStates presentState;
	
	private menuStates lastState;
	
	public Texture[] starGroup;
	
	/// <summary>
	/// The saved star count is keyed by the name of each "LevelButtonParent" object and clamped to
	/// 0..3 to index starGroup, so starGroup needs four textures; a saved -1 shows as 0 stars.
	/// </summary>
	void ChangeStarsBasedOnPlayerPrefs()
	{
		var tagObjs= GameObject.FindGameObjectsWithTag ("LevelButtonParent");
		
		foreach(GameObject each in tagObjs)
		{
			var eachChild= each.GetComponentsInChildren<Transform>();
			
			foreach(Transform childOfEach in eachChild)
			{
				int starCountForLevel= PlayerPrefs.GetInt(each.name,0);
				
				starCountForLevel= Mathf.Clamp(starCountForLevel,0,3);
				
				if(childOfEach.name.Contains("stars"))
					childOfEach.renderer.material.mainTexture = starGroup[starCountForLevel];
				else if(childOfEach.name.Contains("lock"))
				{
					// A level with no stars keeps its lock shown.
					if(starCountForLevel>0)
						childOfEach.gameObject.SetActive(false);
					else
						childOfEach.gameObject.SetActive(true);
					
				}
				
			}
		}
	}
	
	
	void OnEnable()
	{	
		ChangeStarsBasedOnPlayerPrefs();
		// Setting lastState to none makes Update see a state change and play the logo move on the
		// next frame.
		lastState=menuStates.none;
		presentState=menuStates.lanneNorlogo;
	}
	
	//initial conditions
	void Start () {
		
		// The pause menu in the game scene sets timeScale to 0, and Invoke runs on scaled time, so
		// without this reset moveToMainMenu would never fire.
		Time.timeScale=1;
		Invoke("moveToMainMenu",2);
	}
	
	void moveToMainMenu()
	{
		presentState = menuStates.playmenu;
	}
	

	private Ray ray;

	//update loop controls all menus in main menu by setting tween values for various menu objects
	void Update () {

		if(Input.GetKeyUp(KeyCode.Mouse0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 100)) {
				Debug.DrawLine(ray.origin, hit.point);
				var go = Instantiate(effect, hit.point, Quaternion.identity) as GameObject;
				go.transform.Translate(0,0,-4);
				Destroy(go,0.6f);
				collidedName = hit.collider.name;
				MouseUp(hit.collider.name);
			}
		}


		// Escape from any screen returns to the logo; Escape on the logo quits.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(presentState != menuStates.lanneNorlogo) presentState=menuStates.lanneNorlogo;
			else Application.Quit();
		}
		
		if(presentState != lastState)
		{
			switch(presentState)
			{
			case menuStates.lanneNorlogo:
				iTween.MoveTo(gameObject, 
				              iTween.Hash
				              ("position",new Vector3(0f,15,-10f),
				              	"ignoretimescale", true,
				              	"time",0.1f,
				              	"easetype",iTween.EaseType.easeInBack,
				              	"islocal",true,
				              	"delay",0.3f)
				              );	
				break;
			case menuStates.playmenu:
				// The play menu snaps straight to its position before shaking, so the shake starts
				// from the correct spot.
				transform.position = new Vector3(0, 1, -10);
				iTween.ShakePosition(gameObject,new Vector3(0.2f,0.22f,0f),0.7f);	
				iTween.MoveTo(gameObject, 
				              iTween.Hash
				              ("position",new Vector3(0,1,-10),
				              	"ignoretimescale", true,
				              	"time",0.1f,
				              	"easetype",iTween.EaseType.easeInBack,
				              	"islocal",true,
				              	"delay",0.3f)
				              );	
				break;
				
			case menuStates.loadingDisplay:
				StartCoroutine("lateLoadLevel");
				break;
				
			case menuStates.credits:
				iTween.MoveTo(gameObject, 
				              iTween.Hash
				              ("position",new Vector3(-10,1,-10),
				              	"ignoretimescale", true,
				              	"time",0.1f,
				              	"easetype",iTween.EaseType.easeOutSine,
				              	"islocal",true,
				              	"delay",0.4f)
				              );	
				break;
			case menuStates.levelSelection1:
				iTween.MoveTo(gameObject, 
				              iTween.Hash
				              ("position",new Vector3(10,1,-10),
				              	"ignoretimescale", true,
				              	"time",0.1f,
				              	"easetype",iTween.EaseType.easeOutSine,
				              	"islocal",true,
				              	"delay",0.4f)
				              );	
				break;
			case menuStates.gameModeSelection:
				iTween.MoveTo(gameObject, 
				              iTween.Hash
				              ("position",new Vector3(-10,15,-10),
				              	"ignoretimescale", true,
				              	"time",0.1f,
				              	"easetype",iTween.EaseType.easeOutSine,
				              	"islocal",true,
				              	"delay",0.4f)
				              );	

				break;
			}
			
			lastState=presentState;
		}
	}
	
	public GameObject effect;
	
	private string collidedName;
	private string levelName;
	
	
	//receives the name of the button hit by the mouse up raycast
	void MouseUp(string buttonName)
	{
		//we go to next state on the letter mentioned when mouse is up
		//we set levelName to the next level we need to load
		switch(buttonName)
		{
		case "Play":
			presentState = menuStates.gameModeSelection;
			break;
		case "casualMode":
			levelName = "casualMode";
			presentState = menuStates.loadingDisplay;
			break;
		case "l-e-v-e-l-Mode":
			presentState = menuStates.levelSelection1;
			break;
		case "Credits":
			presentState = menuStates.credits;
			break;
		case "BackToMainMenu":
			presentState = menuStates.playmenu;
			break;
		case "More":
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			break;
		case "Review":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.strikingCan");
			break;
			
			
			
		}
		
		// This check runs after the switch for every hit name, so any button whose name contains
		// "level" (for example "level-3") loads the scene of that name. "l-e-v-e-l-Mode" does not
		// contain "level", so it opens level selection instead of loading.
		if(collidedName.Contains("level")) 
		{
			presentState=menuStates.loadingDisplay;
			levelName = collidedName;
		}
		
	}
	
	//large load time
	IEnumerator lateLoadLevel()
	{
		iTween.MoveTo(gameObject, 
		              iTween.Hash
		              ("position",new Vector3(10,15,-10),
		              	"ignoretimescale", true,
		              	"time",0.01f,
		              	"easetype",iTween.EaseType.linear,
		              	"islocal",true,
		              	"delay",0.3f)
		              );	
		
		// The one-second wait runs on scaled time, which Start has set to 1, and lets the loading
		// screen move into view first.
		yield return new WaitForSeconds(1f);
		
		try{
			Application.LoadLevelAsync(levelName);
		}catch(UnityException e)
		{
			Debug.Log("such level not exists"+e.Message);
		}
	}
}
