/*
 * Runs the garage scene: it spawns the saved car at a marker, orbits a camera around it from
 * keyboard or touch input, and switches menu panels from button commands. Start reads saved
 * settings, finds scene objects and calls LoadPlayerCar. The car's stats are shown later, from
 * Update, once the Upgradable object reports that it has loaded. Cycling cars saves the new choice
 * through ObscuredPrefs and reloads the car. SwitchMode turns panels on and off through
 * SetGUIConfig and tracks the current mode.
 */
using UnityEngine;

 

public class garage : MonoBehaviour {
	
	
	public string[] CarNames;

	/// <summary>
	/// Index into CarNames, saved under "SelCar" and wrapped at both ends by the car-/car+
	/// commands.
	/// </summary>
	private int SelCar;

	public enum GarageMode { Menu, Options, Info, CarSelect, Leaders, Console}

	public GarageMode mode;
	private GameObject car;

	private Transform cam;
	private Transform camPos;
	private Transform CarStartPos;
	private Transform CamPivot;

	/// <summary>
	/// Orbit speeds from input: keys add one per frame and touches can overwrite them. Update
	/// shrinks them every frame, so they fade once input stops.
	/// </summary>
	private float dx;
	private float dy;
	private float y;


	// GUI OBJECTS
	public Transform trCaption;
	public Transform trMenu;
	public Transform trMap;
	public Transform trCarLabels;
	public Transform trOptionsPnl;
	public Transform trBackButton;
	public Transform trLeadersPanel;
	public Transform trConsole;
	public Transform trLbSteer;

	private string lang;

	public UISlider   Accel_controller;
	private float AccelForce; 

	public UILabel    engine_power;
	public UILabel    engine_torque;
	public UILabel    weight_label;
	public UILabel    drive_label;
	public UILabel    specs_label;

	private bool gameCompleted;
	private int lev;

	private string CarName;
	
	void Start () {

		gameCompleted = ( PlayerPrefs.GetInt("GameCompleted",0) == 1 );
		lang = PlayerPrefs.GetString("Lang", "EN");
		lev = PlayerPrefs.GetInt("Level", 1);

		cam = GameObject.Find("Cam").transform;
		camPos = GameObject.Find("CamPos").transform;
		CarStartPos = GameObject.Find("CarPos").transform;
		CamPivot = GameObject.Find("CamPivot").transform;

		// AccelForce must be read before LoadPlayerCar, which copies it into the slider.
		AccelForce = PlayerPrefs.GetFloat("AccelForce",0.5f);

		SelCar = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt ("SelCar",0);
	
		LoadPlayerCar();
 

		VoyageSettings vs = (VoyageSettings) GameObject.Find ("VoyageSettings"). GetComponent(typeof(VoyageSettings));
		vs.UpdateSettings();

		// SwitchMode calls lb.Connect when the Leaders panel opens, so this lookup must succeed
		// before that happens.
		lb = (MidatorLeaderBoard)GameObject.Find ("Leaderboard").GetComponent(typeof(MidatorLeaderBoard));
	}
	void Update(){

		if( Input.GetKey("w") ){
						dy ++;
					}
		if( Input.GetKey("s") ){
						dy --;
					}	
		if( Input.GetKey("a") ){
						dx --;
					}
		if( Input.GetKey("d") ){
						dx ++;
					}


		// A touch replaces the key value only when its drag delta is larger in size, so the
		// strongest input of the frame wins.
		foreach(Touch touch in Input.touches){
			if( Mathf.Abs(dx) < Mathf.Abs(touch.deltaPosition.x) ){
				dx = touch.deltaPosition.x;
			}
			if( Mathf.Abs(dy) < Mathf.Abs(touch.deltaPosition.y) ){
				dy = touch.deltaPosition.y;
			}
		}
 
		// With no horizontal input the pivot turns slowly at 3 degrees per second. Otherwise it
		// turns at 7*dx degrees per second; for example, dx = 10 gives 70.
		if( Mathf.Abs(dx) < 0.001f ){
			CamPivot.Rotate(new Vector3(0,3.0f*Time.deltaTime,0),Space.World);
		}else{
			CamPivot.Rotate(new Vector3(0,7.0f*dx*Time.deltaTime,0),Space.World);
		}



		y = camPos.position.y;
 
		// Pitch only moves toward the allowed band: negative dy works while the camera marker is
		// below 4, and positive dy works while it is above 1.2.
		if( dy < 0 && y < 4 ){
			CamPivot.Rotate(new Vector3(-7.0f*dy*Time.deltaTime,0,0),Space.Self);
		}

		if( dy > 0 && y > 1.2f ){
			CamPivot.Rotate(new Vector3(-7.0f*dy*Time.deltaTime,0,0),Space.Self);
		} 


		SetCamPos();

		// Exponential damping: at deltaTime 0.02 the factor is 0.96, so a value loses about 4% per
		// frame.
		dx = dx*(1-Time.deltaTime*2.0f); 
		dy = dy*(1-Time.deltaTime*2.0f);


		// The stats are deferred until the Upgradable reports loaded; ShowPlayerCarParams then
		// clears the flag, so they are written once per car load.
		if( needShowCarParams && u.loaded)
			ShowPlayerCarParams();

	
	}

