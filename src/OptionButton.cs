/*
 * Makes a set of buttons act as one exclusive choice stored under KeyName.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class OptionButton : MonoBehaviour {
	
	public string KeyName;
	public int value;
	public Transform[] AllOptions;
	public Transform MyOption;
	public int valueDefault;
	
	void Start() {
		int GetValue = ObscuredPrefs.GetInt(KeyName, valueDefault);
		// The option whose value matches the stored value, or valueDefault if none is stored,
		// selects itself at start.
		if (GetValue == value) {
			SelectOption();
		}
	}
	
	void SelectOption() {
		ObscuredPrefs.SetInt(KeyName, value);
		// Only MyOption stays active; if it is not among AllOptions, every option is hidden.
		foreach (Transform t in AllOptions) {
			if (t != MyOption) {
				t.gameObject.SetActive(false);
			} else {
				t.gameObject.SetActive(true);
			}
		}
	}
	void OnClick() {
		SelectOption();
	}
	
}
