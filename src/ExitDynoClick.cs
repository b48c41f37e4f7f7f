/*
 * On click, restores the dynamometer's original screen texture and fades out to levelName; an
 * empty name does nothing.
 */
using UnityEngine;

public class ExitDynoClick : MonoBehaviour {
	
	public string levelName;
	
	
	void OnClick() {
		if (!string.IsNullOrEmpty(levelName)) {
			Dynamometer dyno = (Dynamometer)GameObject.Find("Dynamometer").GetComponent(typeof(Dynamometer));
			dyno.RestoreTexture();
			
			FaderNGUI fader = (FaderNGUI)GameObject.Find("Fader").GetComponent(typeof(FaderNGUI));
			fader.FadeOut(levelName);
		}
	}
}
