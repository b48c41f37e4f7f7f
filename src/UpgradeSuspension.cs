using UnityEngine;

/// <summary>
/// Suspension settings for both axles, and how far the wheels move while it is fitted.
/// </summary>
public class UpgradeSuspension : MonoBehaviour {
	
	public float	suspension_travel;
	public float	suspension_rate;
	public float	bump_rate;
	public float	rebound_rate;
	public float	fast_bump_factor;
	public float	fast_rebound_factor;
	public float	delta_wheel_position;
	public float	delta_forward_wheel_position_dx;
	public float	delta_rear_wheel_position_dx;
}
