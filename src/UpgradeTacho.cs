using UnityEngine;

/// <summary>
/// A second tacho needle that the dashboard turns while the part is fitted.
/// </summary>
public class UpgradeTacho : MonoBehaviour {
	
	public Transform	tacho_needle;
	public float		RPMFactor;
	public float		tacho_needle_start_angle;
}
