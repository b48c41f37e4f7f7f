/*
 * On click, shows the options panel when showOptions is true and hides the saved language's panel,
 * or does the reverse when showOptions is false.
 */
using UnityEngine;

public class BtnTimeSelMode : MonoBehaviour {
	
	public GameObject EnPanel;
	public GameObject RuPanel;
	public GameObject OptionsPanel;
	public bool showOptions;
	
	void OnClick () {
	
		
		string lang = PlayerPrefs.GetString("Lang","EN");
		
		// Any language other than EN or RU leaves both language panels untouched.
		if(lang == "EN") EnPanel.SetActive(!showOptions); 
	 	if(lang == "RU") RuPanel.SetActive(!showOptions); 
		
		OptionsPanel.SetActive(showOptions);
		
	}
}
