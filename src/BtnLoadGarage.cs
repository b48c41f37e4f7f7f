/*
 * Loads the garage scene when the attached object is clicked.
 */
using UnityEngine;

public class BtnLoadGarage: MonoBehaviour 
{
	private void OnClick()
	{		
		
		Application.LoadLevel("garage");
	}
}
