/*
 * On each physics step, copies whether the button is in the Pressed state into the car's brake
 * pedal. It only does so once loaded is true.
 */
using UnityEngine;

public class BrakeButton: MonoBehaviour 
{
	[HideInInspector] public bool loaded;
	[HideInInspector] public AxisCarController ac;	
	[HideInInspector] private UIButton btn;

    private void Awake()
    {
		btn = (UIButton)gameObject.GetComponent(typeof(UIButton));	  
	}

	private void FixedUpdate(){
		if(loaded)
			ac.brake_pedal = (btn.state == UIButtonColor.State.Pressed);		
	}
}
