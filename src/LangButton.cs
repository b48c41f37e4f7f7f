/*
 * Saves the chosen language to the "Lang" preference, then has the menu reload its text.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class LangButton : MonoBehaviour {

	public string lang; //EN or RU
	
	void Start () {
	}
	
	void Update () {
	}
	void OnClick() {
		PlayerPrefs.SetString("Lang", lang);
		Menu M = (Menu)GameObject.Find("Menu").GetComponent(typeof(Menu));
		M.ReloadLanguage();
	}
}
