using UnityEngine;

/// <summary>
/// Material pools that MidatorCarNumber picks plate numbers and regions from.
/// </summary>
public class CarNumbers : MonoBehaviour {
	
	public Material[] numbers;
	public Material[] regions;
	public Material[] cool_numbers;
	public Material[] cool_regions;
	
	void Start () {
	}
	
	void Update () {
	}
}
