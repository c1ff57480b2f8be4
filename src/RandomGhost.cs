using UnityEngine;
using System.Collections;

public class RandomGhost : MonoBehaviour {
	
	public bool randomYRotation = true;
	public bool randomMaterialsColor = true;
	
	void Awake () {
	
		if (randomYRotation)
			transform.Rotate(0f,Random.Range(0f,359f),0f, Space.Self);
		
			
	}
	
	
	void Start () {
	
		
		// Rainbow eyes routine...
		StartCoroutine(RainbowEyesCoroutine());
		
		
	}
	
	void Update () {
	
		
		
	}
	
	/// <summary>
	/// Restarts itself every 0.5 seconds for as long as the object runs coroutines.
	/// </summary>
	private IEnumerator RainbowEyesCoroutine(){
		
		
		
		// Rainbow eyes random color
		if (randomMaterialsColor){
			
			
			// Foreach for all renderer in childrens
		 	foreach(Renderer renderers in gameObject.GetComponentsInChildren<Renderer>()){
				
				
				// Generate randomColor returned
				Color randomColor = Color.LerpUnclamped( 	new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f)), 
															new Color(Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0f,1f)),
															Random.Range(-3f,3f));
				
				
				// Foreach for all materials inside renderers
				foreach (Material material in renderers.materials){
					
					
					// Check which material i'll change
					string _matType = material.name.Split('_')[0];
					
					// Only materials whose name before the first '_' is "Olhos" take the colour. A
					// t in -3..3 can push channels out of 0..1; for example, 0.2 to 0.5 with t = 3
					// gives 1.1.
					switch (_matType){
						
						case "Olhos":
							material.SetColor("_EmissionColor",randomColor);
							break;
							
					}
					
				}
			}
		}
		
		yield return new WaitForSeconds(0.5f);
			
		StartCoroutine(RainbowEyesCoroutine());
		
	}
}
