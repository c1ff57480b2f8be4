/*
 * Turns the PegSolitaireController's peg, move and second counts into a weighted score. GameOver
 * and PauseGame each compute it the same way, fill their own panel's text and bar, show that panel
 * and set Time.timeScale to 0. ContinueGame and Start set it back to 1. The other methods reload
 * "setup_match", some first leaving a PlayerPrefs flag set to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {

	public GameObject gameoverPanel;
	
	public GameObject videoPanel;
	
	public GameObject pausePanel;
		
	public Text gameoverScoreText;
	public Text highscoreText;
	public Scrollbar progressbarScore;

	public Text pauseScoreText;
	public Text pauseHighscoreText;
	public Scrollbar pauseProgressbarScore;
	
	// Use this for initialization
	void Start () {
		
		Time.timeScale = 1;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	public void GameOver(){
	
		PegSolitaireController peg = GetComponent<PegSolitaireController>();
		
		int pegsCount = peg.pegsCount;
		
		int pegsCountScore = 0;
		
		// Fewer pegs left scores higher: 1 peg gives 10 and 5 or more give 1. A count of 0 or
		// below matches no branch and keeps 0.
		if(pegsCount >=5){
		
			pegsCountScore = 1;
		
		}else if(pegsCount == 4){
		
			pegsCountScore = 2;
		
		}else if(pegsCount == 3){
		
			pegsCountScore = 3;
		
		}else if(pegsCount == 2){
		
			pegsCountScore = 5;
		
		}else if(pegsCount == 1){
		
			pegsCountScore = 10;
		
		}
		
		int movesCount = peg.movesCount;
		
		int movesCountScore = 0;
		
		// The first branch takes 50, so 50 moves give 10, while 51 to 55 give 2. Below 20 or above
		// 55 falls to the else and gives 1.
		if(movesCount >= 40 && movesCount <= 50){
		
			movesCountScore = 10;
		
		}else if(movesCount >= 30 && movesCount < 40){
		
			movesCountScore = 5;
		
		}else if(movesCount >= 20 && movesCount < 30){
		
			movesCountScore = 3;
		
		}else if(movesCount >= 50 && movesCount <= 55){
		
			movesCountScore = 2;
		
		}else{
		
			movesCountScore = 1;
		
		}
		
		float secondsCount = peg.secondsCount;
		
		int secondsCountScore = 0;
		
		// Faster is better: 45 s gives 10 and 100 s gives 2. Anything over 180 s matches no branch
		// and keeps 0.
		if(secondsCount < 50 ){
		
			secondsCountScore = 10;
		
		}else if(secondsCount <= 60 ){
		
			secondsCountScore = 5;
		
		}else if(secondsCount <= 90 ){
		
			secondsCountScore = 3;
		
		}else if(secondsCount <= 120 ){
		
			secondsCountScore = 2;
		
		}else if(secondsCount <= 180 ){
		
			secondsCountScore = 1;
		
		}
		
		// The best case is 10·6 + 10·3 + 10·1 = 100. For example, 2 pegs, 35 moves and 70 s give
		// 5·6 + 3·3 + 5 = 44.
		int totalScore = (pegsCountScore *6) + (secondsCountScore *3) + (movesCountScore *1);
		
		highscoreText.text = totalScore.ToString();
		
		// 44 gives a size of 0.55. Any total of 80 or more reaches 1, the top of a Scrollbar's
		// 0..1 size.
		progressbarScore.size = totalScore/80.0f;
		
		gameoverScoreText.text = "  "+pegsCount+"             "+movesCount+"           "+(int)secondsCount+"s";
		
		
		gameoverPanel.SetActive(true);
		
		// Freezes scaled time, and FixedUpdate with it, until ContinueGame or a scene load runs
		// Start again.
		Time.timeScale = 0;
		
	}
	
	public void Restart(){
	
		Application.LoadLevel("setup_match");
	
	}
	
	public void RestartAndVideoSkip(){
	
		// The flag stays saved in PlayerPrefs after the scene changes.
		PlayerPrefs.SetInt("IntentPlaySkipVideo", 1);
		
		Application.LoadLevel("setup_match");
	
	
	}
	
	public void StartVideoScene(){
	
		PlayerPrefs.SetInt("IntentPlayVideo", 1);
		
		Application.LoadLevel("setup_match");
	
	}
	
	/// <summary>
	/// Repeats GameOver's scoring exactly, so any change to the tiers or weights must be made in
	/// both methods.
	/// </summary>
	public void PauseGame(){
	
		PegSolitaireController peg = GetComponent<PegSolitaireController>();
		
		int pegsCount = peg.pegsCount;
		
		int pegsCountScore = 0;
		
		if(pegsCount >=5){
		
			pegsCountScore = 1;
		
		}else if(pegsCount == 4){
		
			pegsCountScore = 2;
		
		}else if(pegsCount == 3){
		
			pegsCountScore = 3;
		
		}else if(pegsCount == 2){
		
			pegsCountScore = 5;
		
		}else if(pegsCount == 1){
		
			pegsCountScore = 10;
		
		}
		
		int movesCount = peg.movesCount;
		
		int movesCountScore = 0;
		
		if(movesCount >= 40 && movesCount <= 50){
		
			movesCountScore = 10;
		
		}else if(movesCount >= 30 && movesCount < 40){
		
			movesCountScore = 5;
		
		}else if(movesCount >= 20 && movesCount < 30){
		
			movesCountScore = 3;
		
		}else if(movesCount >= 50 && movesCount <= 55){
		
			movesCountScore = 2;
		
		}else{
		
			movesCountScore = 1;
		
		}
		
		float secondsCount = peg.secondsCount;
		
		int secondsCountScore = 0;
		
		if(secondsCount < 50 ){
		
			secondsCountScore = 10;
		
		}else if(secondsCount <= 60 ){
		
			secondsCountScore = 5;
		
		}else if(secondsCount <= 90 ){
		
			secondsCountScore = 3;
		
		}else if(secondsCount <= 120 ){
		
			secondsCountScore = 2;
		
		}else if(secondsCount <= 180 ){
		
			secondsCountScore = 1;
		
		}
		
		int totalScore = (pegsCountScore *6) + (secondsCountScore *3) + (movesCountScore *1);
		
		pauseHighscoreText.text = totalScore.ToString();
		
		pauseProgressbarScore.size = totalScore/80.0f;
		
		pauseScoreText.text = "  "+pegsCount+"             "+movesCount+"           "+(int)secondsCount+"s";
		
		
		pausePanel.SetActive(true);
		
		Time.timeScale = 0;
	
	
	}
	
	public void ContinueGame(){
	
		pausePanel.SetActive(false);
		
		Time.timeScale = 1;
	
	}
	
}
