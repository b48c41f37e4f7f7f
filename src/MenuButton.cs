/*
 * Forwards command to the garage component on the object named garage when clicked. The lookup
 * happens once, in Start.
 */
using UnityEngine;

public class MenuButton: MonoBehaviour 
{
	public string command;
	private garage garage_;
	
	private void Start()
	{	
		garage_ = (garage)GameObject.Find("garage").GetComponent(typeof(garage));
	}
	
	private void OnClick()
	{		
		
		garage_.ButonClick(command);

	}
}
