/*
 * Sets the car's start_engine flag from button presses. SetPcar must run first to find the highway
 * car and, when the hands pref is positive, its hands component. Nothing here sets loaded.
 */
using UnityEngine;

public class IgnitionButton: MonoBehaviour 
{
	[HideInInspector] public bool loaded;
	[HideInInspector] public AxisCarController ac;	
	[HideInInspector] private UIButton btn;
	private hands ha;
	private bool useHands;
	Transform pcar;
	
    private void Awake()
    {
		btn = (UIButton)gameObject.GetComponent(typeof(UIButton));	  
	}

	private void OnPress(bool IsPressed){		
		if(loaded){
			ac.start_engine = IsPressed;		
			
			if(useHands){
				if(useHands && IsPressed){
					// A press within 0.2 s of the last stamp backdates the stamp so it reads
					// exactly 0.2 s old. For example, a stamp of 10.0 and a press at 10.1 give
					// 9.9.
					if(Time.timeSinceLevelLoad - ha.rhandDownStarterTime<0.2f)
					 	ha.rhandDownStarterTime = Time.timeSinceLevelLoad - 0.2f;
				 	else
						ha.rhandDownStarterTime = Time.timeSinceLevelLoad;
				
					Debug.Log("ignition");
				}
			}
			
			
		}
	}
	
	public void SetPcar(){
		Highway hw = (Highway)GameObject.Find("highway").GetComponent(typeof(Highway));	
		pcar = hw.car.transform;
		ac = (AxisCarController)pcar.gameObject.GetComponent(typeof(AxisCarController));
		
		// The hands key defaults to 1, so hand timing is on unless 0 or less is stored.
		useHands = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("hands",1)>0;
		
		if(useHands){
	  	  AxisCarController accTemp = (AxisCarController)hw.car.GetComponent(typeof(AxisCarController));	  	
   		  ha = (hands)accTemp.Hands.gameObject.GetComponent(typeof(hands));	  
		}
	}
	
	
}
