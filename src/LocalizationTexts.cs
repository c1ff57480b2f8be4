using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Sets each listed text from the language table, keyed by the part of its object name after the
/// first underscore.
/// </summary>
public class LocalizationTexts : MonoBehaviour {

	public Text[] textsToTranslate;
	
	// Use this for initialization
	void Start () {
	
		LanguageManager langMng = LanguageManager.Instance;
		
		// Subscribed before ChangeLanguage so later language changes also refresh the texts.
		langMng.OnChangeLanguage += OnChangeLanguage;
        
		string langId = "en";
        
		// Any system language other than Spanish or Portuguese falls back to English.
		if(Application.systemLanguage == SystemLanguage.Spanish){
		
			langId = "es";
		
		}else if(Application.systemLanguage == SystemLanguage.Portuguese){
		
			langId = "pt";
		
		}
        
		langMng.ChangeLanguage(langId);
		
		SetupTranslatedTexts(langMng);
		
	}
	
	// Update is called once per frame
	void Update () {
	
		
	
	}
	
	// The manager outlives the scene, so the handler leaves with this component.
	void OnDestroy(){
	
		LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
	
	}
	
	void OnChangeLanguage(LanguageManager lngMng){
	
		SetupTranslatedTexts(lngMng);
	
	}
	
	void SetupTranslatedTexts(LanguageManager lngMng){
	
		foreach(Text tt in textsToTranslate){
		
			string key = tt.name.Split(new char[]{'_'})[1];
		
			tt.text = lngMng.GetTextValue(key);
		
		}
	
	}
	
}
