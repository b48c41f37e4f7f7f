/*
 * Times a straight-line acceleration run of the player's car along world Z and shows the results
 * on labels in English or Russian. Init must be called with the car before the physics step does
 * anything. The run starts on the first fixed step with forward Z velocity in a gear above 1,
 * which reveals the result labels and enables the accelerate button. Each timer keeps rising every
 * fixed step until its condition is met, Update sets the speed flags that freeze the speed timers,
 * and the 0-100 km/h time is saved as a best score. Any collision returns to the menu scene.
 */
using UnityEngine;

public class Measure : MonoBehaviour {

	bool inited;
	GameObject car;
	public UILabel laMaxSpeed;
	public UILabel la1000m, la400m, la100kmh, la150kmh, la200kmh, laWait;

	private float result_maxspeed;
	private float result_1000m;
	private float result_400m;	
	private float result_100kmh;
	private float result_150kmh;
	private float result_200kmh;

	private bool started;
	private float start_time;
	private bool score100kmh;
	private bool score150kmh;
	private bool score200kmh;

	Drivetrain dt;

	public GameObject AccelButton;
	
	/// <summary>
	/// Read from PlayerPrefs in Start; only "EN" and "RU" write label text, and any other value
	/// leaves the labels unchanged.
	/// </summary>
	string lang = "EN";

	public void Start()
	{
		lang = PlayerPrefs.GetString("Lang", "EN");
	}
	
	public void Init(GameObject playerCar){
		car = playerCar;
		dt = (Drivetrain)car.GetComponent(typeof(Drivetrain));
		inited = true;
	}
	
	void FixedUpdate(){
		if(inited){
			if(car.rigidbody.velocity.z > 0 && dt.gear>1){
				if(Mathf.Abs(car.rigidbody.velocity.z)>result_maxspeed){
					result_maxspeed = car.rigidbody.velocity.z;
				}
				if(!started){
					if(Mathf.Abs(car.rigidbody.velocity.z) > 0f)
					{
						started = true;
						start_time = Time.timeSinceLevelLoad;
						la100kmh.gameObject.SetActive(true);
						la150kmh.gameObject.SetActive(true);
						la200kmh.gameObject.SetActive(true);
						laMaxSpeed.gameObject.SetActive(true);
						la400m.gameObject.SetActive(true);
						la1000m.gameObject.SetActive(true);
						laWait.gameObject.SetActive(false);
						
						UIButton butt = (UIButton) AccelButton.GetComponent(typeof(UIButton));
						butt.enabled = true;
						butt.defaultColor = Color.white;
					}
				}
			}
		}
		
		if(started){
			// The 400 m and 1000 m times stop updating once the car's Z position reaches those
			// distances, so the last value written is the crossing time.
			if(car.transform.position.z<400f){
				result_400m = Time.timeSinceLevelLoad - start_time;
			}
			if(car.transform.position.z<1000f){
				result_1000m = Time.timeSinceLevelLoad - start_time;
			}			
			// These keep counting until Update sets the matching flag, which freezes each time at
			// the moment that speed was passed.
			if(!score100kmh){
				result_100kmh = Time.timeSinceLevelLoad - start_time;
			}
			if(!score150kmh){
				result_150kmh = Time.timeSinceLevelLoad - start_time;
			}
			if(!score200kmh){
				result_200kmh = Time.timeSinceLevelLoad - start_time;
			}
			result_maxspeed = Mathf.Max(result_maxspeed, Mathf.Abs(car.rigidbody.velocity.z) * 3.6f);
		} 		
	}
	
	void Update(){
		UpdateLabels();
		// Velocity is in metres per second; 27.77, 41.655 and 55.54 are close to 100, 150 and 200
		// km/h divided by 3.6.
		if(Mathf.Abs(car.rigidbody.velocity.z) > 27.77f && !score100kmh)
		{
			score100kmh = true;
			SubmitScore100kmh();
		}
		if(Mathf.Abs(car.rigidbody.velocity.z) > 41.655f && !score150kmh)
		{
			score150kmh = true;
		}
		if(Mathf.Abs(car.rigidbody.velocity.z) > 55.54f && !score200kmh)
		{
			score200kmh = true;
		}
	}
	
	void OnCollisionEnter(Collision collision){
		Application.LoadLevel("menu");
	}
	
	void UpdateLabels(){
		if(lang == "EN")
		{
			la100kmh.text = "Accel 0-100km/h:"+result_100kmh.ToString(".00 s");
			la150kmh.text = "Accel 0-150km/h:"+result_150kmh.ToString(".00 s");
			la200kmh.text = "Accel 0-200km/h:"+result_200kmh.ToString(".00 s");
			laMaxSpeed.text = "Max Speed:"+result_maxspeed.ToString("0. km/h");
			la400m.text = "Time 0-400m:"+result_400m.ToString(".00 s");
			la1000m.text = "Time 0-1000m:"+result_1000m.ToString(".00 s");
		}
		
		if(lang == "RU")
		{
			la100kmh.text = "Разгон 0-100км/ч:"+result_100kmh.ToString(".00 с");
			la150kmh.text = "Разгон 0-150км/ч:"+result_150kmh.ToString(".00 с");
			la200kmh.text = "Разгон 0-200км/ч:"+result_200kmh.ToString(".00 с");
			laMaxSpeed.text = "Макс. скорость:"+result_maxspeed.ToString("0. км/ч");
			la400m.text = "Время 0-400м:"+result_400m.ToString(".00 с");
			la1000m.text = "Время 0-1000м:"+result_1000m.ToString(".00 с");
		}
	}
	
	void SubmitScore100kmh(){
		float best = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat("result_100kmh", 1000000f);
		// A stored best below 3 seconds is discarded and treated as no record.
		if(best<3f){
			best = 1000000f;
		}
		float companion = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat("result_100kmh_plus_4252", -1f);
		
		// Writes when the new time is faster or the second key was never written (default -1),
		// storing the time and the time plus 4252.
		if(best>result_100kmh || companion == -1f){
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("result_100kmh", result_100kmh);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("b_result_100mkh", true);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("result_100kmh_plus_4252", result_100kmh + 4252f);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
		}
	}
}
