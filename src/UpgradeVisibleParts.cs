using UnityEngine;

/// <summary>
/// A part's own meshes: visibleParts show and hiddenParts hide while it is fitted.
/// </summary>
public class UpgradeVisibleParts : MonoBehaviour {
	
	public Transform[]	visibleParts;
	public Transform[]	hiddenParts;
}
