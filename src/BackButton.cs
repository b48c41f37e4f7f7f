/*
 * Returns to the scene named "menu" when the button is clicked.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

	void OnClick() {
		Application.LoadLevel("menu");
	}
}
