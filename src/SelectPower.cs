/*
 * Lets the player spend one stored power-up before a match. Awake shows the three counts from
 * PlayerPrefs, where a missing key reads as 0. Choosing a power with a count above 0 saves the
 * lowered count and writes the choice to "POWERSETUP", which PowerUpControl reads. It then
 * disables all three buttons, so only one choice is made per visit. With a count of 0 a popup
 * appears instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectPower : MonoBehaviour {

	public Text textbuttonFreeze;
	public Text textbuttonTarget;
	public Text textbuttonTries;
	
	public GameObject gobjPopupEmptyPowerup;
	
	void Awake () {
	
		int freezeCount = PlayerPrefs.GetInt("POWERUP_FREEZE");
		int targetCount = PlayerPrefs.GetInt("POWERUP_TARGET");
		int triesCount = PlayerPrefs.GetInt("POWERUP_TRIES");
		
		textbuttonFreeze.text = freezeCount.ToString();
		textbuttonTarget.text = targetCount.ToString();
		textbuttonTries.text = triesCount.ToString();
	
	}
	
	// Use this for initialization
	void Start () {
	
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
	
	}
	
	public void SelectFreezePower(){
	
		int num = PlayerPrefs.GetInt("POWERUP_FREEZE");
		
		if(num > 0){
		
			num--;
			
			PlayerPrefs.SetInt("POWERUP_FREEZE", num);
			
			textbuttonFreeze.text = num.ToString();
		
			// This value must match one of the strings PowerUpControl compares, or that power's
			// button is hidden in the match.
			PlayerPrefs.SetString("POWERSETUP", "freeze_power");
			
			DisableSelectButtons();
			
		}else{
		
			ShowPopupNoPowerUp();
		
		}
	
	}
	
	public void SelectTargetPower(){
	
		int num = PlayerPrefs.GetInt("POWERUP_TARGET");
		
		if(num > 0){
		
			num--;
			
			PlayerPrefs.SetInt("POWERUP_TARGET", num);
			
			textbuttonTarget.text = num.ToString();
		
			PlayerPrefs.SetString("POWERSETUP", "target_power");
			
			DisableSelectButtons();
			
		}else{
		
			ShowPopupNoPowerUp();
		
		}
	
	}
	
	public void SelectTriesPower(){
	
		int num = PlayerPrefs.GetInt("POWERUP_TRIES");
		
		if(num > 0){
		
			num--;
			
			PlayerPrefs.SetInt("POWERUP_TRIES", num);
			
			textbuttonTries.text = num.ToString();
		
			PlayerPrefs.SetString("POWERSETUP", "tries_power");
			
			DisableSelectButtons();
			
		}else{
		
			ShowPopupNoPowerUp();
		
		}
		
		
	
	}
	
	void DisableSelectButtons(){
	
		// GetComponentInParent searches the text's own object first, then its parents, for the
		// Button.
		textbuttonFreeze.transform.GetComponentInParent<Button>().interactable = false;
		
		textbuttonTarget.transform.GetComponentInParent<Button>().interactable = false;
		
		textbuttonTries.transform.GetComponentInParent<Button>().interactable = false;
	
	}
	
	void ShowPopupNoPowerUp(){
	
		gobjPopupEmptyPowerup.SetActive(true);
	
	}
	
	public void HidePopupNoPowerUp(){
	
		gobjPopupEmptyPowerup.SetActive(false);
	
	}
}
