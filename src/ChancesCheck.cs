using UnityEngine;
using UnityEngine.UI;

public class ChancesCheck : MonoBehaviour {
	
	public Text triesText;
	public int triesCounter;
	private string _GAMEOVER = "GameOver";
	
	// Use this for initialization
	void Start () {
		
		triesText.text = triesCounter.ToString();
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Refreshed every frame, so outside changes to triesCounter show at once.
		triesText.text = triesCounter.ToString();
		
	}
	
	public void TriedAndIsWrong(){
		
		triesCounter--;
		
		// Only the call that reaches exactly 0 broadcasts. Later calls go negative without it.
		if (triesCounter == 0){
			BroadcastMessage(_GAMEOVER);
		}

		
		
	}
	
}
