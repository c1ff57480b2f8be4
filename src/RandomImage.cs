/*
 * Shows a random sprite from imagesToPick every secondsToNext and never repeats the previous index
 * straight away. Each time it labels bunnychinText from the sprite name's second part.
 * ForceUpdateImage, reached by CheckScore's broadcast, restarts the cycle, so a new image appears
 * at once and the wait starts over.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RandomImage : MonoBehaviour {

	public float secondsToNext;
	
	public Text bunnychinText;
	
	public Sprite[] imagesToPick;
	
	private int lastRandomIndex;
	
	private Coroutine imageUpdateCoroutine;
	
	// Use this for initialization
	void Start () {
	
		lastRandomIndex = -1;
		imageUpdateCoroutine = StartCoroutine(PickImage());
	
	}
	
	IEnumerator PickImage(){
	
		while(true){
			
			int nextIndex = Random.Range(0, imagesToPick.Length);
			
			// A repeat steps back one index and wraps. With 4 images, repeating 2 gives 1 and
			// repeating 0 gives 3. With a single image it stays 0.
			if(nextIndex == lastRandomIndex){
			
				if(nextIndex-1 >= 0){
				
					nextIndex = nextIndex-1;
				
				}else{
				
					nextIndex = imagesToPick.Length -1;
				
				}
			
			}
			
			gameObject.GetComponent<SpriteRenderer>().sprite = imagesToPick[nextIndex];
			
			lastRandomIndex = nextIndex;
			
			string[] spriteName = gameObject.GetComponent<SpriteRenderer>().sprite.name.Split(new char[]{'_'});
			
			// Any second part other than "Bunnys" shows CHINCHILLA.
			if(spriteName[1] == "Bunnys"){
			
				bunnychinText.text = "BUNNY";
			
			}else{
			
				bunnychinText.text = "CHINCHILLA";
			
			}
			
			yield return new WaitForSeconds(secondsToNext);
		
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ForceUpdateImage(){
	
		StopCoroutine(imageUpdateCoroutine);
		
		imageUpdateCoroutine = StartCoroutine(PickImage());
	
	}
	
}
