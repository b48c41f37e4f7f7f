/*
 * Stays active only when PlayerPoint1 or PlayerPoint2 is unlocked, or when PlayerPoint1 is P0. It
 * switches all its sprites to MapPointHere when the saved player point matches either of its
 * points. On click, it saves PlayerPoint2 as both current and unlocked, then loads that point's
 * way scene.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class JumpSprite: MonoBehaviour 
{
	private string playerPoint;
	public string PlayerPoint1;
	public string PlayerPoint2;

	void Start(){
		// P0 is used when no point has been saved.
		playerPoint = ObscuredPrefs.GetString("PlayerPoint","P0");
		
		bool openPoint1 = ObscuredPrefs.GetBool(PlayerPoint1,false);
		bool openPoint2 = ObscuredPrefs.GetBool(PlayerPoint2,false);
		
		bool pointsOpen = openPoint1 || openPoint2;
		
		gameObject.SetActive(pointsOpen || PlayerPoint1 == "P0");
		
		if(playerPoint == PlayerPoint1 || playerPoint == PlayerPoint2 ){
			UIButton button = (UIButton)gameObject.GetComponent(typeof(UIButton));	  	
			button.normalSprite = "MapPointHere";
  			button.hoverSprite = "MapPointHere";
			button.pressedSprite = "MapPointHere";
		}
	}
	
	private void OnClick()
	{		
		
		// Needs an object named LoadingSprite that carries a UILabel. Its colour is set to opaque
		// black before the scene loads.
		UILabel loadingSprite = (UILabel)GameObject.Find("LoadingSprite").GetComponent(typeof(UILabel));
	 	loadingSprite.color = new Color(0,0,0,1);
		
		// Only PlayerPoint2 is stored and unlocked here, and PlayerPoint1 is left as it was.
		ObscuredPrefs.SetString("PlayerPoint",PlayerPoint2);	
		ObscuredPrefs.SetBool(PlayerPoint2,true);	
		
		Application.LoadLevel(WayFromPoint(PlayerPoint2));
	}
	
	/// <summary>
	/// Maps points in pairs to way scenes, except P8 to P10, which all give way5. For example, P3
	/// gives way2 and P21 gives way11, while any unlisted name, such as P23, falls back to way1.
	/// </summary>
	private string WayFromPoint(string point){
		if(point=="P0" || point == "P1") 
		 return  "way1";
		if(point=="P2" || point == "P3") 
		 return  "way2";
		if(point=="P4" || point == "P5") 
		 return  "way3";
		if(point=="P6" || point == "P7") 
		 return  "way4";
		if(point=="P8" || point == "P9" || point == "P10") 
		 return  "way5";
		  
		if(point=="P11" || point == "P12") 
		 return  "way6";
		if(point=="P13" || point == "P14") 
		 return  "way7";
		if(point=="P15" || point == "P16") 
		 return  "way8";
		if(point=="P17" || point == "P18") 
		 return  "way9";
		if(point=="P19" || point == "P20") 
		 return  "way10";
		if(point=="P21" || point == "P22") 
		 return  "way11";
		
		 return "way1";
     	 
	}
}
