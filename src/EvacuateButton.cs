/*
 * On click, moves the highway car onto the first lane of the nearest nav point on Road1 that is
 * not listed in ClosedNavs. The car is placed two units above the lane and takes the lane's
 * rotation.
 */
using UnityEngine;

public class EvacuateButton: MonoBehaviour 
{
	private void OnClick()
	{		
		
	    Highway hw = (Highway)GameObject.Find("highway").GetComponent(typeof(Highway));	   
		Vector3 pos = hw.car.transform.position;
		MidatorNav closestNav = null;
		MidatorRoad road = (MidatorRoad)GameObject.Find("Road1").GetComponent(typeof(MidatorRoad));
		
		// A point must be closer than 100000 units to be chosen. If no point qualifies, the car
		// stays where it is.
		float closeDist = 100000.0f;
		float dist = 100000.0f;
		// The first and last indices are never considered.
		for(int i=1; i<road.Navs.Length-1; ++i){
			
			MidatorNav nav = road.ENavs[i];
			bool skip = false;
			foreach( int num in road.ClosedNavs) 
			if(i == num && road.ClosedNavs.Length > 0){
				skip = true;
			}
			if(!skip){
			dist = (pos-nav.gameObject.transform.position).magnitude;
			if(dist<closeDist){
				closeDist=dist;
				closestNav=nav;
			}
			}
			
			
		}
		
		if(closestNav){
		 	hw.car.transform.position = closestNav.lanes[0].position +Vector3.up*2;
			hw.car.transform.rotation = closestNav.lanes[0].rotation;
  		}
	}
}
