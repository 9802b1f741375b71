using UnityEngine;
public class SpalshScreen : MonoBehaviour
{
	public Transform ring;
	public GameObject logo;

	/// <summary>
	/// The menu loads after one second even without input; a click, touch or Escape acts sooner.
	/// </summary>
	private void Start ()
	{
        // Load loading screne when 1 second has passed
		
		Invoke("loadMenuLevel",1f);
		
		
		//fade in the logo
		iTween.FadeTo(logo,1f,1f);


	}
	// load loading screen
	private void loadMenuLevel ()
	{
		// Scene index 1 is whatever is second in the build settings.
		Application.LoadLevelAsync(1);
		CancelInvoke("loadMenuLevel");
		
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// rotate the spinning ring
		ring.Rotate(0f, 0f, 10f);
		
		
		// check for mouse button or touch press, while the menu is not loading yet
		if( Input.GetKey(KeyCode.Mouse0) && IsInvoking("loadMenuLevel"))
		{
			this.loadMenuLevel();
		}
		
		// check for back button press 
		if( Input.GetKey(KeyCode.Escape))
		{
			Application.Quit(); 
		}
		
	}
}
