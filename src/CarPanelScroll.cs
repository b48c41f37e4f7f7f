/*
 * Each click shifts CarPanel's local x by deltaX, clamped to the range minX to maxX, and keeps y
 * and z.
 */
using UnityEngine;

public class CarPanelScroll : MonoBehaviour {
	
	public GameObject CarPanel;
	public float deltaX;
	public float minX;
	public float maxX;
	
	private void OnClick()
	{			
		Debug.Log("click");		
		
		float newX = CarPanel.transform.localPosition.x;
		newX += deltaX;
		// For example, with x at 50, deltaX at -100 and minX at -200, clicks give -50, then -150,
		// then -250, which is clamped to -200.
		if(newX < minX) newX = minX;
		if(newX > maxX) newX = maxX;
		CarPanel.transform.localPosition = new Vector3(newX, CarPanel.transform.localPosition.y, CarPanel.transform.localPosition.z);
		
	}
}
