/*
 * Drives the driver's hands onto steering-wheel grip points with animator IK. On each IK pass it
 * picks, for each hand, the first grip target on that hand's side of SteeringCenter. When the
 * chosen target changes, it fades that hand's IK weight out and back in so the hand does not snap
 * between grips. A target that stays chosen is held at full weight.
 */
using UnityEngine;

public class SteerWheelIKControl : MonoBehaviour {

	public Animator animator;		// Animator for IK control
	
	public bool righthand;				// if the right hand is controlled using IK in this example
	public bool newrighthand;
	public Transform[] rightHandObj;				// Object the character's right hand need to reach
	public Transform SteeringCenter;	
	private Vector3 right_hand_pos;
	private Quaternion right_hand_rot;
	public float right_hand_pause_start;
	private int right_hand_index;
	private int right_last_hand_index;
	
	float RH_IK_weight;
	
	float r_delta;
	
	public bool lefthand;				// if the left hand is controlled using IK in this example
	public bool newlefthand;
	public Transform[] leftHandObj;				// Object the character's left hand need to reach
	private Vector3 left_hand_pos;
	private Quaternion left_hand_rot;
	public float left_hand_pause_start;
	private int left_hand_index;
	private int left_last_hand_index;
	
	float LH_IK_weight;
	
	float l_delta;
	
	void Start() 
	{
		// Backdating the right-hand pause by one second puts its blend past 0.5 s, so the right
		// hand starts at full weight.
		right_hand_pause_start = Time.timeSinceLevelLoad - 1f;
	}
	
	//a callback for IK 
	void OnAnimatorIK() 
	{
		if(animator) 
		{
			//GET POSITIONS	
			//right hand
			right_last_hand_index = right_hand_index;		
			righthand = PosForRightHand();
			if(right_hand_index != right_last_hand_index){
				right_hand_pause_start = Time.timeSinceLevelLoad;
			}	
			// Weight fades from 1 to 0 over the first 0.25 s after a switch and back to 1 over the
			// next 0.25 s; at 0.1 s it is 0.6, and at 0.35 s it is 0.4.
			r_delta = Time.timeSinceLevelLoad - right_hand_pause_start;
			if(r_delta<0.25f){
				RH_IK_weight = 1f-r_delta*4f;
			} else if(r_delta>0.25f && r_delta<0.5f){
				RH_IK_weight = (r_delta-0.25f)*4;
			} else {
				RH_IK_weight = 1f;
			}
			// When no target qualifies, no IK values are set for this hand on this pass.
			if (righthand && rightHandObj!=null){
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,RH_IK_weight);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,RH_IK_weight);
				animator.SetIKPosition(AvatarIKGoal.RightHand, right_hand_pos);
				animator.SetIKRotation(AvatarIKGoal.RightHand, right_hand_rot);				
			}
			
			//left hand
			left_last_hand_index = left_hand_index;
			lefthand = PosForLeftHand();	
			if(left_hand_index != left_last_hand_index){
				left_hand_pause_start = Time.timeSinceLevelLoad;
			}	
			l_delta = Time.timeSinceLevelLoad - left_hand_pause_start;
			if(l_delta<0.25f){
				LH_IK_weight = 1f-l_delta*4f;
			} else if(l_delta>0.25f && l_delta<0.5f){
				LH_IK_weight = (l_delta-0.25f)*4;
			} else {
				LH_IK_weight = 1f;
			}
			if (lefthand && leftHandObj!=null){
				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand,LH_IK_weight);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftHand,LH_IK_weight);
				animator.SetIKPosition(AvatarIKGoal.LeftHand, left_hand_pos);
				animator.SetIKRotation(AvatarIKGoal.LeftHand, left_hand_rot);				
			}
			
		}
	}
	
	/// <summary>
	/// Returns true for the first target lying on the negative X side of SteeringCenter and records
	/// its pose and index; the left-hand version below uses the positive side instead.
	/// </summary>
	bool PosForRightHand(){
		bool rh = false;
		for(int i=0; i<rightHandObj.Length; i++){
			if(getRelativePosition(SteeringCenter, rightHandObj[i].position).x < 0f){
				right_hand_pos = rightHandObj[i].position;
				right_hand_rot = rightHandObj[i].rotation;
				right_hand_index = i;
				rh = true;
			}
			
			if(rh) break;
		}		
		return rh;
	}
	
	bool PosForLeftHand(){
		bool lh = false;
		for(int i=0; i<leftHandObj.Length; i++){
			if(getRelativePosition(SteeringCenter, leftHandObj[i].position).x > 0f){
				left_hand_pos = leftHandObj[i].position;
				left_hand_rot = leftHandObj[i].rotation;
				left_hand_index = i;
				lh = true;
			}
			
			if(lh) break;
		}		
		return lh;
	}	
	
	/// <summary>
	/// Projects the offset onto origin's normalized right, up and forward axes, giving local
	/// coordinates without scale. With the origin at zero facing the world axes, a point at (-0.2,
	/// 0, 0) gives x = -0.2.
	/// </summary>
	public static Vector3 getRelativePosition (Transform origin, Vector3 position) {
		Vector3 distance = position - origin.position;
		Vector3 relativePosition = Vector3.zero;
		relativePosition.x = Vector3.Dot (distance, origin.right.normalized);
		relativePosition.y = Vector3.Dot (distance, origin.up.normalized);
		relativePosition.z = Vector3.Dot (distance, origin.forward.normalized);
		return relativePosition;
	}
}
