using UnityEngine;

/// <summary>
/// Xenon headlights: the brightness and colour both spotlights take while they are fitted.
/// </summary>
public class UpgradeXenon : MonoBehaviour {
	
	public float	XenonBrightness;
	public Color	XenonColor;
}
