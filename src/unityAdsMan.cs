/*
 * Prepares the app at startup: it resets the time scale, picks the UI language from the system
 * language and replays video requests left pending in PlayerPrefs. It also keeps a daily quota of
 * rewarded videos. NEXT_MIDNIGHT is stored as fourteen digits (year, month, day, hour, minute,
 * second), and when that time is missing or has passed the quota returns to 5. A finished rewarded
 * video adds 3 LIFES and uses one unit of quota. All state is shared through PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using SmartLocalization;

public class unityAdsMan : MonoBehaviour
{
	//--------------------------------------------------
	public GameObject popupNoNetwork;
	//--------------------------------------------------
	public GameObject popupEmptyVideos;
	//--------------------------------------------------
	
	private void Awake() { 
		// Restores normal speed for all scaled time, including the WaitForSeconds steps used by
		// the match timer.
		Time.timeScale = 1;

		// English is the fallback for every system language except Spanish and Portuguese.
		string initialLang = "en";
		if (Application.systemLanguage == SystemLanguage.Spanish) {
			initialLang = "es";
		} else if (Application.systemLanguage == SystemLanguage.Portuguese) {
			initialLang = "pt";
		}

		LanguageManager.Instance.ChangeLanguage(initialLang);

		string nextMnightString = PlayerPrefs.GetString ("NEXT_MIDNIGHT");
		int remainingVideos = PlayerPrefs.GetInt ("REMAINING_VIDEOS");
		int intentPlayVideo = PlayerPrefs.GetInt ("IntentPlayVideo");
		
		// remainingVideos is read before any quota reset below, so a pending request made at zero
		// quota is dropped even if the day has rolled over. The flag is cleared first so it runs
		// only once.
		if (remainingVideos > 0 && intentPlayVideo == 1) {
			PlayerPrefs.SetInt ("IntentPlayVideo", 0);
			this.ShowAds ();
		}

		int intentPlaySkipVideo = PlayerPrefs.GetInt ("IntentPlaySkipVideo");
		
		if (intentPlaySkipVideo == 1) {
			PlayerPrefs.SetInt ("IntentPlaySkipVideo", 0);
			this.ShowSkipAds ();
		}

		// PlayerPrefs.GetString returns an empty string for a missing key, so a first run takes
		// the else branch.
		if (nextMnightString != string.Empty) {

			// Fixed positions: four year digits, then two digits each for month, day, hour, minute
			// and second.
			int nextMnightYear 			= int.Parse(nextMnightString.Substring(0, 4));
			int nextMnightMonth 		= int.Parse(nextMnightString.Substring(4, 2));
			int nextMnightDay 			= int.Parse(nextMnightString.Substring(6, 2));
			int nextMnightHour 			= int.Parse(nextMnightString.Substring(8, 2));
			int nextMnightMinute 		= int.Parse(nextMnightString.Substring(10, 2));
			int nextMnightSeconds 		= int.Parse(nextMnightString.Substring(12, 2));

			System.DateTime nextMnight = new System.DateTime(nextMnightYear, nextMnightMonth, nextMnightDay, nextMnightHour, nextMnightMinute, nextMnightSeconds);
		
			System.DateTime nowDate = System.DateTime.Now;

			// A positive result means the stored midnight is still ahead, so the current quota
			// stays in force.
			int compareResult = nextMnight.CompareTo(nowDate);

			if ( compareResult > 0){
				if (remainingVideos > 0) {
					PlayerPrefs.SetInt("CanPlayVideo", 1);
				}
				else {
					PlayerPrefs.SetInt("CanPlayVideo", 0);
				}
			}
			else {
				System.DateTime tomorrow = System.DateTime.Now;
				tomorrow = _AddDays(tomorrow, 1);
				// Truncating to 00:00:00 makes the hour, minute and second fields always "00".
				tomorrow = new System.DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 0);
				
				// Fields below 10 get a leading zero, so month 3 becomes "03" and the Substring
				// offsets above line up.
				string nextString = string.Empty 
					+ tomorrow.Year.ToString()
						+ ( tomorrow.Month > 9 ? tomorrow.Month.ToString() : "0" + tomorrow.Month.ToString())
						+ ( tomorrow.Day > 9 ? tomorrow.Day.ToString() :  "0" + tomorrow.Day.ToString())								
						+ ( tomorrow.Hour > 9 ? tomorrow.Hour.ToString() :  "0" + tomorrow.Hour.ToString())
						+ ( tomorrow.Minute > 9 ? tomorrow.Minute.ToString() :  "0" + tomorrow.Minute.ToString())
						+ ( tomorrow.Second > 9 ? tomorrow.Second.ToString() :  "0" + tomorrow.Second.ToString())
					+ string.Empty;

				PlayerPrefs.SetString("NEXT_MIDNIGHT", nextString);
				PlayerPrefs.SetInt("REMAINING_VIDEOS", 5);
				PlayerPrefs.SetInt("CanPlayVideo", 1);
			}
		}
		else {
			System.DateTime tomorrow = System.DateTime.Now;
			tomorrow = _AddDays(tomorrow, 1);
			tomorrow = new System.DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, 0, 0, 0);
			
			string nextString = string.Empty 
				+ tomorrow.Year.ToString()
					+ ( tomorrow.Month > 9 ? tomorrow.Month.ToString() : "0" + tomorrow.Month.ToString())
					+ ( tomorrow.Day > 9 ? tomorrow.Day.ToString() :  "0" + tomorrow.Day.ToString())								
					+ ( tomorrow.Hour > 9 ? tomorrow.Hour.ToString() :  "0" + tomorrow.Hour.ToString())
					+ ( tomorrow.Minute > 9 ? tomorrow.Minute.ToString() :  "0" + tomorrow.Minute.ToString())
					+ ( tomorrow.Second > 9 ? tomorrow.Second.ToString() :  "0" + tomorrow.Second.ToString())
				+ string.Empty;

			PlayerPrefs.SetString("NEXT_MIDNIGHT", nextString);
			PlayerPrefs.SetInt("REMAINING_VIDEOS", 5);
			PlayerPrefs.SetInt("CanPlayVideo", 1);
		}
		
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowAds(){
		// An ad that is not ready shows the network popup, whatever quota remains.
		if (Advertisement.IsReady())
		{

			if (PlayerPrefs.GetInt("REMAINING_VIDEOS") > 0){
				ShowOptions options = new ShowOptions();
				// Only rewarded videos get a result callback, so the skip video never grants
				// lives.
				options.resultCallback = AdCallbackhandler;
				Advertisement.Show("rewardedVideo", options);
			}
			else {
				this.popupEmptyVideos.SetActive(true);
			}
		} else {
			this.popupNoNetwork.SetActive(true);
		}
	}

	public void ShowSkipAds(){
		// LASTPLAYSKIP alternates the calls: an empty value plays the video and sets "YES", and
		// the next call only clears it. A not-ready ad also clears it.
		if (Advertisement.IsReady() && PlayerPrefs.GetString("LASTPLAYSKIP") == string.Empty){
			PlayerPrefs.SetString("LASTPLAYSKIP", "YES");
			ShowOptions options = new ShowOptions();
			Advertisement.Show("video", options);
		}
		else {
			PlayerPrefs.SetString("LASTPLAYSKIP", string.Empty);
		}
	}
	
	private void AdCallbackhandler(ShowResult result)
	{
		switch (result)
		{
		// With LIFES 2 and quota 5, a finished video leaves LIFES 5 and quota 4. Skipped and
		// failed results change nothing.
		case ShowResult.Finished:
			Debug.Log ("Ad Finished...");
			int lifes = PlayerPrefs.GetInt("LIFES");
			lifes += 3;
			PlayerPrefs.SetInt("LIFES", lifes);

			int remainingVideos = PlayerPrefs.GetInt("REMAINING_VIDEOS");
			remainingVideos--;
			PlayerPrefs.SetInt("REMAINING_VIDEOS", remainingVideos);
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad skipped...");
			break;
		case ShowResult.Failed:
			Debug.Log ("Ad failed...");
			break;
		}
	}

	public System.DateTime _AddDays(System.DateTime date, int days_to_add){
		// The 1970 base is subtracted and then added back, so it cancels and the result is
		// date.Ticks plus whole days of ticks.
		System.DateTime beginTime=new System.DateTime(1970, 1, 1);
		long elapsedTicks = date.Ticks - beginTime.Ticks;
		// Whole days of ticks are added, so the result keeps the time of day.
		elapsedTicks += days_to_add * System.TimeSpan.TicksPerDay;
		// new DateTime(long) yields an Unspecified Kind, and callers read only Year, Month and
		// Day.
		return new System.DateTime(beginTime.Ticks + elapsedTicks);
	} 
	
}
