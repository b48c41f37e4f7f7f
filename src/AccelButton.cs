/*
 * Holds the car's throttle while this button is pressed. It only does so once loaded is true and
 * ac has been assigned, and nothing here sets them.
 */
using UnityEngine;

public class AccelButton: MonoBehaviour 
{
	[HideInInspector] public bool loaded;
	[HideInInspector] public AxisCarController ac;	
	[HideInInspector] private UIButton btn;

    private void Awake()
    {
		btn = (UIButton)gameObject.GetComponent(typeof(UIButton));	  
	}

	private void OnPress(bool IsPressed){		
		if(loaded)
			ac.throttle_pedal = IsPressed;		
	}

}
