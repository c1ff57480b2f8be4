/*
 * Finds and shows the legal jump targets for a selected peg on a slot board. PegSelected looks in
 * four directions along the board plane. In each direction, a target is a slot two steps away that
 * is empty, with an occupied slot between it and the selected slot. The result is stored in
 * possibleSlots.
 */
using UnityEngine;

public class BoardControl : MonoBehaviour {
  /// <summary>
  /// Rebuilt on each PegSelected call with a fixed index per direction: 0 forward, 1 back, 2 right,
  /// 3 left. A direction with no legal jump leaves its entry null.
  /// </summary>
  public GameObject[] possibleSlots;

  // Use this for initialization
  void Start () {
  }
  
  // Update is called once per frame
  void Update () {
  }

  public void PegSelected(GameObject peg, GameObject slot){
    possibleSlots = new GameObject[4];
    Ray forward = new Ray(slot.transform.position, Vector3.forward);
    Ray back = new Ray(slot.transform.position, Vector3.back);
    Ray right = new Ray(slot.transform.position, Vector3.right);
    Ray left = new Ray(slot.transform.position, Vector3.left);
    RaycastHit forwardInfo, backInfo, rightInfo, leftInfo;
    // Bit 8 set, so only colliders on layer 8 can be hit.
    int layerMask = 1 << 8;

    // A neighbour counts only if it lies within 1.75 units. For example, with slots 1.5 apart, a
    // slot at x=1.5 is found but one at x=3 is not.
    if(Physics.Raycast(forward, out forwardInfo, 1.75f, layerMask)){
      if(!forwardInfo.transform.gameObject.GetComponent<SlotStatus>().isEmpty){
        // This second ray starts from the occupied neighbour and looks one more step in the same
        // direction, for the landing slot.
        if(Physics.Raycast(new Ray(forwardInfo.transform.position, Vector3.forward), out RaycastHit r, 1.75f, layerMask)){
          if(r.transform.gameObject.GetComponent<SlotStatus>().isEmpty){
          // The landing slot becomes visible by enabling its Renderer. Back, right and left below
          // repeat this check with their own index.
          possibleSlots[0] = r.transform.gameObject;
           possibleSlots[0].GetComponent<Renderer>().enabled = true;
         }
       }
      }
    }

    if(Physics.Raycast(back, out backInfo, 1.75f, layerMask)){
      if(!backInfo.transform.gameObject.GetComponent<SlotStatus>().isEmpty){
        if(Physics.Raycast(new Ray(backInfo.transform.position, Vector3.back), out RaycastHit r, 1.75f, layerMask)){
          if(r.transform.gameObject.GetComponent<SlotStatus>().isEmpty){
            possibleSlots[1] = r.transform.gameObject;
            possibleSlots[1].GetComponent<Renderer>().enabled = true;
          }
        }
      }
    }

    if(Physics.Raycast(right, out rightInfo, 1.75f, layerMask)){
      if(!rightInfo.transform.gameObject.GetComponent<SlotStatus>().isEmpty){
        if(Physics.Raycast(new Ray(rightInfo.transform.position, Vector3.right), out RaycastHit r, 1.75f, layerMask)){
          if(r.transform.gameObject.GetComponent<SlotStatus>().isEmpty){
            possibleSlots[2] = r.transform.gameObject;
            possibleSlots[2].GetComponent<Renderer>().enabled = true;
          }
        }
      }
    }

    if(Physics.Raycast(left, out leftInfo, 1.75f, layerMask)){
      if(!leftInfo.transform.gameObject.GetComponent<SlotStatus>().isEmpty){
        if(Physics.Raycast(new Ray(leftInfo.transform.position, Vector3.left), out RaycastHit r, 1.75f, layerMask)){
          if(r.transform.gameObject.GetComponent<SlotStatus>().isEmpty){
            possibleSlots[3] = r.transform.gameObject;
            possibleSlots[3].GetComponent<Renderer>().enabled = true;
          }
        }
      }
    }
  }
}
