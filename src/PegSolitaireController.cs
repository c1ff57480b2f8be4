using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the rules state in boardArray (-1 off the cross, 0 empty, 1 peg) and maps the same cells
/// to scene objects through the slot and pegOnSlot line arrays. x is the index inside a line array,
/// y is the line number, and boardArray is indexed [x, y].
/// </summary>
public class PegSolitaireController : MonoBehaviour {
	
	
	// CONSTRUCTS
	
	/// <summary>
	/// Current Peg being selected at the moment
	/// </summary>
	public GameObject currSelectedPeg;
	
	/// <summary>
	/// Last Peg selected before changing selection
	/// </summary>
	public GameObject lastSelectedPeg;
	
	/// <summary>
	/// Last Peg removed after moving one
	/// </summary>
	public GameObject lastRemovedPeg;
	
	/// <summary>
	/// Moves count since first moves
	/// </summary>
	public int movesCount;
	
	/// <summary>
	/// Prefab with particulas effect of peg removed.
	/// </summary>
	public GameObject[] prefabRemoveEffect;
	
	/// <summary>
	/// Audio of peg removing
	/// </summary>
	public AudioSource removeAudioEffect;
	
	/// <summary>
	/// Check if game is over
	/// </summary>
	public bool isGameOver;
	
	/// <summary>
	/// Board of peg solitaire
	/// </summary>
	public int[,] boardArray = new int[,]{	{ -1, -1, 1, 1, 1, -1, -1},
											{ -1, -1, 1, 1, 1, -1, -1},
											{  1,  1, 1, 1, 1,  1,  1},
											{  1,  1, 1, 0, 1,  1,  1},
											{  1,  1, 1, 1, 1,  1,  1},
											{ -1, -1, 1, 1, 1, -1, -1},
											{ -1, -1, 1, 1, 1, -1, -1}};
	/// <summary>
	/// LINE 0 GameObjects slots
	/// </summary>
	public GameObject[] boardSlots_line0 = new GameObject[7];
	
	/// <summary>
	/// LINE 1 GameObjects slots
	/// </summary>
	public GameObject[] boardSlots_line1 = new GameObject[7];
	
	/// <summary>
	/// LINE 2 GameObjects slots
	/// </summary>
	public GameObject[] boardSlots_line2 = new GameObject[7];
	
	/// <summary>
	/// LINE 3 GameObjects slots
	/// </summary>
	public GameObject[] boardSlots_line3 = new GameObject[7];
	
	/// <summary>
	/// LINE 4 GameObjects slots
	/// </summary>
	public GameObject[] boardSlots_line4 = new GameObject[7];
	
	/// <summary>
	/// LINE 5 GameObjects slots
	/// </summary>
	public GameObject[] boardSlots_line5 = new GameObject[7];
	
	/// <summary>
	/// LINE 6 GameObjects slots
	/// </summary>
	public GameObject[] boardSlots_line6 = new GameObject[7];
	
	
	
	/// <summary>
	/// LINE 0 PegOnSlot
	/// </summary>
	public GameObject[] pegOnSlots_line0 = new GameObject[7];
	
	/// <summary>
	/// LINE 1 PegOnSlot
	/// </summary>
	public GameObject[] pegOnSlots_line1 = new GameObject[7];
	
	/// <summary>
	/// LINE 2 PegOnSlot
	/// </summary>
	public GameObject[] pegOnSlots_line2 = new GameObject[7];
	
	/// <summary>
	/// LINE 3 PegOnSlot
	/// </summary>
	public GameObject[] pegOnSlots_line3 = new GameObject[7];
	
	/// <summary>
	/// LINE 4 PegOnSlot
	/// </summary>
	public GameObject[] pegOnSlots_line4 = new GameObject[7];
	
	/// <summary>
	/// LINE 5 PegOnSlot
	/// </summary>
	public GameObject[] pegOnSlots_line5 = new GameObject[7];
	
