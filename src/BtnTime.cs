/*
 * On click, saves time under the Hour key in obscured prefs. It then hides the time panel and
 * shows the panel for the saved language.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BtnTime : MonoBehaviour {
	
	public float time;
	
	public GameObject EnPanel;
	public GameObject RuPanel;
	public GameObject TimePanel;

	string lang;
	
	void OnClick () {

		ObscuredPrefs.SetFloat("Hour",time);
		
		lang = PlayerPrefs.GetString("Lang","EN");
	 	EnPanel.SetActive(lang == "EN");
		RuPanel.SetActive(lang == "RU");
	 	TimePanel.SetActive(false);
		
		
	}
}
