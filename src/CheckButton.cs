/*
 * Toggles a setting saved under KeyName in obscured prefs and shows it through CheckMark. Int mode
 * stores 0 or 1; bool mode stores true or false.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CheckButton : MonoBehaviour {
	
	public string KeyName;
	bool value;
	int ivalue;
	public Transform CheckMark;
	public bool useInt;
	public int defaultValue;
	
	// Use this for initialization
	void Start () {
		// Int mode falls back to defaultValue when the key is missing, and bool mode falls back to
		// false.
		if(useInt)
			  ivalue = ObscuredPrefs.GetInt(KeyName,defaultValue);
		else 
		      value = ObscuredPrefs.GetBool(KeyName,false);
		
		 ShowValue();
		
	}
	
	void OnClick(){
		if(useInt){
			// Any nonzero value, such as 2, becomes 0, and 0 becomes 1.
			if(ivalue == 0) ivalue = 1; else ivalue = 0;		
			ObscuredPrefs.SetInt(KeyName, ivalue);
		}else {
		  value = !value;
		  ObscuredPrefs.SetBool(KeyName, value);
		}
		
		ShowValue();
		
	}
	
	void ShowValue(){
		if(useInt){
			// Only exactly 1 shows the mark, so a stored 2 shows unchecked and a click turns it
			// into 0.
			if(ivalue == 1) CheckMark.gameObject.SetActive(true);
			 else CheckMark.gameObject.SetActive(false);
		}else { 
		CheckMark.gameObject.SetActive(value);
		}
	}
	
	
}
