/*
 * Shows the EN or RU text according to the saved Lang, default EN. The text goes to this object's
 * UILabel when useNgui is set, and to its TextMesh otherwise.
 */
using UnityEngine;

public class LangLabel : MonoBehaviour
{
	public string RU;
	public string EN;
	private string lang;
	public bool useNgui;

	// Use this for initialization
	void Start ()
	{
		UpdateText();
	}

	void SetText(string newText)
	{
		if(useNgui){
		  UILabel label = (UILabel)gameObject.GetComponent(typeof(UILabel));
		  label.text = newText;
			
		} else {
		  TextMesh label = (TextMesh)gameObject.GetComponent(typeof(TextMesh));
		  label.text = newText;
	}
	}

	public void UpdateText()
	{
		lang = PlayerPrefs.GetString("Lang","EN");
		
		// Any other language leaves the current text unchanged.
		if(lang == "EN") SetText(EN);
		if(lang == "RU") SetText(RU);
	}
}
