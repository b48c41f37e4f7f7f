using UnityEngine;

public class ExitLevelButton: MonoBehaviour 
{
	/// <summary>
	/// Loading the garage scene unloads the current level.
	/// </summary>
	private void OnClick()
	{				
		Application.LoadLevel("garage");
	}
}
