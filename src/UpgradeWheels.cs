using UnityEngine;

/// <summary>
/// Wheels that replace the stock ones: their models, tires, sizes, mass and grip.
/// </summary>
public class UpgradeWheels : MonoBehaviour {
	
	public Transform[]			upgWheels;
	public CarDynamics.Tires	tiresFront;
	public CarDynamics.Tires	tiresRear;
	public float	radius;
	public float	rim_radius;
	public float	wheel_width;
	public float	wheel_mass;
	public float	forwardGripFactor;
	public float	sidewaysGripFactor;
}
