/*
 * Loads the polygon scene when the attached object is clicked.
 */
using UnityEngine;

public class BtnPolygon: MonoBehaviour 
{
	private void OnClick()
	{				
		Application.LoadLevel("polygon");
	}
}
