/*
 * Saves the slider's current value as a float preference under key.
 */
using UnityEngine;

public class MySlider : MonoBehaviour {
	
	public string key;
	public UISlider slider;
	
	public void SetCurrentPercent() {
		Debug.Log(slider.value);
		PlayerPrefs.SetFloat(key, slider.value);
	}

}
