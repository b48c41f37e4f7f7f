/*
 * On start, sets the _EmissionLM value of this renderer's material to 4.
 */
using UnityEngine;

public class ForceIllumination : MonoBehaviour {
	
	void Start () 
	{
		renderer.material.SetFloat("_EmissionLM", 4 * 1);
	}
	
	void Update () 
	{
	
	}
}
