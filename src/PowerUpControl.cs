/*
 * Runs the one power-up chosen before the match, which is read from PlayerPrefs "POWERSETUP".
 * Awake sets powerButton's icon for that choice, or hides the button if the value is unknown.
 * UsePowerUp acts only after EnableButtons. It then makes the matching image fully opaque and runs
 * one effect. Target swaps the guess buttons for bullseyeButton for bullseyeTime. Freeze stops
 * timerMan for freezeTime. Tries adds retryNumber to triesMan.triesCounter. Each effect lowers its
 * slot count and hides powerButton.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PowerUpControl : MonoBehaviour {

	public int bullseyeSlotNumber;
	
	public int freezeSlotNumber;
	
	public int retrySlotNumber;
	
	public float bullseyeTime;
	
	public float freezeTime;
	
	public int retryNumber;
	
	public Text bullseyeText;
	
	public Text freezeText;
	
	public Text retryText;
	
	public ChancesCheck triesMan;
	
	public TimerMatch timerMan;
	
	public GameObject bunnyButton;
	
	public GameObject chinButton;
	
	public GameObject bullseyeButton;
	
	public GameObject powerButton;
	
	public Sprite targetIcon;
	
	public Sprite freezeIcon;
	
	public Sprite triesIcon;
	
	public Image targetImage;
	
	public Image freezeImage;
	
	public Image triesImage;
	
	private bool isButtonsEnabled;
	
	void Awake () {
	
		string powerSetup = PlayerPrefs.GetString("POWERSETUP");
		
		// An empty or unrecognised value hides the button, so UsePowerUp cannot be clicked in this
		// match.
		if(powerSetup.Equals("tries_power")){
		
			powerButton.transform.FindChild("Icon").GetComponent<Image>().sprite = triesIcon;
		
		}else if(powerSetup.Equals("freeze_power")){
		
			powerButton.transform.FindChild("Icon").GetComponent<Image>().sprite = freezeIcon;
		
		}else if(powerSetup.Equals("target_power")){
		
			powerButton.transform.FindChild("Icon").GetComponent<Image>().sprite = targetIcon;
		
		}else{
		
			powerButton.gameObject.SetActive(false);
		
		}
	
	}
	
	// Use this for initialization
	void Start () {
	
		
		bullseyeText.text = bullseyeSlotNumber.ToString()+".";
		
		freezeText.text = freezeSlotNumber.ToString()+".";
		
		retryText.text = retrySlotNumber.ToString()+".";
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
		
	
	}
	
	public void DisableAllPowerButtons(){
	
		// The default GetComponentsInChildren skips inactive objects, so buttons hidden now keep
		// their state.
		Button[] btnList = gameObject.transform.GetComponentsInChildren<Button>();
		
		foreach(Button btn in btnList){
		
			btn.interactable = false;
		
		}
	
	}
	
	public void BullseyePowerUp(){
	
		bullseyeSlotNumber--;
		
		bullseyeText.text = bullseyeSlotNumber.ToString()+".";
		
		StartCoroutine("TargetedCoroutine");
		
	}
	
	/// <summary>
	/// When the wait ends, the guess buttons return and the bullseye button goes away. Because of
	/// the later call, powerButton ends inactive.
	/// </summary>
	IEnumerator TargetedCoroutine(){
	
		chinButton.SetActive(false);
		bunnyButton.SetActive(false);
		powerButton.SetActive(false);
		bullseyeButton.SetActive(true);
		
		yield return new WaitForSeconds(bullseyeTime);
		
		chinButton.SetActive(true);
		bunnyButton.SetActive(true);
		powerButton.SetActive(true);
		bullseyeButton.SetActive(false);
		
		powerButton.SetActive(false);
		
	}
	
	public void FreezePowerUp(){
	
		// Stops every coroutine this component runs, including a freeze already waiting, so the
		// new freeze starts its full wait.
		StopAllCoroutines();
		
		freezeSlotNumber--;
		
		freezeText.text = freezeSlotNumber.ToString()+".";
		
		StartCoroutine("FrozenCoroutine");
		
	}
	
	IEnumerator FrozenCoroutine(){
	
		powerButton.SetActive(false);
		
		timerMan.StopTimer();
	
		yield return new WaitForSeconds(freezeTime);
		
		timerMan.StartTimer();
		
		StopAllCoroutines();
	
	}
	
	public void TryAgainPowerUp(){
	
		retrySlotNumber--;
		
		retryText.text = retrySlotNumber.ToString()+".";
		
		// For example, with triesCounter 2 and retryNumber 3, the counter becomes 5.
		triesMan.triesCounter = triesMan.triesCounter+retryNumber;
		
		powerButton.SetActive(false);
	
	}
	
	public void UsePowerUp(){
	
		if(isButtonsEnabled){
		
			string powerSetup = PlayerPrefs.GetString("POWERSETUP");
		
			if(powerSetup.Equals("tries_power")){
				
				Color tmpColor = triesImage.color;
				tmpColor.a = 1;
				triesImage.color = tmpColor;
				
				TryAgainPowerUp();
			
			}else if(powerSetup.Equals("freeze_power")){
				
				Color tmpColor = freezeImage.color;
				tmpColor.a = 1;
				freezeImage.color = tmpColor;
				
				FreezePowerUp();
			
			}else if(powerSetup.Equals("target_power")){
				
				Color tmpColor = targetImage.color;
				tmpColor.a = 1;
				targetImage.color = tmpColor;
				
				BullseyePowerUp();
			
			}
		
		}
	
	}
	
	public void GameOver(){
	
		powerButton.GetComponent<Button>().interactable = false;
		
		bullseyeButton.GetComponent<Button>().interactable = false;
	
	}
	
	public void EnableButtons(){
	
		isButtonsEnabled = true;
	
	}
	
}
