/*
 * Declares a component with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BtnRefreshScore : MonoBehaviour {
	
}
