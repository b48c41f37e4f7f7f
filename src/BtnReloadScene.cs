/*
 * Loads the scene named by sceneName, set per button, when clicked.
 */
using UnityEngine;

public class BtnReloadScene: MonoBehaviour 
{
	public string sceneName;
	
	private void OnClick()
	{	
		
		Application.LoadLevel(sceneName);
	}
}
