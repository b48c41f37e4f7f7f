/*
 * Fades the assigned transparent material by the XZ distance |dx| + |dz| to the object named Cam.
 * Past visibleRadius, this renderer is hidden.
 */
using UnityEngine;

public class MidatorTransparentRadius : MonoBehaviour {
	
	private Transform cam;
	private Transform tr;
	private Color c;
	private float r;
	public float minRad = 10.0f;
	public float maxRad = 20.0f;
	public float visibleRadius = 100.0f;
	private float a;
	public Material TransparentMaterial;
	
	void Start () 
	{
		tr = gameObject.transform;
		cam = GameObject.Find("Cam").transform;
		c = new Color(1, 1, 1, 1);
	}
	
	void Update () 
	{
		r = Mathf.Abs(cam.position.x - tr.position.x) + Mathf.Abs(cam.position.z - tr.position.z);
		renderer.enabled = r<visibleRadius;
		if (r<visibleRadius)
		{
			if (r>maxRad) a=1;
			// Alpha is 0 under minRad, 1 over maxRad and linear between them; with 10 and 20, r =
			// 15 gives 0.5.
			if (r<=maxRad && r>=minRad) a=(r-minRad)/(maxRad-minRad);
			if (r<minRad) a=0;
			c.a = a;
			TransparentMaterial.SetColor("_TintColor", c);
		}
	}
}
