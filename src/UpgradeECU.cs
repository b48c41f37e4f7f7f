using UnityEngine;

/// <summary>
/// boost_factor multiplies turbo pressure on install and divides it on removal, so it must not be
/// zero.
/// </summary>
public class UpgradeECU : MonoBehaviour {
	
	public float	boost_factor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
