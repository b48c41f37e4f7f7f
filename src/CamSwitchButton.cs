/*
 * On the first click, finds the player's car and its controller; each later click asks that
 * controller to switch camera view.
 */
using UnityEngine;

public class CamSwitchButton : MonoBehaviour {
	
	public int GearDelta;
	private Transform pcar;
	private AxisCarController ac;
	
	void OnClick() {
		// The first click only caches the car, so it does not switch the view.
		if (!pcar) {
			SetPcar();
		} else {
			ac.NeedSwitchView = true;
		}
	}
	public void SetPcar() {
		Highway H = (Highway)GameObject.Find("highway").GetComponent(typeof(Highway));
		pcar = H.car.transform;
		ac = (AxisCarController)pcar.gameObject.GetComponent(typeof(AxisCarController));
	}
}
