/*
 * Moves pegs by pointer. A ray on layer 10 picks a peg and makes it kinematic. A ray on layer 8,
 * the slots that carry SlotStatus, sets nextPos at yHeightSelected, and FixedUpdate eases the peg
 * toward it. On release, if the slot under the pointer is one of board.possibleSlots, its index
 * chooses a direction. A ray from that slot then destroys the lastPeg of the first slot hit, and
 * the peg drops at nextPos. Otherwise the peg returns to originPos.
 */
using UnityEngine;

public class PinchPin : MonoBehaviour {

	public BoardControl board;
	
	//POINTER MECHANIC
	private bool isDragging;
	
	private GameObject currPin;
	
	/// <summary>
	/// Where the peg was picked up; an invalid release puts it back here.
	/// </summary>
	private Vector3 originPos;
	
	private Vector3 nextPos;
	
	/// <summary>
	/// Height a lifted peg is held at while it moves.
	/// </summary>
	public float yHeightSelected = 2.0f;
	
	
	
	/// <summary>
	/// True means press, hold and release. False means tap: the first release picks, the second
	/// starts the move, and the third commits.
	/// </summary>
	public bool isDragMode = true;
	
	
	//POINTER MECHANIC
	// Update is called once per frame
	void Update () {
		
		if(isDragMode){
			
		
			// This check runs before GetMouseButton, so on the release frame the held peg is
			// placed rather than re-picked.
			if(Input.GetMouseButtonUp(0) && currPin != null){
			
				bool isOnSlot = false;
			
				int posIndexFound = -1;
				
				// Hides the renderer of every object tagged SlotArea.
				GameObject[] slots = GameObject.FindGameObjectsWithTag("SlotArea");
				
				foreach(GameObject s in slots){
				
					if(s != null){
					
						s.GetComponent<Renderer>().enabled = false;
						
					}
					
				}
				
				//DRAW RAY, RAYCAST TO MOUSE
				RaycastHit hitInfo1;
				int layerMask1 = 1 << 8;
				Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray1, out hitInfo1, Mathf.Infinity , layerMask1)){
					
					GameObject tempSlot = hitInfo1.transform.gameObject;
					
					int indexPos = 0;
					// Scans all entries and skips nulls; if the hit object appears twice, the last
					// index wins.
					foreach(GameObject gobjSP in board.possibleSlots){
					
						if(gobjSP != null && gobjSP.Equals(tempSlot)){
						
							isOnSlot = true;
							posIndexFound = indexPos;
						
						}
						
						indexPos++;
						
					}
					
				}
				
				
				if(isOnSlot == false){
				
					// While the peg was lifted, SlotStatus.OnTriggerExit marked its old slot
					// empty. The downward ray marks it occupied again.
					currPin.transform.position = originPos;
					
					//DRAW RAY, RAYCAST DOWNWARDS TO BOARD
					RaycastHit hitInfo1b;
					int layerMask1b = 1 << 8;
					Ray ray1b = new Ray(originPos, Vector3.down);
					if(Physics.Raycast(ray1b, out hitInfo1b, Mathf.Infinity , layerMask1b)){
						
						hitInfo1b.transform.gameObject.GetComponent<SlotStatus>().isEmpty = false;
						
					}
					
					isDragging = false;
				
					currPin.GetComponent<Rigidbody>().useGravity = true;
					
					currPin = null;
					
				}else{
				
					//MOVE TO NEW POS
					
					SlotStatus ss = board.possibleSlots[posIndexFound].GetComponent<SlotStatus>();
					
					
					
					Vector3 dirVector;
					
					dirVector = new Vector3();
					
					//NORTH (BOTTOM OF BOARD):
					if(posIndexFound == 0){
						
						dirVector = Vector3.back;
						
					}else 
					//SOUTH (TOP OF BOARD):
					if(posIndexFound == 1){
						
						dirVector = Vector3.forward;
						
					}else 
					//WEST (LEFT SIDE OF BOARD):
					if(posIndexFound == 2){
						
						dirVector = Vector3.left;
						
					}else 
					//EAST (RIGHT SIDE OF BOARD)
					if(posIndexFound == 3){
						
						dirVector = Vector3.right;
						
					}
					
					//DRAW RAY, RAYCAST ALONG JUMP DIRECTION
					RaycastHit hitInfoNew;
					int layerMaskNew = 1 << 8;
					Ray rayNew = new Ray(ss.transform.position, dirVector);
					if(Physics.Raycast(rayNew, out hitInfoNew, Mathf.Infinity , layerMaskNew)){
						
						Destroy(hitInfoNew.transform.gameObject.GetComponent<SlotStatus>().lastPeg);
						hitInfoNew.transform.gameObject.GetComponent<SlotStatus>().isEmpty = true;
					
					}
					
					
					
					isDragging = false;
					
					// In this mode nextPos is the last board point under the held pointer, not the
					// matched slot's position.
					currPin.transform.position = nextPos;
				
					currPin.GetComponent<Rigidbody>().useGravity = true;
					
					currPin.GetComponent<Rigidbody>().isKinematic = false;
					
					currPin = null;
					
				}
			
			}
			
