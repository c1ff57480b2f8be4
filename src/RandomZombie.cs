using UnityEngine;
using System.Collections;

/// <summary>
/// With randomizeTime 0 the figure is coloured once in Awake. With a positive value it is
/// recoloured every randomizeTime seconds.
/// </summary>
public class RandomZombie : MonoBehaviour {
	
	public float randomizeTime;
	public bool randomYRotation = true;
	public bool randomMaterialsColor = true;
	public Color randomMinRangeColor = Color.white, randomMidRangeColor = Color.gray, randomMaxRangeColor = Color.black;
	
	void Awake () {
	
		// Random rotation on Y axis
		if (randomYRotation)
			transform.Rotate(0f,Random.Range(0f,359f),0f, Space.Self);
		
		
		
		// Randomize color
		if (randomMaterialsColor && randomizeTime == 0){
			
			// Get random color
			Color randomColor; float _chooseColor = Random.Range(0f,1f);
			// Each range colour has roughly a one-in-three chance. Lerping from black with t in
			// 2..3.3 scales the colour by t; for example, the default grey 0.5 becomes 1.0 to
			// 1.65.
			if (_chooseColor < 0.33f)
				randomColor = Color.LerpUnclamped(Color.black,randomMinRangeColor, Random.Range(2f,3.3f));
			else if (_chooseColor > 0.67f)
				randomColor = Color.LerpUnclamped(Color.black,randomMaxRangeColor, Random.Range(2f,3.3f));
			else
				randomColor = Color.LerpUnclamped(Color.black,randomMidRangeColor, Random.Range(2f,3.3f));
			
			
			
			// Foreach for all renderer in childrens
		 	foreach(Renderer renderers in gameObject.GetComponentsInChildren<Renderer>()){
				
				// Foreach for all material inside each renderer
				foreach (Material material in renderers.materials){
					
					
					// Check which material i'll change
					string _matType = material.name.Split('_')[0];
					
					switch (_matType){
						
						// Materials named "Cerebro" before the first '_' keep their own colour.
						case "Cerebro":
							// Nothing
							break;
							
						default:
							material.color = randomColor;
							break;
					}
					
				}
			}
			
		}
		
		
	}
	
	void Start () {
	
		// Call coroutine for randomize color by time
		StartCoroutine(randomizeColorCoroutine());
		
	}
	
	void Update () {
	
		
		
	}
	
	private IEnumerator randomizeColorCoroutine(){
		
		
		// Check if it already had instantiated
		if (randomMaterialsColor && randomizeTime > 0){
			
			
			// Randomize color
			float choose = Random.Range(0f,1f);
			
			Color randomColor; 
			
			if (choose < 0.33f)
				randomColor = Color.LerpUnclamped(Color.black,randomMinRangeColor, Random.Range(2f,3.3f));
			else if (choose > 0.67f)
				randomColor = Color.LerpUnclamped(Color.black,randomMaxRangeColor, Random.Range(2f,3.3f));
			else
				randomColor = Color.LerpUnclamped(Color.black,randomMidRangeColor, Random.Range(2f,3.3f));
			
			
			
			// Foreach for all renderer in childrens
		 	foreach(Renderer renderers in gameObject.GetComponentsInChildren<Renderer>()){
					
					// Foreach for all material inside each renderer
					foreach(Material material in renderers.materials){
						
						
						// Check which material i'll change
						string _matType = material.name.Split('_')[0];
						
						switch (_matType){
							
							case "Cerebro":
								// Nothing
								break;
								
							default:
								material.color = randomColor;
								
								// Emission follows the new colour only where it is already lit, so
								// unlit materials stay unlit.
								if (material.GetColor("_EmissionColor") != Color.black){
									material.SetColor("_EmissionColor",randomColor);
								}
								
								
								break;
						}
						
					}
			}
			
		}
		
		
		// Recursive
		yield return new WaitForSeconds(randomizeTime);
		// When randomizeTime is 0 or below, this restart recolours nothing.
		StartCoroutine(randomizeColorCoroutine());
		
		
	}
	
	
	
}
