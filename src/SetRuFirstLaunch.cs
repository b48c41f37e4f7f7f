using UnityEngine;

public class SetRuFirstLaunch : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only a launch with no "first" key forces Russian. Later language choices are kept.
		int first = PlayerPrefs.GetInt("first", 0);
		if(first == 0){
			PlayerPrefs.SetString("Lang", "RU");
			PlayerPrefs.SetInt("first", 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
