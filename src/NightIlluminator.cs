/*
 * Sets the listed materials' _EmissionLM to 1.3 at night and 0 by day, following Highway.isNight
 * whenever it changes.
 */
using UnityEngine;

public class NightIlluminator : MonoBehaviour {
	public Material[] materials; 
	private Highway hw;
	private bool isNight;
	
	void Start () 
	{
		hw =(Highway)GameObject.Find("highway").GetComponent(typeof(Highway)); 
		// Calling CheckNight with isNight false and then true makes exactly one call write, so the
		// materials match the current state at start.
		isNight = false;
		CheckNight();
		isNight = true;
		CheckNight();
	}
	
	void Update () 
	{
		CheckNight();
	}
	
	void CheckNight()
	{
		if (isNight != hw.isNight)
		{
			if (hw.isNight)
			{
				foreach (Material m in materials)
				{
					m.SetFloat("_EmissionLM", 1.3f);
				}
			} else
			{
				foreach (Material m in materials)
				{
					m.SetFloat("_EmissionLM", 4 * 0.0f);
				}
			}
			isNight = hw.isNight;
		}
	}
}
