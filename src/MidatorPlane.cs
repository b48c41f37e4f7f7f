/*
 * Validate places the object at from and aims it at to, only once. Update then flies it toward to
 * at 80 units per second and destroys it within about 14.1 units, a squared distance under 200.
 */
using UnityEngine;

public class MidatorPlane : MonoBehaviour {
	public Transform from;
	public Transform to;
	private Transform mt;
	private bool valid;
	
	public void Validate()
	{
		if (!valid)
		{
			mt = gameObject.transform;
			mt.position = from.position;
			mt.forward = to.position - transform.position;
			Debug.Log("plane started");
			valid = true;
		}
	}
	
	void Update () 
	{
		if (valid)
		{
			mt.forward = to.position - transform.position;
			mt.position = mt.position + Time.deltaTime * mt.forward * 80;
			if ((mt.position - to.position).sqrMagnitude < 200.0f)
			{
				Debug.Log("plane destroyed");
				Object.Destroy(gameObject);
			}
		}
	}
} 
