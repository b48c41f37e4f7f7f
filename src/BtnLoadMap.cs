/*
 * Loads the map scene when the attached object is clicked.
 */
using UnityEngine;

public class BtnLoadMap: MonoBehaviour 
{
	private void OnClick()
	{		
		
		Application.LoadLevel("map");
	}
}
