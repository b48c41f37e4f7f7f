using UnityEngine;

public class BtnsMenu : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void RaceBtnClick() {
	  	
	}
	
	void ExitBtnClick() {
	  	
	}
	


	
}
