using UnityEngine;

/// <summary>
/// A turbo: its boost pressure and the engine capacity at which it starts at 3000 rpm.
/// </summary>
public class UpgradeTurbo : MonoBehaviour {
	
	public float	maxPressure;
	public float	engine_capacity_for_3000rpm_start;
}
