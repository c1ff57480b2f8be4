/*
 * Counts down from secondsCounter once per second on counterText. At zero it activates gameCtrl,
 * opens input on powerCtrl and buttonsCtrl, and then deactivates its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class InitCounter : MonoBehaviour {

	public int secondsCounter;
	
	public Text counterText;
	
	public GameObject gameCtrl;
	
	public PowerUpControl powerCtrl;
	
	public CheckScore buttonsCtrl;
	
	private int secondsRunning;
	
	private Coroutine counterCoroutineVar;
	
	// Use this for initialization
	void Start () {
	
		// WaitForSeconds runs on scaled time, so a timeScale left at 0 from a paused match would
		// stall the countdown.
		Time.timeScale = 1;
		
		StopAllCoroutines();
		
		secondsRunning = secondsCounter;
		
		counterCoroutineVar = StartCoroutine(CounterCoroutine());
		
	}
	
	IEnumerator CounterCoroutine(){
	
		// A secondsCounter of 0 or below skips the loop, and the game starts at once.
		while(secondsRunning > 0){
		
			yield return new WaitForSeconds(1);
			
			secondsRunning--;
			
			counterText.text = secondsRunning.ToString();
		
		}
		
		gameCtrl.SetActive(true);
		
		powerCtrl.EnableButtons();
		
		buttonsCtrl.EnableButtons();
		
		gameObject.SetActive(false);
	
	}
	
	
	// Update is called once per frame
	void Update () {
	
		
		
		
		
	}
	
}
