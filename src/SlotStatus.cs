/*
 * Tracks whether a layer-10 peg is inside this slot's trigger. Entering marks the slot occupied
 * and stores the peg in lastPeg, which PinchPin destroys when a peg is jumped. Leaving marks it
 * empty and passes lastPeg and this slot to board.PegSelected.
 */
using UnityEngine;

public class SlotStatus : MonoBehaviour {

	public bool isEmpty = true;
	
	public GameObject lastPeg;
	
	public BoardControl board;
	
	// Use this for initialization
	void Start () {
	
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
	
	}
	
	void OnTriggerEnter( Collider col ) {
		
		if(col.gameObject.layer == 10){
			
			isEmpty = false;
			
			lastPeg = col.gameObject;
			
		}
		
	}
	
	void OnTriggerExit( Collider col ) {
		
		if(col.gameObject.layer == 10){
			
			isEmpty = true;
			
			board.PegSelected(lastPeg, gameObject);
			
		}
		
	}
}
