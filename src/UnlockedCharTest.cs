/*
 * Hides this object at start once its saved unlock flag is 1.
 */
using UnityEngine;

public class UnlockedCharTest : MonoBehaviour {
	
	void Start () {
		
		// Key is "UNLOCKED_" plus the name text between its first and second underscores.
		if (PlayerPrefs.GetInt("UNLOCKED_" + gameObject.name.Split('_')[1]) == 1){
			gameObject.SetActive(false);
		}
		
	}
	
	void Update () {
	
	}
}
