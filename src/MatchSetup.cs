using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spends one life to start a match, or shows a popup when none are left.
/// </summary>
public class MatchSetup : MonoBehaviour {

	public Button freezeButton;
	
	public GameObject loadingPanel;
	
	public GameObject popupNotEnoughPumpkins;


	// Use this for initialization
	void Start () {
		
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartMatch(){
	
		// A missing LIFES key reads as 0, so the match does not start until lives are stored.
		if(PlayerPrefs.GetInt("LIFES") > 0){
		
			//MINUS A LIFE
			
			int nextLifes = PlayerPrefs.GetInt("LIFES");
			
			nextLifes--;
			
			PlayerPrefs.SetInt("LIFES", nextLifes);
			
			//END MINUS A LIFE
		
			loadingPanel.SetActive(true);
			
			Application.LoadLevel("match");
		
		}else{
		
			popupNotEnoughPumpkins.SetActive(true);
		
		}
		
	}
	
	
	
}
