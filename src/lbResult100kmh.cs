/*
 * Shows the player's stored 0–100 km/h time in the chosen language, or a no-result message.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class lbResult100kmh : MonoBehaviour {

	private float result_100kmh;
	private float result_100kmh_plus_4252;
	// Use this for initialization
	void Awake() {
		result_100kmh = ObscuredPrefs.GetFloat("result_100kmh", 10000);
		// The second value is expected to be the first plus 4252.
		result_100kmh_plus_4252 = ObscuredPrefs.GetFloat("result_100kmh_plus_4252", 14252);
		Debug.Log(result_100kmh + "+" + result_100kmh_plus_4252);
	}
	
	void Start () {
		var lang = PlayerPrefs.GetString("Lang", "EN");
		bool ok = ObscuredPrefs.GetBool("b_result_100mkh", false);
		// Unless the pair keeps that offset within 5, the result is treated as missing. For
		// example, 7.5 and 4259.5 give |4259.5 − 7.5 − 4252| = 0, so the result shows.
		if (Mathf.Abs(Mathf.Abs(result_100kmh_plus_4252) - Mathf.Abs(result_100kmh) - 4252) > 5) {
			ok = false;
		}
		// The "00.00" format turns 7.5 into "07.50".
		string s_100kmh = ObscuredPrefs.GetFloat("result_100kmh").ToString("00.00");
		if (!ok) {
			// Language defaults to "EN" here; any other value leaves the label unchanged.
			if (lang == "EN") SetText("My time: no result yet");
			if (lang == "RU") SetText("Мое время: пока нет результата");
		} else {
			if (lang == "EN") SetText("My time: " + s_100kmh);
			if (lang == "RU") SetText("Мое время: " + s_100kmh);
		}
	}
	
	void SetText(string newText)
	{
		UILabel label = (UILabel)gameObject.GetComponent(typeof(UILabel));
		label.text = newText;
	}
}