	/// <summary>
	/// LINE 6 PegOnSlot
	/// </summary>
	public GameObject[] pegOnSlots_line6 = new GameObject[7];
	
	/// <summary>
	/// Remaing pegs count
	/// </summary>
	public int pegsCount = 32;
	
	/// <summary>
	/// Countdown from -4 to 0
	/// </summary>
	public float secondsCount = -4f;
	
	/// <summary>
	/// Store valid positions for current peg selected
	/// </summary>
	public Vector2[] currValidPositions = new Vector2[4] 	{ new Vector2(0,0),
															  new Vector2(0,0),
															  new Vector2(0,0),
															  new Vector2(0,0)}; // 0 = TOP,  1 = RIGHT,  2 = DOWN,  3 = LEFT
	
	
	private bool logicFlag = true;
	
	
	void Start() {
		
		
	}
	
	void Update(){
		
		// GameOver is broadcast on every frame while isGameOver stays set, so receivers get it
		// repeatedly.
		if (isGameOver)
			BroadcastMessage("GameOver");
		
		
		// Countdown logic check...
		secondsCount += Time.deltaTime;
		
		if (currSelectedPeg != null){
			// Spins the selected peg about its own Y axis at 45 degrees per second.
			currSelectedPeg.transform.Rotate(0,Time.deltaTime*45f,0,Space.Self);
		}
		
		
		
		
		
		// Input down event to check selected peg
		if(Input.GetMouseButtonUp(0)){
			
			
			// Check if a peg is already selected
			if (currSelectedPeg != null){
				
				
				// Detect Slots by mousePosition
				Ray ray	= Camera.main.ScreenPointToRay(Input.mousePosition);
		   		RaycastHit hit;
				// Layer 8 holds the slot triggers, so only they can be hit while a peg is
				// selected.
				int slotTriggerLayerMask = 1<<8;
				
				
				// If Slot was detected, then trigger slotSelect event
				// Else, triggers pegSelect event
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, slotTriggerLayerMask)){
					
					TriggerSlotSelected(hit.collider.gameObject);
					
				} else {
					
					// A click that misses every slot trigger passes the selected peg back in,
					// which deselects it.
					TriggerPegSelected(currSelectedPeg);
					
				}
				
				
				
			// No peg is selected or slot
			}else{
				
				
				// Detect Pegs by mousePosition
				Ray ray	= Camera.main.ScreenPointToRay(Input.mousePosition);
		   		RaycastHit hit;
				// Layer 10 holds the peg colliders. They sit on a child of the peg object, so the
				// parent is passed.
				int pegLayerMask = 1<<10;
				
				
				// If Peg was detected, then trigger pegSelect event
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, pegLayerMask))
					TriggerPegSelected(hit.collider.transform.parent.gameObject);
				
				
			}
			
			
		}
		
		
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Check if the game is over until next move.
	/// </summary>
	/// <returns><c>true</c> if is over; otherwise, <c>false</c>.</returns>
	private bool GameOverCheck(){
		
		// Stays true only if no peg has a jump, meaning a neighbouring peg followed by an empty
		// cell inside 0..6.
		bool overFlag = true;
		
		
		for (int _x = 0; _x < 7; _x++){
			
			bool doubleBreak = false;
			for (int _y = 0; _y < 7; _y++){
				
				if (boardArray[_x,_y] == 1){
					
					// The body always runs exactly once, and break here leaves only the while.
					while (true){
						
						// First Check : UP peg
						if (_y-2 >= 0 && boardArray[_x,_y-1] ==  1 && boardArray[_x,_y-2] ==  0){
							overFlag = false;
							doubleBreak = true;
							break;
						}
						
						// Second Check : RIGHT PEG
						if (_x+2 <= 6 && boardArray[_x+1,_y] == 1 && boardArray[_x+2,_y] == 0){
							overFlag = false;
							doubleBreak = true;
							break;
						}
							
						// Third Check : DOWN
						if (_y+2 <= 6 && boardArray[_x,_y+1] ==  1 && boardArray[_x,_y+2] ==  0){
							overFlag = false;
							doubleBreak = true;
							break;
						}
						
						// Fourth Check : LEFT
						if (_x-2 >= 0 && boardArray[_x-1,_y] ==  1 && boardArray[_x-2,_y] ==  0){
							overFlag = false;
							doubleBreak = true;
							break;
						}
							
						
						// Anyway, we need to break the endless loop
						break;
						
					}
				}
				
				// Before continue to the next line, check if it's a doubleBreak first,
				// if it's a doubleBreak, it means that we found a valid move, so the 
				// game is not really over
				if (doubleBreak)
					break;
				
			}
			
			// Same as above
			if (doubleBreak)
				break;
			
		} // for "_X"
		
		
		// Is Game over?
		return overFlag;
		
	}
	
	
	
	
	
	
	/// <summary>
	/// Triggers the peg selected.
	/// </summary>
	/// <param name="peg">Peg.</param>
    public void TriggerPegSelected(GameObject peg){
		
		// Logic check... avoid multi-touch or spam-clicking
		if (logicFlag){
			logicFlag = false;
			
			// Return true if selected new peg or false if unselected the current
			bool isSelecting = IntentSelectNewPeg(peg);
			
			// Execute intent only if selected new peg
			if (isSelecting)
				IntentShowValidMoves(peg);
			
			
			logicFlag = true;
		}
	}
	
	
	
	
	
	/// <summary>
	/// Triggers the slot selected.
	/// </summary>
	/// <param name="slot">Slot.</param>
	public void TriggerSlotSelected(GameObject slot){
		
		// Logic check... avoid multi-touch or spam-clicking
		if (logicFlag){
			logicFlag = false;
			
			// First Slot is selected, so check if is a valid movement 
			// and then execute all informations above later
			if (currSelectedPeg != null){
				// A slot that is not a highlighted target cancels the selection: the peg drops
				// back to height 0 and every highlight is hidden.
				if (!IntentValidMove(slot)){
					currSelectedPeg.transform.position = new Vector3(currSelectedPeg.transform.position.x, 0f ,currSelectedPeg.transform.position.z);	
					if (currSelectedPeg != null){
						lastSelectedPeg = currSelectedPeg;
					}
					currSelectedPeg = null;
					
					
					// Executing remove valid pegs that turned on before
					foreach (Vector2 _vPos in currValidPositions){
						
						if (_vPos.x != 0f || _vPos.y != 0f){
							GameObject _slot = GameObject.Find("SlotTrigger_(" + _vPos.x.ToString() + "," + _vPos.y.ToString() + ")");
							if (_slot != null){
								
								_slot.GetComponent<Renderer>().enabled = false;
								
							}
						}
						
					}
					// (0,0) marks an unused direction. That cell is off the cross (-1), so it is
					// never a real target.
					currValidPositions = new Vector2[4] 	{ new Vector2(0,0),
																  new Vector2(0,0),
																  new Vector2(0,0),
																  new Vector2(0,0)};
				}
				
			}
			
			
			logicFlag = true;
		}
		
		
	}
	
	
	
	
	private bool IntentValidMove(GameObject slot){
		
		// Flag to check if new slot selected is within currValidPositions
		bool isValidSlot = false;
		
		
		// Getting name of selected slot
		int whatValidMove = -1; // 0 = TOP, 1 = RIGHT, 2 = DOWN and 3 = LEFT
		// Slot trigger names must read "SlotTrigger_(x,y)". For example, "SlotTrigger_(3,5)"
		// becomes " 3,5 ", and float.Parse accepts the surrounding spaces to give (3,5).
		string slotName = slot.name.Replace('(',' ').Replace(')',' ').Split('_')[1];
		Vector2 slotNamePositions = new Vector2(float.Parse(slotName.Split(',')[0]),float.Parse(slotName.Split(',')[1]));
		
		// Check if slot is within valid moves and define validMove index
		int _j = 0;
		foreach (Vector2 _vPos in currValidPositions){
			
			// If no entry matches, nothing moves and false is returned.
			if (slotNamePositions.Equals(_vPos)){
				
				isValidSlot = true;
				whatValidMove = _j;
				
			}
			
			_j++;
		}
		
		
		
		if (isValidSlot){
			
			
			// MOVE PEG
			currSelectedPeg.transform.position = new Vector3(slot.transform.position.x, 0f ,slot.transform.position.z);	
			
			
			
			// Check PEG that was going to be removed
			Vector2 _pegToRemove = slotNamePositions, _slotToClear = slotNamePositions;
			
			// The index must match how IntentShowValidMoves fills currValidPositions: 0 = y-2, 1 =
			// x+2, 2 = y+2, 3 = x-2 from the origin. Stepping back from the target gives the
			// jumped peg one step away and the origin two. For example, index 1 with target (4,3)
			// removes (3,3) and clears (2,3).
			if (whatValidMove == 0){
				
				// PEG REMOVING
				_pegToRemove.y++;
				_slotToClear.y = _slotToClear.y + 2f;
				
				
			}else if (whatValidMove == 1){
				
				_pegToRemove.x--;
				_slotToClear.x = _slotToClear.x - 2f;
				
			}else if (whatValidMove == 2){
				
				_pegToRemove.y--;
				_slotToClear.y = _slotToClear.y - 2f;
				
			}else if (whatValidMove == 3){
				
				_pegToRemove.x++;
				_slotToClear.x = _slotToClear.x + 2f;
				
			}
			
				
				
				
			// Remove Peg informations and visualProperties
			GameObject pegSlot_RemoveSlot, pegOnSlot;
			int effectToInstantiate = 0;
			
			pegSlot_RemoveSlot = GetSlotOn((int)_pegToRemove.x,(int)_pegToRemove.y);
			// The jumped peg is read here, before its pegOnSlot entry is nulled below.
			pegOnSlot = GetPegOnSlot((int)_pegToRemove.x,(int)_pegToRemove.y);
			
			// Check type of peg is on the slot
			string pegTypeOnSlot = pegOnSlot.transform.GetChild(0).name.Split('(')[0];
			if (pegTypeOnSlot.Equals("Zombie"))
				effectToInstantiate = 0;
			else
				effectToInstantiate = 1;
				
			
			// Instantiate removing effect and turn off peg
			Instantiate(prefabRemoveEffect[effectToInstantiate],pegOnSlot.transform.position, pegOnSlot.transform.rotation);
			// The peg is hidden, not destroyed, and lastRemovedPeg keeps the reference.
			pegOnSlot.gameObject.SetActive(false);
			
			removeAudioEffect.Play();
			
			// Logic Boardarray remove peg
			boardArray[(int)_slotToClear.x,(int)_slotToClear.y] = 0;
			SetPegOnSlot(null, (int)_slotToClear.x,(int)_slotToClear.y);
			
			boardArray[(int)_pegToRemove.x,(int)_pegToRemove.y] = 0;
			SetPegOnSlot(null, (int)_pegToRemove.x,(int)_pegToRemove.y);
			
			boardArray[(int)slotNamePositions.x,(int)slotNamePositions.y] = 1;
			SetPegOnSlot(currSelectedPeg, (int)slotNamePositions.x,(int)slotNamePositions.y);
			
			
			lastRemovedPeg = pegOnSlot;
			if (currSelectedPeg != null){
				lastSelectedPeg = currSelectedPeg;
			}
			currSelectedPeg = null;
			// Each jump removes exactly one peg, so pegsCount falls from 32 in step with
			// movesCount.
			pegsCount--;
			movesCount++;
			
			
			// Executing remove valid pegs that turned on before
			foreach (Vector2 _vPos in currValidPositions){
				if (_vPos.x != 0f || _vPos.y != 0f){
					GameObject _slot = GameObject.Find("SlotTrigger_(" + _vPos.x.ToString() + "," + _vPos.y.ToString() + ")");
					if (_slot != null){	
						_slot.GetComponent<Renderer>().enabled = false;	
					}
				}	
			}
			currValidPositions = new Vector2[4] 	{ new Vector2(0,0),
														  new Vector2(0,0),
														  new Vector2(0,0),
														  new Vector2(0,0)};
			
			
			
			
			// This must run after boardArray is updated, so the check sees the new position.
			if (GameOverCheck())
				isGameOver = true;
		}
			
		
		
		
		return isValidSlot;
		
	}
	
	
	private IEnumerator waitToKinematic(){
		
		yield return new WaitForSeconds(1.05f);
		
		if (currSelectedPeg == null){
			lastSelectedPeg.GetComponent<Rigidbody>().isKinematic = true;
		}else{
			currSelectedPeg.GetComponent<Rigidbody>().isKinematic = true;
		}
		
	}
	
	
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Tapping the selected peg again deselects it. Any other peg lowers the previous one and is
	/// raised to height 0.8. Highlights are cleared in both cases, and true is returned only for a
	/// new selection.
	/// </summary>
	private bool IntentSelectNewPeg(GameObject peg){
		
		// Flag for check if "select" or "unselect"
		bool selectingFlag = false;
		
		
		// Check if the same peg is already selected
		// If same peg, then simple order peg to turn off element
		// Else, order peg to turn on element and review slotSelectedPath
		if (peg.Equals(currSelectedPeg)){
			
			// Unselect peg
			peg.transform.position = new Vector3(peg.transform.position.x, 0f, peg.transform.position.z);	
			
			if (currSelectedPeg != null){
				lastSelectedPeg = currSelectedPeg;
			}
			currSelectedPeg = null;
			
			
			
		} else {
			
			
			if (currSelectedPeg != null){
				currSelectedPeg.transform.position = new Vector3(currSelectedPeg.transform.position.x, 0f, currSelectedPeg.transform.position.z);
			}
			
			
			// Select new peg
			peg.transform.position = new Vector3(peg.transform.position.x, 0.8f, peg.transform.position.z);	
			if (currSelectedPeg != null){
				lastSelectedPeg = currSelectedPeg;
			}
			currSelectedPeg = peg;
			
			selectingFlag = true;
			
		}
		
		
			// Executing reset valid pegs that turned on before
			foreach (Vector2 _vPos in currValidPositions){
				if (_vPos.x != 0f || _vPos.y != 0f){
					GameObject _slot = GameObject.Find("SlotTrigger_(" + _vPos.x.ToString() + "," + _vPos.y.ToString() + ")");
					if (_slot != null){
						_slot.GetComponent<Renderer>().enabled = false;
					}
				}
			}
			currValidPositions = new Vector2[4] 	{ new Vector2(0,0),
														  new Vector2(0,0),
														  new Vector2(0,0),
														  new Vector2(0,0)};
			
		
		return selectingFlag;
		
	}
	
	
	
	// Return true if sucess by calculating the selected peg and pegOnSlot
	private bool IntentShowValidMoves(GameObject peg){
		
		
		// Flag for return if there is any positions
		bool isValidPos = false;
		// Entries left at (0,0) mean no jump in that direction.
		Vector2[] _validPositions = new Vector2[4] 	{ new Vector2(0,0),
														  new Vector2(0,0),
														  new Vector2(0,0),
														  new Vector2(0,0)};
		
		
		// Return x,y position of selected slot
		Vector2 _selPegPositions = GetXYfromPeg(peg);
		// The peg must be recorded in a pegOnSlots_line array, otherwise GetXYfromPeg yields
		// (-1000,-1000).
		int _x = (int)_selPegPositions.x, _y = (int)_selPegPositions.y;
		
		
		// 1st check : Check possible UP slots
		if (_y-2 >= 0 && boardArray[_x,_y-2] == 0 && boardArray[_x,_y-1] == 1){
			
			isValidPos = true;
			_validPositions[0] = new Vector2(_x,_y-2); // First position is TOP
			
		}
		
		// 2nd check : Check possible RIGHT slots
		if (_x+2 <= 6 && boardArray[_x+2,_y] == 0 && boardArray[_x+1,_y] == 1){
			isValidPos = true;
			_validPositions[1] = new Vector2(_x+2,_y);
		}
		
		
		// 3rd check : Check possible DOWN slots
		if (_y+2 <= 6 && boardArray[_x,_y+2] == 0 && boardArray[_x,_y+1] == 1){
			isValidPos = true;
			_validPositions[2] = new Vector2(_x,_y+2);
		}
		
		// 4th check : Check possible LEFT slots
		if (_x-2 >= 0 && boardArray[_x-2,_y] == 0 && boardArray[_x-1,_y] == 1){
			isValidPos = true;
			_validPositions[3] = new Vector2(_x-2,_y);
		}
		
		
		// Turn on slotTriggers (positions, not actions)
		foreach (Vector2 _vPos in _validPositions){
			
			if (_vPos.x != 0f || _vPos.y != 0f){
				GameObject _slot = GameObject.Find("SlotTrigger_(" + _vPos.x.ToString() + "," + _vPos.y.ToString() + ")");
				if (_slot != null){
					
					_slot.GetComponent<Renderer>().enabled = true;
					
				}
			}
			
		}
		
		// Replaces the list that IntentSelectNewPeg has just hidden and cleared.
		currValidPositions = _validPositions;
		return isValidPos;
	}
	
	
	
	
	/// <summary>
	/// Gets the slot GameObject (not the peg) on the "x" and "y" by boardSlots_lines arrays.
	/// </summary>
	/// <returns>The slot GameObject selected by "x" and "y" in boardSlots_lines arrays.</returns>
	/// <param name="x">arrays index.</param>
	/// <param name="y">lines index.</param>
	public GameObject GetSlotOn(int x, int y){
		// A y outside 0..6 leaves a fresh array of nulls, so the result is null. x must still be
		// within 0..6.
		GameObject[] _init = new GameObject[7];
		
		if (y == 0)
			_init = boardSlots_line0;
		else if (y == 1)
			_init = boardSlots_line1;
		else if (y == 2)
			_init = boardSlots_line2;
		else if (y == 3)
			_init = boardSlots_line3;
		else if (y == 4)
			_init = boardSlots_line4;
		else if (y == 5)
			_init = boardSlots_line5;
		else if (y == 6)
			_init = boardSlots_line6;
		
		
			
		return _init[x];
	}
	
	
	
	
	
	/// <summary>
	/// Sets the GameObject PEG on the x and y by referenced pegOnSlots_lines arrays.
	/// </summary>
	/// <param name="peg">GameObject PEG or "null" peg.</param>
	/// <param name="x">arrays index.</param>
	/// <param name="y">lines index.</param>
	public void SetPegOnSlot(GameObject peg, int x, int y){
	
		
		// A y outside 0..6 changes nothing.
		if (y == 0)
			pegOnSlots_line0[x] = peg;
		else if (y == 1)
			pegOnSlots_line1[x] = peg;
		else if (y == 2)
			pegOnSlots_line2[x] = peg;
		else if (y == 3)
			pegOnSlots_line3[x] = peg;
		else if (y == 4)
			pegOnSlots_line4[x] = peg;
		else if (y == 5)
			pegOnSlots_line5[x] = peg;
		else if (y == 6)
			pegOnSlots_line6[x] = peg;
	}
	
	
	
	
	/// <summary>
	/// Gets the peg on a slot in x and y position by selected in pegOnSlots_lines arrays.
	/// </summary>
	/// <returns>The peg GameObject.</returns>
	/// <param name="x">arrays index.</param>
	/// <param name="y">lines index.</param>
	public GameObject GetPegOnSlot(int x, int y){
		GameObject[] _init = new GameObject[7];
		
		if (y == 0)
			_init = pegOnSlots_line0;
		else if (y == 1)
			_init = pegOnSlots_line1;
		else if (y == 2)
			_init = pegOnSlots_line2;
		else if (y == 3)
			_init = pegOnSlots_line3;
		else if (y == 4)
			_init = pegOnSlots_line4;
		else if (y == 5)
			_init = pegOnSlots_line5;
		else if (y == 6)
			_init = pegOnSlots_line6;
		
		
			
		return _init[x];
	}
	
	
	/// <summary>
	/// Scans lines 0 to 6 and returns (index in line, line number) for the first match. A null or
	/// unrecorded peg gives (-1000,-1000).
	/// </summary>
	private Vector2 GetXYfromPeg(GameObject peg){
		
		// Return value to class pegOnSlot with it own x and y
		Vector2 _return = new Vector2(-1000f,-1000f);
		
		if (peg != null){
			
			
			// Local refs
			int _i = 0, _j = 0;
			bool _flag = false;
			
			// PEG LINE 0
			foreach (GameObject _pegOnSlot in pegOnSlots_line0){
				// Once the peg is found, each remaining loop breaks on its first element.
				if (_flag)
					break;
				_j = 0;
				if (_pegOnSlot != null && _pegOnSlot.Equals(peg)){
					_return.x = _i; _return.y = _j;
					_flag = true;
				}
				_i++;
			}
			
			// PEG LINE 1
			_i = 0;
			foreach (GameObject _pegOnSlot in pegOnSlots_line1){
				if (_flag)
					break;
				_j = 1;
				if (_pegOnSlot != null && _pegOnSlot.Equals(peg)){
					_return.x = _i; _return.y = _j;
					_flag = true;
				}
				_i++;
			}
			
			// PEG LINE 2
			_i = 0;
			foreach (GameObject _pegOnSlot in pegOnSlots_line2){
				if (_flag)
					break;
				_j = 2;
				if (_pegOnSlot != null && _pegOnSlot.Equals(peg)){
					_return.x = _i; _return.y = _j;
					_flag = true;
				}
				_i++;
			}
			
			
			// PEG LINE 3
			_i = 0;
			foreach (GameObject _pegOnSlot in pegOnSlots_line3){
				if (_flag)
					break;
				_j = 3;
				if (_pegOnSlot != null && _pegOnSlot.Equals(peg)){
					_return.x = _i; _return.y = _j;
					_flag = true;
				}
				_i++;
			}
			
			// PEG LINE 4
			_i = 0;
			foreach (GameObject _pegOnSlot in pegOnSlots_line4){
				if (_flag)
					break;
				_j = 4;
				if (_pegOnSlot != null && _pegOnSlot.Equals(peg)){
					_return.x = _i; _return.y = _j;
					_flag = true;
				}
				_i++;
			}
			
			// PEG LINE 5
			_i = 0;
			foreach (GameObject _pegOnSlot in pegOnSlots_line5){
				if (_flag)
					break;
				_j = 5;
				if (_pegOnSlot != null && _pegOnSlot.Equals(peg)){
					_return.x = _i; _return.y = _j;
					_flag = true;
				}
				_i++;
			}
			
			// PEG LINE 6
			_i = 0;
			foreach (GameObject _pegOnSlot in pegOnSlots_line6){
				if (_flag)
					break;
				_j = 6;
				if (_pegOnSlot != null && _pegOnSlot.Equals(peg)){
					_return.x = _i; _return.y = _j;
					_flag = true;
				}
				_i++;
			}
		}// if pegOnSlot is not null (it'strue in this case =D)
		
		return _return;
	}
}
