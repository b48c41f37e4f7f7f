/*
 * Stretches this object between two tower child points, even in the editor, whenever set is
 * ticked. It finds the children named by place (with _out and _in suffixes when UseInOut), puts
 * itself at their midpoint, turns its forward axis along the span and scales uniformly.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Provod : MonoBehaviour {
	
	public Transform tower1;
	public Transform tower2;
	public string place;
	public float length = 100;
	public bool UseInOut = true;
	
	Transform start;
	Transform end;
	public bool set;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(set){
			set = false;
			if(UseInOut){
				GetPosInTowerInOut();
			} else {
				GetPosInTower();
			}
			SetPos(start.position, end. position);
		}
	}
	
	void GetPosInTower(){
		start = tower1.gameObject.transform.FindChild(place);
		end = tower2.gameObject.transform.FindChild(place);
	}
	
	void GetPosInTowerInOut(){
		start = tower1.gameObject.transform.FindChild(place+"_out");
		end = tower2.gameObject.transform.FindChild(place+"_in");
	}
	
	void SetPos(Vector3 start, Vector3 end){
		Vector3 v_center = end - start;
		Vector3 pos = v_center/2f + start;
		
		transform.position = pos;
		transform.rotation = Quaternion.FromToRotation(Vector3.forward, v_center);
		
		Vector3 scale = transform.localScale;
		// length is the span at scale 1; towers 50 apart with length 100 give scale 0.5.
		scale.y = scale.x = scale.z = v_center.magnitude/length;
		transform.localScale = scale; 
	}
}