			// On the press frame currPin is null, so the peg under the pointer is picked. Later
			// held frames keep nextPos under the pointer.
			if(Input.GetMouseButton(0)){
			
				if(currPin != null){
				
					isDragging = true;
					
					//DRAW RAY, RAYCAST TO BOARD
					RaycastHit hitInfo1;
					int layerMask1 = 1 << 8;
					Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray1, out hitInfo1, Mathf.Infinity , layerMask1)){
					
						Vector3 posAux = hitInfo1.transform.position;
						
						posAux.y = yHeightSelected;
						
						nextPos = posAux;
					
					}else{
						
						Vector3 posAux = currPin.transform.position;
						
						posAux.y = yHeightSelected;
						
						nextPos = posAux;
						
					}
				
				}else{
				
					//DRAW RAY, RAYCAST TO MOUSE
					RaycastHit hitInfo1;
					int layerMask1 = 1 << 10;
					Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
					if(Physics.Raycast(ray1, out hitInfo1, Mathf.Infinity , layerMask1)){
						
						currPin = hitInfo1.transform.gameObject;
						
						originPos = currPin.transform.position;
						
						currPin.GetComponent<Rigidbody>().velocity = Vector3.zero;
						
		                currPin.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		
					    currPin.GetComponent<Rigidbody>().useGravity = false; 
						
						currPin.GetComponent<Rigidbody>().isKinematic = true;
						
					}
					
				}
			
			}
			
		}else{
		
			// Tap mode commits only on a release that follows the one that set isDragging.
			if(Input.GetMouseButtonUp(0) && currPin != null && isDragging){
			
				bool isOnSlot = false;
			
				int posIndexFound = -1;
				
				GameObject[] slots = GameObject.FindGameObjectsWithTag("SlotArea");
				
				foreach(GameObject s in slots){
				
					if(s != null){
					
						s.GetComponent<Renderer>().enabled = false;
						
					}
					
				}
				
				//DRAW RAY, RAYCAST TO MOUSE
				RaycastHit hitInfo1;
				int layerMask1 = 1 << 8;
				Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray1, out hitInfo1, Mathf.Infinity , layerMask1)){
					
					GameObject tempSlot = hitInfo1.transform.gameObject;
					
					int indexPos = 0;
					foreach(GameObject gobjSP in board.possibleSlots){
					
						if(gobjSP != null && gobjSP.Equals(tempSlot)){
						
							isOnSlot = true;
							posIndexFound = indexPos;
							
							// Unlike drag mode, the peg lands exactly above the matched slot.
							Vector3 posAux = tempSlot.transform.position;
							
							posAux.y = yHeightSelected;
							
							nextPos = posAux;
						
						}
						
						indexPos++;
						
					}
					
				}
				
				
				if(isOnSlot == false){
				
					currPin.transform.position = originPos;
					
					//DRAW RAY, RAYCAST DOWNWARDS TO BOARD
					RaycastHit hitInfo1b;
					int layerMask1b = 1 << 8;
					Ray ray1b = new Ray(originPos, Vector3.down);
					if(Physics.Raycast(ray1b, out hitInfo1b, Mathf.Infinity , layerMask1b)){
						
						hitInfo1b.transform.gameObject.GetComponent<SlotStatus>().isEmpty = false;
						
					}
					
					isDragging = false;
				
					currPin.GetComponent<Rigidbody>().useGravity = true;
					
					currPin = null;
					
				}else{
				
					//MOVE TO NEW POS
					
					SlotStatus ss = board.possibleSlots[posIndexFound].GetComponent<SlotStatus>();
					
					
					
					Vector3 dirVector;
					
					dirVector = new Vector3();
					
					//NORTH (BOTTOM OF BOARD):
					if(posIndexFound == 0){
						
						dirVector = Vector3.back;
						
					}else 
					//SOUTH (TOP OF BOARD):
					if(posIndexFound == 1){
						
						dirVector = Vector3.forward;
						
					}else 
					//WEST (LEFT SIDE OF BOARD):
					if(posIndexFound == 2){
						
						dirVector = Vector3.left;
						
					}else 
					//EAST (RIGHT SIDE OF BOARD)
					if(posIndexFound == 3){
						
						dirVector = Vector3.right;
						
					}
					
					//DRAW RAY, RAYCAST ALONG JUMP DIRECTION
					RaycastHit hitInfoNew;
					int layerMaskNew = 1 << 8;
					Ray rayNew = new Ray(ss.transform.position, dirVector);
					if(Physics.Raycast(rayNew, out hitInfoNew, Mathf.Infinity , layerMaskNew)){
						
						Destroy(hitInfoNew.transform.gameObject.GetComponent<SlotStatus>().lastPeg);
						hitInfoNew.transform.gameObject.GetComponent<SlotStatus>().isEmpty = true;
					
					}
					
					
					
					isDragging = false;
					
					currPin.transform.position = nextPos;
				
					currPin.GetComponent<Rigidbody>().useGravity = true;
					
					currPin.GetComponent<Rigidbody>().isKinematic = false;
					
					currPin = null;
					
				}
			
			}else{
			
				// A first release with no peg picks one with isDragging false. The next release
				// sets isDragging, so FixedUpdate starts moving the peg toward the point under the
				// pointer.
				if(Input.GetMouseButtonUp(0)){
				
					if(currPin != null){
					
						isDragging = true;
						
						//DRAW RAY, RAYCAST TO BOARD
						RaycastHit hitInfo1;
						int layerMask1 = 1 << 8;
						Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
						if(Physics.Raycast(ray1, out hitInfo1, Mathf.Infinity , layerMask1)){
						
							Vector3 posAux = hitInfo1.transform.position;
							
							posAux.y = yHeightSelected;
							
							nextPos = posAux;
						
						}else{
							
							Vector3 posAux = currPin.transform.position;
							
							posAux.y = yHeightSelected;
							
							nextPos = posAux;
							
						}
					
					}else{
					
						//DRAW RAY, RAYCAST TO MOUSE
						RaycastHit hitInfo1;
						int layerMask1 = 1 << 10;
						Ray ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
						if(Physics.Raycast(ray1, out hitInfo1, Mathf.Infinity , layerMask1)){
							
							currPin = hitInfo1.transform.gameObject;
							
							originPos = currPin.transform.position;
							
							currPin.GetComponent<Rigidbody>().velocity = Vector3.zero;
							
			                currPin.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			
						    currPin.GetComponent<Rigidbody>().useGravity = false; 
							
							currPin.GetComponent<Rigidbody>().isKinematic = true;
						
						}
						
					}
				
				}
				
			}
		
		}

	}

	void FixedUpdate(){
	
		if(currPin != null && isDragging){
		
			// In FixedUpdate, Time.deltaTime is the fixed step. With a step of 0.02, t = 0.066, so
			// each step closes 6.6% of the remaining gap. While timeScale is 0 no steps run and
			// the peg stays still.
			currPin.transform.position = Vector3.Lerp(currPin.transform.position, nextPos, 3.3f*Time.deltaTime);
		
		}
	
	}
	
}
