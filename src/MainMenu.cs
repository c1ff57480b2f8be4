using UnityEngine;

/// <summary>
/// Scene navigation for the menu buttons.
/// </summary>
public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PreMatch(){
	
		Application.LoadLevel("setup_match");
	
	}
	
	public void HowPlay(){
	
		Application.LoadLevel("howto");
	
	}
	
	public void About(){
	
		Application.LoadLevel("about");
	
	}
	
	public void GoToMainMenu(){
	
		Application.LoadLevel("main_menu");
	
	}
	
}
