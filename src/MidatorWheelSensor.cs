/*
 * Places one roller sensor beside the wheel it names, or deactivates the sensor when that wheel is
 * undriven (rear on FWD, front on RWD). For a driven wheel, it flags the wheel as on the dyno,
 * hides the wheel's children and parents the support to it.
 */
using UnityEngine;

public class MidatorWheelSensor : MonoBehaviour {
	

	public string WheelName;
	public Transform support;
		
	
	void Start () {
	}
	

	void Update () {
	}
	
	
	
	public void SetWheel(GameObject car) {
		
		Drivetrain dt = (Drivetrain)car.GetComponent(typeof(Drivetrain));
		if ((dt.transmission == Drivetrain.Transmissions.FWD) && (WheelName == "WheelRL" || WheelName == "WheelRR")) {
			gameObject.SetActive(false);
			return;
		}
		if ((dt.transmission == Drivetrain.Transmissions.RWD) && (WheelName == "WheelFL" || WheelName == "WheelFR")) {
			gameObject.SetActive(false);
			return;
		}
		
		Transform wheel = GameObject.Find(WheelName).transform;
		
		Wheel w = (Wheel)wheel.GetComponent(typeof(Wheel));
		w.onDyno = true;
		
		
		// A wheel with negative local x gets the sensor 0.8 lower in world x and a positive one
		// 0.8 higher; a wheel at exactly 0 leaves the sensor where it is.
		if(wheel.localPosition.x < 0) {
			Vector3 pos = new Vector3(wheel.position.x - 0.8f, 0.326f, wheel.position.z);
			transform.position = pos;
		}
		
		if(wheel.localPosition.x > 0) {
			Vector3 pos = new Vector3(wheel.position.x + 0.8f, 0.326f, wheel.position.z);
			transform.position = pos;
		}
		
		foreach (Transform child in wheel) {
			child.gameObject.SetActive(false);
		}
		
		support.parent = wheel;
		support.localPosition = Vector3.zero;
		

		
	}
	
	
}
