/*
 * Loads the carselect scene when the attached object is clicked.
 */
using UnityEngine;

public class BtnMenuCarSelect : MonoBehaviour {
	
	void OnClick() {
	 	Application.LoadLevel("carselect");
	}
}