	private bool needShowCarParams;

	private void  ShowPlayerCarParams(){
		
		Drivetrain dr = (Drivetrain)car.GetComponent(typeof(Drivetrain));

		Debug.Log("ShowPlayerCarParams");
				// Any lang value other than "EN" gets the Russian text.
				if(lang == "EN")
					engine_power.text = u.powa+"hp at "+u.powa_rpm+" rpm";
				else
					engine_power.text = u.powa+"л.с. при "+u.powa_rpm+" об/мин";
		
				if(lang == "EN")
					engine_torque.text = u.moment+"NM at "+u.moment_rpm+" rpm";
				else
					engine_torque.text = u.moment+"НМ при "+u.moment_rpm+" об/мин";
		
				if(lang == "EN")
					weight_label.text = car.rigidbody.mass.ToString()+" kg";
				else
					weight_label.text = car.rigidbody.mass.ToString()+" кг";
		
				// Only FWD, RWD and AWD set the drive label; any other transmission leaves the old
				// text.
				if( dr.transmission == Drivetrain.Transmissions.FWD){
					if(lang == "EN")
						drive_label.text = "Front-wheel drive";
					else
						drive_label.text = "Передний привод";
				}
				
				if( dr.transmission == Drivetrain.Transmissions.RWD ){
					if(lang == "EN")
						drive_label.text = "Rear-wheel drive";
					else
						drive_label.text = "Задний привод";
				}
		
				if(dr.transmission == Drivetrain.Transmissions.AWD){
					if(lang == "EN")
						drive_label.text = "All-wheel drive";
					else
						drive_label.text = "Полный привод";
				}
				
				specs_label.text = u.list;

		needShowCarParams = false;
	}

	Upgradable u;


	MidatorLeaderBoard lb;

	void LoadPlayerCar(){
		// This reads the name back from prefs rather than from CarNames, so the car+ and car-
		// commands must store it before calling this method.
		CarName = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("CarName","Uaz");
		if(car){
			// The previous car is destroyed immediately so that only one car exists when the new
			// prefab is placed.
			DestroyImmediate(car);
		}
		// The name is a Resources path and must match a GameObject prefab.
		car = (GameObject)Instantiate ( Resources.Load(CarName, typeof(GameObject) ) ); 
		
		car.transform.position = GameObject.Find("CarPos").transform.position;
		car.transform.rotation = GameObject.Find("CarPos").transform.rotation;
		
 		AxisCarController acc = (AxisCarController)car.GetComponent(typeof(AxisCarController));
		acc.Init();
		acc.NeedSwitchView = true;

		Accel_controller.value = AccelForce;

		u = (Upgradable)GameObject.Find("Upgradable").GetComponent(typeof(Upgradable));
		// This only sets a flag; Update writes the labels once the Upgradable has loaded.
		needShowCarParams = true;

	}
	
	
	void SetCamPos(){
		y = camPos.position.y;
		// The camera follows its marker in x and z, but its height is clamped to the range -1.3 to
		// 2, and it always faces the pivot.
		if( y < -1.3f) y = -1.3f;
		if( y > 2f) y = 2f;
		cam.position = new Vector3(camPos.position.x, y, camPos.position.z );
		cam.transform.forward = CamPivot.position - cam.position; 
	
	}

