/*
 * Counts a match down from secondsToEndMatch, one step per WaitForSeconds of 1/timeScale, showing
 * the remaining count with an "s" suffix after each step. Start and StartTimer restart the
 * countdown from the full value, and StopTimer halts it and resets the count. When the count
 * reaches zero, it calls powerMan.GameOver, shows a localized game-over text and broadcasts a
 * GameOver message to this object and its children.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;
//--------------------------------------------------
public class TimerMatch : MonoBehaviour {
	//--------------------------------------------------
	public Text timerText;
	//--------------------------------------------------
	public Text gameoverMessageText;
	//--------------------------------------------------
	public PowerUpControl powerMan;
	//--------------------------------------------------
	private Coroutine timerCoroutine;
	//--------------------------------------------------
	private float timerSeconds;
	//--------------------------------------------------
	public float secondsToEndMatch = 60f;
	//--------------------------------------------------
	public float timeScale = 1f;
	//--------------------------------------------------
	private string _GAMEOVER = "GameOver"; 
	//--------------------------------------------------
	void Start () {
		// Stopping every coroutine first keeps two countdown loops from decrementing the same
		// counter.
		StopAllCoroutines ();
		this.timerSeconds = this.secondsToEndMatch;
		this.timerCoroutine = StartCoroutine (InitTimer ());
	}

	// Update is called once per frame
	void Update () {
	}
	//--------------------------------------------------
	public void StartTimer(){
		StopAllCoroutines ();
		this.timerSeconds = this.secondsToEndMatch;
		this.timerCoroutine = StartCoroutine (InitTimer ());
	}
	//--------------------------------------------------
	public void StopTimer(){
		StopAllCoroutines ();
		// The counter is reset, but timerText keeps showing the last displayed value until the
		// timer restarts.
		this.timerSeconds = this.secondsToEndMatch;
	}
	//--------------------------------------------------
	IEnumerator InitTimer(){
		// If secondsToEndMatch is zero or negative, the loop body never runs, so game over fires
		// inside the StartCoroutine call itself.
		while (this.timerSeconds > 0f) {
			this.timerText.text = this.timerSeconds.ToString () + "s";
			// With timeScale 2 each step waits 0.5 s, so a 60-step count ends after 30 seconds.
			float secondsToWait = 1f / this.timeScale;
			yield return new WaitForSeconds (secondsToWait);
			this.timerSeconds--;
			this.timerText.text = this.timerSeconds.ToString () + "s";
		}
		this.powerMan.GameOver ();
		this.gameoverMessageText.text = LanguageManager.Instance.LanguageDatabase ["GameOverTooSlow"].TextValue;
		// BroadcastMessage calls a method named GameOver on every MonoBehaviour of this GameObject
		// and its children.
		BroadcastMessage (this._GAMEOVER);
	}
	//--------------------------------------------------
}
