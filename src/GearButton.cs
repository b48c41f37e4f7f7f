/*
 * Shifts gear on the player's car by GearDelta. If hands are enabled, it also marks the time of
 * the shift for the right-hand animation.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GearButton : MonoBehaviour {
	
	public int GearDelta;
	private Transform pcar;
	private AxisCarController ac;
	private hands ha;
	private bool useHands;

	void OnClick() {
		// The first click only resolves the references and does not shift.
		if (!pcar) {
			SetPcar();
		} else {
			ac.gearDelta = GearDelta;
			if (useHands) {
				ha.rhandDownTime = Time.timeSinceLevelLoad;
			}
		}
	}
	public void SetPcar() {
		Highway H = (Highway)GameObject.Find("highway").GetComponent(typeof(Highway));
		pcar = H.car.transform;
		ac = (AxisCarController)pcar.gameObject.GetComponent(typeof(AxisCarController));
		// The "hands" preference counts as on unless it is stored as zero or less. The hands
		// component is looked up only when the preference is on, so ha stays null otherwise.
		useHands = ObscuredPrefs.GetInt("hands", 1) > 0;
		if (useHands) {
			AxisCarController AC = (AxisCarController)H.car.GetComponent(typeof(AxisCarController));
			ha = (hands)AC.Hands.gameObject.GetComponent(typeof(hands));
		}
	}
}
