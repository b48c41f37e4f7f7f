/*
 * Holds lane transforms, a lane count and a speed limit; runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MidatorNav : MonoBehaviour {

	public Transform[] lanes;
	public int lanesCount = 2;
	public float Speed_Limit = 80;
	
	Renderer rend;
}
