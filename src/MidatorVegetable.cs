/*
 * Culls and billboards a vegetation sprite by its XZ distance |dx| + |dz| to the main camera. The
 * cut-off comes from the saved "trees" setting, with 250 as the default. Awake sets the starting
 * visibility. Update checks only every check_frame frames, turning visible sprites about the
 * vertical axis and switching the renderer as the sprite crosses the cut-off. AlignToGround moves
 * the object onto the point a downward ray hits.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class MidatorVegetable : MonoBehaviour 
{
	private Transform cam_transform;
	private Transform myTransform;

	private int layerMask = Physics.DefaultRaycastLayers;
	
	private float far;
	
	private int frame_count = 0;
	private int check_frame = 0;
	
	private bool visible = true;
	
	void Awake() 
	{ 
		SetInvisible();
		if (!cam_transform)
		{
			cam_transform = Camera.main.gameObject.transform;
            far = ObscuredPrefs.GetInt("trees", 250);
        }
		myTransform = transform;
		if (Mathf.Abs(cam_transform.position.x - myTransform.position.x) + 
			Mathf.Abs(cam_transform.position.z - myTransform.position.z) > far)
			SetInvisible();
		else
			SetVisible();
		
		// The upper bound is exclusive, so the interval is 3 to 7 frames, which spreads instances'
		// checks over different frames; with 5, checks run on frames 5, 10 and 15.
		check_frame = Random.Range(3, 8);
	}
	
	void Update() 
	{ 
		frame_count++;
		if (frame_count == check_frame)
		{
			if (visible){
				myTransform.LookAt(new Vector3(cam_transform.position.x, myTransform.position.y, 
					cam_transform.position.z), Vector3.up);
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
			frame_count = 0;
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
	
	public void AlignToGround()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position + Vector3.up*25, -45*transform.up, out hit, 45, layerMask))
		{
			transform.position = hit.point;
		}
	}
}
