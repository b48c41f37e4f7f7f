/*
 * Shows a loading caption in the saved language each frame, then once PauseTime seconds pass since
 * the scene loaded, opens the highway scene for the saved level.
 */
using UnityEngine;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;

public class SceneTimer : MonoBehaviour {
	public float PauseTime = 5.0F;

	void Update () {
		string lang = PlayerPrefs.GetString ("Lang", "EN");

		if (lang == "EN") {
			UILabel labelEN = (UILabel)GameObject.Find ("Label").GetComponent (typeof(UILabel));
			labelEN.text = "Loading..";
		} else {
			UILabel labelRU = (UILabel)GameObject.Find ("Label").GetComponent (typeof(UILabel));
			labelRU.text = "Загрузка..";
		}

		if (Time.timeSinceLevelLoad > PauseTime) {
			// With Level saved as 3 this builds "highway3"; with no saved Level it builds
			// "highway1".
			string gameLevel = "highway" + ObscuredPrefs.GetInt ("Level", 1).ToString ();
			Application.LoadLevel (gameLevel);
		}
	}
}
