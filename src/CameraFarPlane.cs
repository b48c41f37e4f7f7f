/*
 * Entering this trigger sets the main camera's far clip distance to FarPlane.
 */
using UnityEngine;

public class CameraFarPlane : MonoBehaviour {
	public float FarPlane = 1000;
	
	void OnTriggerEnter()
	{
		Camera.main.farClipPlane = FarPlane;
	}
}
