/*
 * Runs an automated power test on the player's saved car and paints the result onto a screen
 * texture. Awake spawns the car, parks it on the wheel sensors and puts its drivetrain into dyno
 * mode. After the first two seconds, Update holds fourth gear at full throttle and records torque
 * and power per rpm slot until the engine passes maxRPM or 40 seconds have gone by. BuildGraph
 * then draws the curves and labels on a copy of the screen texture, SaveMeasuredParams stores the
 * peaks, and the camera later glides from cam1 to cam2.
 */
using UnityEngine;

public class Dynamometer : MonoBehaviour {
	
	public Material screen_material;
	public Transform cam1;
	public Transform cam2;
	

	
	private GameObject car;
	private Transform cam;
	private Transform camPos;
	private Transform CarStartPos;
	private Transform CamPivot;
	private float dx, dy;
	private float y;
	private string CarName;
	
	private Upgradable u;
	private Drivetrain dt;
	private AxisCarController ax;
	
	private bool test_finish;
	/// <summary>
	/// Samples indexed by rpm in thousandths of gr_max_rpm; the recording branch only runs while
	/// rpm is at most maxRPM, so the index stays at or below 1000, and slots that are never reached
	/// stay 0.
	/// </summary>
	private int[] nm;
	private int[] ps; 
	/// <summary>
	/// Maxima start at 1 and minimums at 0, so a minimum only moves for negative readings;
	/// BuildGraph scales both maxima by 1.25 in place.
	/// </summary>
	private int nm_cur, ps_cur, ps_min, ps_max=1, nm_min, nm_max=1, ps_max_rpm, nm_max_rpm, gr_max_rpm;
	/// <summary>
	/// Step table 0, 70, 140 ... 1330; BuildGraph picks one entry per axis as its top label.
	/// </summary>
	public int[] gr_vals;
	
	private Texture2D srcTex, destTex;
	
	private float test_finish_time;
	
	
	
	
	void Awake () {
		
		gr_vals = new int[20];
		for (int i=0;i<20;i++) {gr_vals[i] = i*70;}
		
		
		
		cam = Camera.main.transform;
		
		
		nm = new int[1100];
		ps = new int[1100];
		
		
		// The car must exist before the sensors and the Drivetrain lookup below read it.
		LoadPlayerCar();
		
		// switch weight between wheelsensors depending on transmission	
		MidatorWheelSensor sens1 = (MidatorWheelSensor)GameObject.Find("WheelSensor1").GetComponent(typeof(MidatorWheelSensor));
		sens1.SetWheel(car);
		MidatorWheelSensor sens2 = (MidatorWheelSensor)GameObject.Find("WheelSensor2").GetComponent(typeof(MidatorWheelSensor));
		sens2.SetWheel(car);
		MidatorWheelSensor sens3 = (MidatorWheelSensor)GameObject.Find("WheelSensor3").GetComponent(typeof(MidatorWheelSensor));
		sens3.SetWheel(car);
		MidatorWheelSensor sens4 = (MidatorWheelSensor)GameObject.Find("WheelSensor4").GetComponent(typeof(MidatorWheelSensor));
		sens4.SetWheel(car);
		
		dt = (Drivetrain)car.GetComponent(typeof(Drivetrain));
		// Manual gearbox, no stalling and no auto clutch, so Update alone sets gear, throttle and
		// clutch.
		dt.automatic = false;
		dt.onDyno = true;
		
		ax = (AxisCarController)car.GetComponent(typeof(AxisCarController));
		ax.onDyno = true;
		
		dt.canStall = false;
		dt.autoClutch = false;
		
		// Left untouched so RestoreTexture can put it back; BuildGraph only draws on a copy.
		srcTex = (Texture2D)screen_material.mainTexture;
		
		
	}
	


