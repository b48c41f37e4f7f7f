using UnityEngine;

/// <summary>
/// On the "Road1" object: its nav points in order, ENavs[i] the MidatorNav of the i-th, and the
/// indices of the closed ones.
/// </summary>
public class MidatorRoad : MonoBehaviour {

	public Transform[] Navs;
	public MidatorNav[] ENavs;
	public int[] ClosedNavs = new int[0];

	void Awake () {
		ENavs = new MidatorNav[Navs.Length];
		for (int i = 0; i < Navs.Length; i++) {
			ENavs[i] = (MidatorNav)Navs[i].GetComponent(typeof(MidatorNav));
		}
	}
}
