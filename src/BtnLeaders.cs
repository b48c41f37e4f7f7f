/*
 * Loads the lb100kmh scene when the attached object is clicked.
 */
using UnityEngine;

public class BtnLeaders: MonoBehaviour 
{
	private void OnClick()
	{				
		Application.LoadLevel("lb100kmh");
	}
}
