/*
 * Turns a sprite about the vertical axis to face the camera, in edit mode too. It hides the
 * renderer when the XZ distance |dx| + |dz| is over far and shows it again once the distance is
 * under far.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MidatorSpriteOpt : MonoBehaviour {
	private Transform cam_transform;

	private Transform myTransform;
    public float far = 250.0f;
	
	private bool visible = true;
	
	void Awake() 
	{ 
		if (!cam_transform)
			cam_transform = Camera.main.gameObject.transform;
		myTransform = transform;
		if (!cam_transform)
			far = 250.0f;
	
	}
	
	void Update() 
	{ 
	   if (visible){
		myTransform.LookAt(new Vector3(cam_transform.position.x, myTransform.position.y, 
			cam_transform.position.z), Vector3.up);
		// Camera at (0, 0) and sprite at (100, 200) in XZ gives 300, which is over 250, so the
		// sprite hides. A hidden sprite stops turning.
		if (Mathf.Abs(cam_transform.position.x - myTransform.position.x) + 
			Mathf.Abs(cam_transform.position.z - myTransform.position.z) > far)
			SetInvisible();
	   }
	   else
	   {
	   	if (Mathf.Abs(cam_transform.position.x - myTransform.position.x) + 
			Mathf.Abs(cam_transform.position.z - myTransform.position.z) < far)
			SetVisible();
	   }
	}
	
	private void SetInvisible()
	{
		renderer.enabled = false;
		visible = false;
	}
	
	private void SetVisible()
	{
		renderer.enabled = true;
		visible = true;
	}
}