	void Update () {
		
		
		if (Time.timeSinceLevelLoad>2 && !test_finish) {
			if (dt.rpm > dt.maxRPM || Time.timeSinceLevelLoad>40) {
				dt.throttle = 0;
				test_finish = true;
				dt.onDyno = false;
				dt.gear = 1;
				dt.changingGear = true;
				// Set four seconds ahead. Until then the elapsed difference is negative, Lerp
				// clamps t to 0 and the camera stays at cam1; the glide to cam2 then takes three
				// seconds.
				test_finish_time = Time.timeSinceLevelLoad + 4;
				BuildGraph();
				// Must follow BuildGraph, because the saved peaks divide out the 1.25 scaling that
				// BuildGraph applies.
				SaveMeasuredParams();
			}
			else
			{
				dt.gear = 4;
				dt.throttle = 1;
				dt.clutch.SetClutchPosition(1);
			
				// for graph
				nm_cur = Mathf.RoundToInt( dt.CalcEngineTorque(1, dt.rpm) );
				ps_cur = Mathf.RoundToInt( dt.rpm * nm_cur / 7021.3237f ); // 7021.3237f is coefficient of conversion from nm*rpm to hp, i believe
			
				if (nm_cur<nm_min) {nm_min = nm_cur;}
				if (nm_cur>nm_max) {nm_max = nm_cur; nm_max_rpm = Mathf.RoundToInt(dt.rpm);}
				if (ps_cur<ps_min) {ps_min = ps_cur;}
				if (ps_cur>ps_max) {ps_max = ps_cur; ps_max_rpm = Mathf.RoundToInt(dt.rpm);}
				
				
				// Rounds maxRPM up to the next thousand: 6200 gives 7000, while 6000 stays 6000.
				gr_max_rpm = Mathf.CeilToInt(dt.maxRPM / 1000f) * 1000;
				
				// data values are stored in array, divided into 1000rpm sections
				int rpm = Mathf.RoundToInt(dt.rpm / gr_max_rpm * 1000f);
				nm[rpm] = nm_cur;
				ps[rpm] = ps_cur;
				
				
			}
		}
		
		
		// if dyno-test is finished, then camera moves to another position
		if (test_finish && Time.timeSinceLevelLoad-test_finish_time < 3) {
			cam.position = Vector3.Lerp(cam1.position, cam2.position, (Time.timeSinceLevelLoad-test_finish_time)/3);
			cam.rotation = Quaternion.Lerp(cam1.rotation, cam2.rotation, (Time.timeSinceLevelLoad-test_finish_time)/3);
		}
		else if (test_finish && Time.timeSinceLevelLoad-test_finish_time >= 3) {
			cam.position = cam2.position;
			cam.rotation = cam2.rotation;
		}
		
		
	}
	
	
	/// <summary>
	/// Reads the car name from ObscuredPrefs, falling back to a default, and instantiates that
	/// prefab from Resources.
	/// </summary>
	void LoadPlayerCar() {
		// load player car
		CarName = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("CarName", "Uaz");
		
		// if there's another car - destroy
		if (car) DestroyImmediate(car);
		
		// create player's car
		car = (GameObject) Instantiate(Resources.Load(CarName, typeof(GameObject)));
		
		// send new car data to Upgradable script
		u = (Upgradable)GameObject.Find("Upgradable").GetComponent(typeof(Upgradable));
		u.onDyno = true;
		
		
		// The car is placed at CarPos first so the front-left wheel's world height can be read;
		// the second placement keeps CarPos x and z and sets the height to 0.35 minus that
		// reading.
		car.transform.position = GameObject.Find("CarPos").transform.position;
		car.transform.rotation = GameObject.Find("CarPos").transform.rotation;
			
		// car is 0.35f unit is higher than needed by default
		Vector3 pos = new Vector3(
			GameObject.Find("CarPos").transform.position.x,
			0.35f - GameObject.Find("WheelFL").transform.position.y,
			GameObject.Find("CarPos").transform.position.z);
		car.transform.position = pos;
		
		
		// initialize player's car
		AxisCarController cc = (AxisCarController)car.GetComponent(typeof(AxisCarController));
		cc.Init();
		cc.NeedSwitchView = true;
		// Kinematic, so physics forces do not move the car during the run.
		car.rigidbody.isKinematic = true;
		
		
	}
	
	
	