	public void ButonClick(string command){
	
		if( command == "start"){
			Application.LoadLevel("map");
		}
		
		if( command == "cars"){
			SwitchMode(GarageMode.CarSelect);
		}
		
		if( command == "options"){
			SwitchMode(GarageMode.Options);
		}
		
		if( command == "leaders"){
			SwitchMode(GarageMode.Leaders);
		}
		
		
		if( command == "console"){
			SwitchMode (GarageMode.Console);
		}
		
		if( command == "back"){
			Debug.Log ("++++");
			SwitchMode (GarageMode.Menu);
		}

		
		// "exit" returns to the menu from Leaders or Console; from any other mode it quits the
		// application.
		if (command == "exit") {
			if(mode == GarageMode.Leaders)
				SwitchMode (GarageMode.Menu);
			else if(mode == GarageMode.Console)
				SwitchMode (GarageMode.Menu);
			else 
				Application.Quit(); 
		}
		
		if( command == "polygon"){
			Application.LoadLevel("polygon");
		}
		

		if (command == "car-") {
			SelCar --;
			// Wraps to the last index: with three names, stepping back from 0 gives 2.
			if(SelCar < 0) SelCar = CarNames.GetUpperBound(0);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("CarName",CarNames[SelCar]);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SelCar",SelCar);
			LoadPlayerCar();
		}
		
		if (command == "car+") {
			SelCar++;
			if(SelCar > CarNames.GetUpperBound(0)) SelCar = 0;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("CarName",CarNames[SelCar]);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt ("SelCar",SelCar);
			LoadPlayerCar();
		}
		
		if( command == "VK"){
			Application.OpenURL("http://vk.com/examplegame");
		}
		
		if( command == "Youtube"){
			Application.OpenURL("https://www.youtube.com/user/TelnevoOfficial");
		}
		
		if( command == "telnevo"){
			Application.OpenURL("http://www.telnevo.example");
		}
		if( command == "twitter"){
			Application.OpenURL("https://twitter.com/telnevo");
		}
	} 
	float LastSwitchModeTime = 0;

		void SwitchMode (GarageMode newMode){

		// Re-entering the current mode does nothing, so the leaderboard is not reconnected and the
		// panels are not reset.
		if(mode == newMode) return;
	
		switch(newMode){
		case GarageMode.Menu:  	SetGUIConfig(true,  true,  false, false, false, false, false, false); break;
		case GarageMode.CarSelect: SetGUIConfig(false, false, false, true,  false, false, false, false); break;
		case GarageMode.Options:   SetGUIConfig(false, false, false, false, true,  false, false, false); break;
		case GarageMode.Leaders:   mode = newMode; SetGUIConfig(false, false, false, false, false, false, true, false); lb.Connect(); break;
		case GarageMode.Console:   SetGUIConfig(false, false, false, false, false, false, false, true); break;
		}
		
		mode = newMode;
		// This object is shown only in Menu mode.
		trLbSteer.gameObject.SetActive( mode == GarageMode.Menu );
	}



	/// <summary>
	/// Each flag sets one panel's active state. bMap has no effect on any panel here.
	/// </summary>
	void SetGUIConfig(bool bCaption, bool bMenu, bool bMap, bool bCarSpecs, bool bOptionsPnl, bool bBack, bool bLeadersPanel, bool bConsole){
		
		trCaption.gameObject.SetActive(bCaption);
		trMenu.gameObject.SetActive(bMenu);
		trCarLabels.gameObject.SetActive(bCarSpecs);
		trOptionsPnl.gameObject.SetActive(bOptionsPnl);
		trBackButton.gameObject.SetActive(bBack);
		trLeadersPanel.gameObject.SetActive(bLeadersPanel);
		trConsole.gameObject.SetActive(bConsole);
		
	}
}
