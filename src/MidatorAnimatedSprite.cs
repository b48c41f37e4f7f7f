/*
 * Plays a sprite-sheet animation once while the quad stays turned toward the camera. Awake scales
 * the texture to one cell and starts on the top row. After StartAnimation, Update steps one cell
 * per frame length, left to right and then down a row. Once the last cell is reached, the next
 * Update stops the animation and can destroy this object or its root.
 */
using UnityEngine;

public class MidatorAnimatedSprite : MonoBehaviour 
{
	private Transform cam_transform;
	private Transform myTransform;
	public float Xframes;
	public float Yframes;
	public float FPS = 10;
	private float dx;
	private float dy;
	private float ox;
	private float oy;
	private int oxi;
	private int oyi;
	private int oxi_max;
	private int oyi_max;
	private float start_time;
	private float frame_length;
	private Material mat;
	private float last_frame_time;
	private int frame;
	private int max_frame;
	private bool started;
	private Vector2 offset;
	public bool destroy_;
	public bool destroy_root;

	void Awake()
	{
		offset = new Vector2();
		mat = renderer.material;
		myTransform = transform;
		if (!cam_transform)
			cam_transform = Camera.main.gameObject.transform;
		// With Xframes 4 and Yframes 2 this gives dx 0.25, dy 0.5, oxi_max 3, oyi_max 1, a
		// starting V offset of 0.5 and max_frame 7, for 8 cells.
		dx = 1 / Xframes;
		dy = 1 / Yframes;
		oxi_max = Mathf.RoundToInt(Xframes - 1);
		oyi_max = Mathf.RoundToInt(Yframes - 1);
		oyi = oyi_max;
		oy = dy * oyi_max;
		mat.SetTextureScale("_MainTex", new Vector2(dx, dy)); 
		frame_length = 1 / FPS;
		max_frame = Mathf.RoundToInt(Xframes * Yframes - 1);
	}

	void Update() 
	{
		// Points forward opposite to the camera's view direction, so the sprite lies parallel to
		// the view plane rather than turning toward the camera's position.
		myTransform.LookAt(myTransform.position + cam_transform.rotation * Vector3.back,
			cam_transform.rotation * Vector3.up);
		if (started)
		{
			if (frame < max_frame)
			{
				if ((Time.timeSinceLevelLoad - last_frame_time) > frame_length)
				{
					frame++;
					if (oxi >= oxi_max)
					{
						ox = 0;
						oy -= dy;
						oxi = 0;
						oyi--;
					}
					else
					{
						ox += dx;
						oxi++;
					}
					last_frame_time = Time.timeSinceLevelLoad;	
					SetFrameToMaterial();
				} 
			}
			else
			{
				started = false;
				if (destroy_)
					Destroy(gameObject);
				if (destroy_root)
					Destroy(gameObject.transform.root.gameObject);
			}
		}
	}

	private void SetFrameToMaterial()
	{
		offset.Set(ox, oy);
		mat.SetTextureOffset("_MainTex", offset);
	}
	public void StartAnimation()
	{
		start_time = Time.timeSinceLevelLoad;
		// The first cell shows for one frame length from now.
		last_frame_time = start_time;
		SetFrameToMaterial();
		started = true;
	}
}
