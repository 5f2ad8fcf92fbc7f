using UnityEngine;

public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Resets time scale, since a game scene may have left it at 0 or a faster speed.
		Time.timeScale = 1f;
		Screen.SetResolution(1280, 720, false);		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Indices follow the build scene order; reordering scenes changes what each button loads.
	/// </summary>
	public void playGame(){
		Application.LoadLevel(3);
	}

	public void cancelGreeting(){
		Application.LoadLevel(0);
	}
	public void playPS(){
		Application.LoadLevel(2);
		
	}
	public void playGreeting(){
		Application.LoadLevel(1);
	}
	public void quitGame(){
		Application.Quit();
	}
}
