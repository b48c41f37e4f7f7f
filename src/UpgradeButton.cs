/*
 * Runs one button in the upgrade menu. Init hides the button if its upgrade is missing under the
 * Upgradable object or a prerequisite is not installed; otherwise it fills the labels and sizes
 * the icon. OnClick toggles the upgrade through Upgradable and then refreshes the labels.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour {
	
	public string upgrade_caption;
	public UISprite icon;
	public UILabel	labelCaption;
	public UILabel	labelState;
	
	public AudioSource	sndUpgrade;
	public AudioSource	sndError;
	
	string lang;
	
	bool	installed = false;
	Upgrade u;
	
	bool	canInstall = true;
	
	public void Init() {
		
		// A missing child converts to false through Unity's object-to-bool rule, so the button
		// hides and stays blocked.
		if (GameObject.Find ("Upgradable").transform.FindChild(upgrade_caption) == false) {
			
			canInstall = false;
			gameObject.SetActive(false);
			return;
			
		}
		
		u = (Upgrade) GameObject.Find ("Upgradable").transform.FindChild(upgrade_caption).GetComponent(typeof(Upgrade));
		
		// Each name in requireList must be an existing child whose installed field is true. The
		// first name that fails hides the button.
		foreach (string p in u.requireList) {
			
			Debug.Log (p);
						
			Upgrade pre = (Upgrade) GameObject.Find ("Upgradable").transform.FindChild(p).GetComponent(typeof(Upgrade));
			
			if (pre.installed != true) {
				
				canInstall = false;
				gameObject.SetActive(false);
				return;
				
			}
			
		}
		
		lang = PlayerPrefs.GetString("Lang", "RU");
		
		CheckInstalled();
		icon.spriteName = upgrade_caption;
		
		UISpriteData s = icon.GetAtlasSprite();
		
		// The longer side becomes 110 and the other keeps the ratio. A 200x100 sprite gives 110 by
		// 55, and a 100x200 sprite gives 55 by 110.
		float ratio = (float)s.width/s.height;
		
		if (s.width > s.height) {
			icon.width = 110;
			icon.height = Mathf.RoundToInt(110/ratio);
		} else {
			icon.height = 110;
			icon.width = Mathf.RoundToInt(110*ratio);
		}
		
		return;

	}

	void OnClick() {
		
		if (canInstall == true) {
			
			// The toggle direction comes from the saved flag last read in CheckInstalled.
			if (installed == false) {
				Upgradable up;
				up = (Upgradable)GameObject.Find ("Upgradable").GetComponent(typeof(Upgradable));
				up.InstallUpgrade(GameObject.Find ("Upgradable").transform.FindChild(upgrade_caption).gameObject);
				
				CheckInstalled();
			} else {
				Upgradable up;
				up = (Upgradable)GameObject.Find ("Upgradable").GetComponent(typeof(Upgradable));
				up.UnistallUpgrade(GameObject.Find ("Upgradable").transform.FindChild(upgrade_caption).gameObject);
				
				CheckInstalled();
			}
			
			sndUpgrade.Play();	
		} else {
			sndError.Play();
		}
	}

	/// <summary>
	/// Reads the saved flag, not the Upgrade's installed field. The labels change only for EN or
	/// RU.
	/// </summary>
	void CheckInstalled() {
		if (canInstall == true) {
			Upgradable up;
			up = (Upgradable)GameObject.Find ("Upgradable").GetComponent(typeof(Upgradable));
			installed = up.IsInstalled(upgrade_caption);
	
			if (lang == "EN") {		
				labelCaption.text = u.cap_eng;
				if (installed)
					labelState.text = "installed";
				else
					labelState.text = "";
	
			}
	
			if (lang == "RU") {
				labelCaption.text = u.cap_rus;
				if (installed)
					labelState.text = "установлено";
				else
					labelState.text = "";
			}
		}
	}
}
