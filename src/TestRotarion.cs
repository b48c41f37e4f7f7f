using UnityEngine;

public class TestRotarion : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Turns 10 degrees per second around Y, so a full turn takes 36 s.
		transform.Rotate(0f, Time.fixedDeltaTime*10f, 0f);
	}
}
