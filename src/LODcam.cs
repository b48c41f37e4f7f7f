/*
 * Each frame sets the main camera's per-layer cull distances from lodDistances, one entry per
 * layer.
 */
using UnityEngine;

public class LODcam : MonoBehaviour {

	public float [] lodDistances = new float [32]; 
	
	void  Start (){
	
	}
	
	void  Update (){
		Camera.main.layerCullDistances = lodDistances;
	}
}
