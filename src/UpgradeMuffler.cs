using UnityEngine;

/// <summary>
/// A muffler: sound is the object whose AudioSource plays while it is fitted.
/// </summary>
public class UpgradeMuffler : MonoBehaviour {
	
	public GameObject	sound;
	public float		sound_volume;
}
