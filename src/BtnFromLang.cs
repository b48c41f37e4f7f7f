/*
 * Keeps this object active only when the saved language, default EN, equals usedLang.
 */
using UnityEngine;

public class BtnFromLang : MonoBehaviour {
	
	public string usedLang;
	string lang;
	
	// Use this for initialization
	void Start () {
		lang = PlayerPrefs.GetString("Lang","EN");
		
		gameObject.SetActive(lang==usedLang);
	}	

}