	void BuildGraph() {
		// set default screen parameters
		Color32 bgCol32 = new Color32(198,219,235,255); // background color
		// Copying the pixels into a new texture keeps srcTex unchanged.
		Color32[] pix32 = srcTex.GetPixels32();
		destTex = new Texture2D(srcTex.width, srcTex.height);
		destTex.SetPixels32(pix32);
		destTex.Apply();
		
		float y_offset_top = 0.271f;
		float y_offset_bottom = -0.255f;
		
		
		// set left and right labels on graph
		nm_max = Mathf.RoundToInt(nm_max * 1.25f); // increase torque by 25%, so the graph could have more than one intersection
		ps_max = Mathf.RoundToInt(ps_max * 1.25f); // increase power by 25%, so the graph could have more than one intersection
		
		int nm_step, nm_step_index=2;
		int ps_step, ps_step_index=2;
		for (int i=0;i<19;i++) {
			// Picks the smallest table value not below the scaled peak: 375 gives step 420. A peak
			// of 0 or less keeps 2, giving 140; one above 1330 keeps the last value, 1330.
			if (nm_max > gr_vals[i]) nm_step_index = i+1;
		}
		for (int i=0;i<19;i++) {
			if (ps_max > gr_vals[i]) ps_step_index = i+1;
		}		
		
		
		nm_step = gr_vals[nm_step_index];
		ps_step = gr_vals[ps_step_index];
		
		// Label 1 shows the minimum, label 8 the chosen step, and labels 2 to 7 show sevenths of
		// the step with integer division: step 420 gives 60, 120 ... 360.
		for (int i=1;i<9;i++) {
			TextMesh label_NM = (TextMesh)GameObject.Find("label_NM"+i.ToString()).GetComponent(typeof(TextMesh));
			if (i==1) label_NM.text = nm_min.ToString();
			else if (i==8) label_NM.text = nm_step.ToString();
			else label_NM.text = Mathf.RoundToInt((i-1) * nm_step / 7).ToString();
			
			TextMesh label_PS = (TextMesh)GameObject.Find("label_PS"+i.ToString()).GetComponent(typeof(TextMesh));
			if (i==1) label_PS.text = ps_min.ToString();
			else if (i==8) label_PS.text = ps_step.ToString();
			else label_PS.text = Mathf.RoundToInt((i-1) * ps_step / 7).ToString();
		}
		
		
		// set bottom labels on graph
		for (int i=1;i<12;i++) {
			TextMesh label_rpm = (TextMesh)GameObject.Find("label_rpm"+i.ToString()).GetComponent(typeof(TextMesh));
			if (i==1) label_rpm.text = "0";
			else if (i==11) label_rpm.text = gr_max_rpm.ToString();
			else {
			// Each intermediate label reads i-1 thousand and is placed between the two offsets by
			// its share of gr_max_rpm, with a matching grid column drawn from pixel row 66 to 393.
			label_rpm.text = Mathf.RoundToInt(((i-1) * 1000)).ToString();
			label_rpm.transform.localPosition = new Vector3(Mathf.Lerp(y_offset_top, y_offset_bottom, (i-1) * 1000f / gr_max_rpm), label_rpm.transform.localPosition.y, label_rpm.transform.localPosition.z);
			
			// draw lines on the graph
			for (int y=66;y<394;y++) {
				destTex.SetPixel(Mathf.RoundToInt(Mathf.Lerp(39,463,(i-1)*1000f/gr_max_rpm)), y, bgCol32);
			}
			
			
			
			}
			
			// With gr_max_rpm 6000, labels 8 to 11 are hidden and label 7 reads 6000 at the far
			// edge.
			if (i*1000 > gr_max_rpm+1000) label_rpm.transform.gameObject.SetActive(false);
			
		}
		
		
		// draw measured parameters on graph
		for (int x=39; x<463;x++) {
			int rpm = Mathf.RoundToInt((x-39f) / 424f * 1000f);
			Vector2 ps_coords = GraphPlot(rpm, ps[rpm], ps_step);
			if (ps_coords.y>67) destTex.SetPixel(Mathf.RoundToInt(x),Mathf.RoundToInt(ps_coords.y),Color.red);
			Vector2 nm_coords = GraphPlot(rpm, nm[rpm], nm_step);
			if (nm_coords.y>67) destTex.SetPixel(Mathf.RoundToInt(x),Mathf.RoundToInt(nm_coords.y),Color.green);
		}
		
		
		
		// set texts for top sides of the graph
		TextMesh Power = (TextMesh)GameObject.Find("Power_caption").GetComponent(typeof(TextMesh));
		// Dividing by 1.25 undoes the scaling above and shows the measured peak.
		Power.text = Mathf.RoundToInt(ps_max / 1.25f).ToString() + " HP at " + Mathf.RoundToInt(ps_max_rpm).ToString() + " rpm";
		
		TextMesh Torque = (TextMesh)GameObject.Find("Torque_caption").GetComponent(typeof(TextMesh));
		Torque.text = Mathf.RoundToInt(nm_max / 1.25f).ToString() + " NM at " + Mathf.RoundToInt(nm_max_rpm).ToString() + " rpm";
		
		
		destTex.Apply();
		screen_material.mainTexture = destTex;	
		
		
		
	}
	
	
	Vector2 GraphPlot(int rpm, int value, int max) {
		float x = 39 + 424 * rpm / 10000f;
		float y = 66 + 328f * value / max;
		Vector2 coords = new Vector2(x,y);
		return coords;
	}
	
	
	public void RestoreTexture() {
		screen_material.mainTexture = srcTex;
	}
	
	
	public void Reload() {
		// Restores the original texture before calling the fader with "dynamometer".
		RestoreTexture();
		FaderNGUI fader = (FaderNGUI)GameObject.Find("Fader").GetComponent(typeof(FaderNGUI));
		fader.FadeOut("dynamometer");
	}
	
	
	public void SaveMeasuredParams() {
		// Keys are prefixed with the Upgradable car name. If this ran before BuildGraph had scaled
		// the maxima, the stored peaks would come out 20% low.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(u.car_name + "_DynoMaxPower", Mathf.RoundToInt(ps_max / 1.25f));
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(u.car_name + "_DynoMaxPowerRPM", ps_max_rpm);
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(u.car_name + "_DynoMaxTorque", Mathf.RoundToInt(nm_max / 1.25f));
		CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(u.car_name + "_DynoMaxTorqueRPM", nm_max_rpm);
	}
	
	
	
	
}
