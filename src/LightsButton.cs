/*
 * Switches the player's car lights, and records the left-hand time when hands are enabled.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class LightsButton : MonoBehaviour {

	private Transform pcar;
	private AxisCarController ac;
	private Highway hw;
	private hands ha;
	private bool useHands;
	
	void OnClick() {
		// The controller is looked up again on every click, so a click before Start has set pcar
		// would fail.
		AxisCarController ac = (AxisCarController)pcar.gameObject.GetComponent(typeof(AxisCarController));
		ac.NeedSwitchLight = true;
		if (useHands) {
			ha.lhandDownTime = Time.timeSinceLevelLoad;
		}
	}
	/// <summary>
	/// References are resolved once at start, unlike the gear and camera buttons, which do it on
	/// their first click.
	/// </summary>
	void Start() {
		Highway H = (Highway)GameObject.Find("highway").GetComponent(typeof(Highway));
		pcar = H.car.transform;
		useHands = ObscuredPrefs.GetInt("hands", 1) > 0;
		if (useHands) {
			AxisCarController AC = (AxisCarController)H.car.GetComponent(typeof(AxisCarController));
			ha = (hands)AC.Hands.gameObject.GetComponent(typeof(hands));
		}
	}
}
