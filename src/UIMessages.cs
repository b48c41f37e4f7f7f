/*
 * Shows a message panel with the given header and text, and hides it by deactivating that panel.
 */
using UnityEngine;

public class UIMessages : MonoBehaviour {

	public GameObject message;
	public UISprite msgSprite;
	public UILabel msgHeader;
	public UILabel msgText;
	
	public void ShowMessage(string header, string text){
		message.SetActive(true);
		msgHeader.text = header;
		msgText.text = text;
	}
	
	public void HideMessage(){
		message.SetActive(false);
	}
}
