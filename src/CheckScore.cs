/*
 * Scores the player's guesses about the sprite in imageHolder, and only after EnableButtons has
 * opened input. A guess that matches the second underscore-separated part of the sprite name adds
 * a point. A wrong guess sends "TriedAndIsWrong" to this object and its children. After each guess
 * the score label is rewritten, and while chances.triesCounter is above zero, "ForceUpdateImage"
 * is broadcast down the image holder so that a new picture shows at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckScore : MonoBehaviour {

	public Text scoreText;
	
	public SpriteRenderer imageHolder;
	
	public Text bunnyChinText;
	
	public ChancesCheck chances;
	
	private int scorePoints;
	
	/// <summary>
	/// Stays false until EnableButtons is called, so every guess method does nothing before then.
	/// </summary>
	private bool isButtonsEnabled;
	
	private string _FORCEUPDATE = "ForceUpdateImage";
	
	private string _ISWRONG = "TriedAndIsWrong";
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ItIsABunny(){
		
		if(isButtonsEnabled){
		
			bunnyChinText.text = "BUNNY";
		
			// For a sprite named "a_Bunnys_2" the split gives ["a","Bunnys","2"], so type is
			// "Bunnys". A name with no underscore leaves no index 1 and throws.
			string[] spriteName = imageHolder.sprite.name.Split(new char[]{'_'});
			
			string type = spriteName[1];
			
			if(type == "Bunnys"){
				
				scorePoints++;
				
			}else{
			
				BroadcastMessage(_ISWRONG);
				
			}
			
			scoreText.text = "Score: " + scorePoints.ToString();
			
			// Once chances.triesCounter is 0 or less, no new image is forced and the current one
			// stays.
			if(chances.triesCounter > 0){
			
				imageHolder.gameObject.BroadcastMessage(_FORCEUPDATE);
			
			}
			
		}
	
	}
	
	public void ItsIsAChin(){
		
		if(isButtonsEnabled){
		
			bunnyChinText.text = "CHINCHILLA";
		
			string[] spriteName = imageHolder.sprite.name.Split(new char[]{'_'});
			
			string type = spriteName[1];
			
			if(type == "Chins"){
				
				scorePoints++;
				
			}else{
			
				BroadcastMessage(_ISWRONG);
				
			}
		
			scoreText.text = "Score: " + scorePoints.ToString();
			
			if(chances.triesCounter > 0){
			
				imageHolder.gameObject.BroadcastMessage(_FORCEUPDATE);
			
			}
			
		}
	
	}
	
	public void ItIsABullseye(){
		
		if(isButtonsEnabled){
			
			// Uses the texture's name rather than the sprite's, and its first part. The label
			// shows that part in upper case, and the guess always scores.
			string[] spriteName = imageHolder.sprite.texture.name.Split(new char[]{'_'});
			
			bunnyChinText.text = spriteName[0].ToUpper();
			
			scorePoints++;
			
			scoreText.text = "Score: " + scorePoints.ToString();
			
			if(chances.triesCounter > 0){
			
				imageHolder.gameObject.BroadcastMessage(_FORCEUPDATE);
			
			}
			
		}
		
	}
	
	public int GetScore(){
	
		return scorePoints;
	
	}
	
	public void EnableButtons(){
	
		isButtonsEnabled = true;
	
	}
	
}
