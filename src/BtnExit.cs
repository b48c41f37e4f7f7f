/*
 * Quits the application when the attached object is clicked.
 */
using UnityEngine;

public class BtnExit : MonoBehaviour {
	
	void OnClick () {
		Application.Quit();
		
	}
}
