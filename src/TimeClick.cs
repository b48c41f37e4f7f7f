/*
 * Shows the sky's hour as HH:MM on this label and moves it one hour forward per click, keeping it
 * under "Hour", which is 9 if unset.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TimeClick:MonoBehaviour
{
	private UILabel lb;
	private TOD_Sky sky;

	void Start()
	{
		lb = (UILabel)(gameObject.GetComponent(typeof(UILabel)));
		sky = (TOD_Sky)(GameObject.Find("Sky").GetComponent(typeof(TOD_Sky)));
		sky.Cycle.Hour = ObscuredPrefs.GetFloat("Hour", 9.0f);
	}
	void Update()
	{
		// An hour of 14.5 is shown as "14:30".
		lb.text = Mathf.FloorToInt(sky.Cycle.Hour).ToString("00")+":"+Mathf.Floor(60 * (sky.Cycle.Hour-Mathf.Floor(sky.Cycle.Hour))).ToString("00");
	}
	void OnClick()
	{
		sky.Cycle.Hour = sky.Cycle.Hour+1.0f;
		// 23.5 + 1 = 24.5 wraps to 0, which drops the minutes.
		if(sky.Cycle.Hour > 23.99f)
		{
			sky.Cycle.Hour = 0;
		}
		ObscuredPrefs.SetFloat("Hour", sky.Cycle.Hour);
	}

}
