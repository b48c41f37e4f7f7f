using UnityEngine;

public class BtnCarChange : MonoBehaviour {
	
	public int go;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

}
