using UnityEngine;

/// <summary>
/// Hides the assigned popup object, which may be other than this one.
/// </summary>
public class CloseThis : MonoBehaviour {

	public GameObject popupGobj;	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Hide(){
	
		popupGobj.SetActive(false);
	
	}
	
}
