using UnityEngine;

/// <summary>
/// On the car's Hands object, beside SteerWheelIKControl. A button sets a hand's time; the new time
/// makes that hand let go of the wheel and come back.
/// </summary>
public class hands : MonoBehaviour {

	public float lhandDownTime;
	public float rhandDownTime;
	public float rhandDownStarterTime;

	private float lastLeft, lastRight, lastStarter;
	private SteerWheelIKControl ik;

	void Awake () {
		ik = (SteerWheelIKControl)gameObject.GetComponent(typeof(SteerWheelIKControl));
	}

	void Update () {
		// The lights take the left hand; the gear and the starter take the right one.
		if (lhandDownTime != lastLeft) {
			lastLeft = lhandDownTime;
			ik.left_hand_pause_start = lhandDownTime;
		}
		if (rhandDownTime != lastRight) {
			lastRight = rhandDownTime;
			ik.right_hand_pause_start = rhandDownTime;
		}
		if (rhandDownStarterTime != lastStarter) {
			lastStarter = rhandDownStarterTime;
			ik.right_hand_pause_start = rhandDownStarterTime;
		}
	}
}
