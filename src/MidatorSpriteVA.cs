/*
 * Turns the object every frame, in edit mode too, so its forward axis points at the main camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MidatorSpriteVA : MonoBehaviour 
{
	private Transform cam_transform;
	private Transform myTransform;
	
	void Awake() 
	{ 
		if (!cam_transform)
			cam_transform = Camera.main.gameObject.transform;
		myTransform = transform;
	}
	
	void Update() 
	{ 
		myTransform.LookAt(cam_transform);
	}
}
