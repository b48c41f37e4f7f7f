using UnityEngine;

/// <summary>
/// A car of the traffic; pcar_distance is its distance to the player's car, kept up each frame.
/// </summary>
public class MidatorTrafficCar : MonoBehaviour {

	public float pcar_distance;
	private Highway hw;

	void Start () {
		hw = (Highway)GameObject.Find("highway").GetComponent(typeof(Highway));
		Update();
	}

	void Update () {
		pcar_distance = (hw.car.transform.position - transform.position).magnitude;
	}
}
