/*
 * Moves the label up 10 units per second. Once y is past -border, alpha falls over 30 units; with
 * border 150, y = -135 gives 0.5.
 */
using UnityEngine;

public class TitleLabel : MonoBehaviour 
{
	private UILabel l;
	public float border = 150;
	
	void Awake()
	{
		l = (UILabel)gameObject.GetComponent(typeof(UILabel));
	}
	void Update () 
	{
		transform.localPosition = transform.localPosition + Vector3.up * 10 * Time.deltaTime;
		if (transform.localPosition.y>-border)
			l.color = new Color(1, 1, 1, 1 - (transform.localPosition.y+border) / 30);
	}
}
