/*
 * Arrow settings copied to DashBoard when a boost gauge is fitted.
 */
using UnityEngine;

public class UpgradeBoostGauge : MonoBehaviour {
	
	public float start_angle_boost_arrow;
	public float boost_arrow_factor;
	public Transform boost_arrow;
}
