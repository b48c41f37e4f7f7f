/*
 * On start, refreshes the text of the child Label. On click, stores useGyro in obscured prefs,
 * hides the time panel, and shows the panel for the saved language, which defaults to EN.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BtnControl : MonoBehaviour {
	
	string lang;
	public string sprite_EN;
	public string sprite_RU;
	
	public bool useGyro;	
	
	public GameObject EnPanel;
	public GameObject RuPanel;
	public GameObject TimePanel;
	// Use this for initialization
	void Start () {
		UpdateSprite();
	}
	
	void OnClick() {		
		ObscuredPrefs.SetBool("UseGyro",useGyro);
		
		lang = PlayerPrefs.GetString("Lang","EN");
	 	// A language other than EN or RU leaves both language panels hidden.
	 	EnPanel.SetActive(lang == "EN");
		RuPanel.SetActive(lang == "RU");
	 	TimePanel.SetActive(false);
	}
	
    public void UpdateSprite(){		
		// Needs a child named Label that carries a LangLabel.
		LangLabel label = (LangLabel)transform.FindChild("Label").gameObject.GetComponent(typeof(LangLabel));
		label.UpdateText();
	}
}
