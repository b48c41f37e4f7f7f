/*
 * Fits and removes car upgrades on the vehicle under this object's root and records which ones are
 * fitted. Start caches the root's DashBoard and AxisCarController, remembers stock wheel,
 * suspension, light and intake values, and then LoadUpgrades installs each upgrade whose saved
 * flag is 1 or whose name matches DebugUpgradeName. InstallUpgrade and UnistallUpgrade keep four
 * things in step: the saved flag, the caption list, the engine figures on this class and the
 * installed field. They hand the physical changes to InstallUpgradeReal and UninstallUpgradeReal,
 * which choose handlers by the upgrade's kind, its name and its attached components. Engine
 * factors are multiplied on install and divided on removal, so each pair cancels, and removal
 * restores the stock values remembered in Start.
 */
using UnityEngine;
using System;
using EasyRoads3D;

using CodeStage.AntiCheat.ObscuredTypes;

public class Upgradable : MonoBehaviour {

	/// <summary>
	/// Prefix of every saved key, built as car_name + "_" + upgrade name. The key holds 1 when the
	/// upgrade is fitted and 0 after removal.
	/// </summary>
	public string car_name;
	/// <summary>
	/// These engine figures are scaled by each upgrade's k_ factors and rounded to whole numbers on
	/// every install and removal. The Drivetrain's own copies are scaled without rounding.
	/// </summary>
	public float powa;
	public float powa_rpm;
	public float moment;
	public float moment_rpm;
	public float max_rpm;
	/// <summary>
	/// Upgrade objects this car accepts. Each needs an Upgrade component. Their names form the
	/// saved keys and are matched against deleteList, exclude and the name checks for shifter,
	/// shortgear, turbo and dudki.
	/// </summary>
	public GameObject[] upgrades;
	/// <summary>
	/// Captions of the fitted upgrades in the current language, each preceded by a newline.
	/// LoadUpgrades empties it and puts in a stock caption when nothing was installed.
	/// </summary>
	public string list;
	/// <summary>
	/// Language code read in LoadUpgrades. Captions are added to or removed from list only when it
	/// is EN or RU.
	/// </summary>
	string lang = null;

	/// <summary>
	/// Counts the upgrades that LoadUpgrades installed; zero selects the stock caption.
	/// </summary>
	int ucount = 0;

	float start_tacho_angle;
	float start_tacho_k;
	GameObject start_tacho_needle;
	DashBoard				ds;

	/// <summary>
	/// Upgrade that LoadUpgrades installs even without a saved flag. Because InstallUpgrade then
	/// saves its flag as 1, it also loads as fitted from then on.
	/// </summary>
	public string DebugUpgradeName;

	// Wheels
	public Transform[]	standardWheels;

	/// <summary>
	/// Read from the front axle in Start and given back to both axles when upgrade wheels are
	/// removed.
	/// </summary>
	public float		defForwardGripFactor;
	public float		defSidewaysGripFactor;

	/// <summary>
	/// Stock wheel size and mass, taken from the first wheel in Start and written back to every
	/// wheel when upgrade wheels are removed.
	/// </summary>
	public float wheel_radius;
	public float wheel_rim_radius;
	public float wheel_width;
	public float wheel_mass;
	/// <summary>
	/// Stock tires per axle; wheel removal puts them back.
	/// </summary>
	public CarDynamics.Tires start_tiresFront;
	public CarDynamics.Tires start_tiresRear;

	/// <summary>
	/// Stock suspension travel. Removing a suspension upgrade writes it to both axles.
	/// </summary>
	public float		susp_travel;

	// Misc
	AxisCarController		ac;

	// Suspension
	float suspension_travel;
	/// <summary>
	/// Front-axle damping and spring values remembered in Start. Removing a suspension upgrade
	/// writes them to both axles.
	/// </summary>
	float suspension_rate;
	float bump_rate;
	float rebound_rate;
	float fast_bump_factor;
	float fast_rebound_factor;

	// Light

	float light_near_intensity;
	/// <summary>
	/// Spotlight values are read through ac, so they can only be remembered after SetDashboard has
	/// cached it.
	/// </summary>
	float light_far_intensity;
	Color light_near_color;
	Color light_far_color;

	// Snorkel
	Vector3				IntakeLocalPos;

	/// <summary>
	/// Becomes true only at the end of LoadUpgrades, after the saved upgrades are applied.
	/// </summary>
	[HideInInspector]
	public	bool		loaded = false;

	// Set by Dynamometer when the car stands on its rollers.
	[HideInInspector]
	public	bool		onDyno;

	// Use this for initialization
	public void Start () {
		// Must run first: it caches ds and ac. RememberLightParameters, the tacho, boost gauge,
		// muffler and xenon handlers all read these.
		SetDashboard ();
		// Stock values are captured before LoadUpgrades changes the axles, lights and intake, so
		// that later removals have originals to restore.
		RememberStartWheelParams ();
		RememberSuspensionParams ();
		RememberLightParameters ();
		RememberIntakePos ();
		
		LoadUpgrades ();
	}

	public void LoadUpgrades() {
		
		// update engine's maxPower values
		float start_powa = powa;
		
		// Read once here; InstallUpgrade and UnistallUpgrade use this cached value when editing
		// captions.
		lang = PlayerPrefs.GetString("Lang", "RU");
		list = string.Empty;

		// Upgrades are installed in array order. If two saved upgrades share a kind, installing
		// the later one removes the earlier through UninstallUpgradesKind.
		foreach (GameObject u in upgrades) {
			ObscuredInt x = ObscuredPrefs.GetInt(car_name + "_" + u.name, 0);
			if ((x == 1) || (u.name == DebugUpgradeName))
			{
				InstallUpgrade(u);
				ucount++;
			}
		}
		
		if (ucount == 0) {
			if (lang == "EN") list = "full stock";
			if (lang == "RU") list = "полный сток";
		}

		// calculate volume factor for hi4 Sound
		float hi4volume = 0.3f * (powa - start_powa) / start_powa;

		// set volume factor of hi4 sound
		SoundController sc;
		// Sound volume grows with the relative power gain. For example, start_powa 100 and powa
		// 120 give 0.3 * 20 / 100 = 0.06, and no upgrades give 0.
		sc = (SoundController) transform.root.gameObject.GetComponent(typeof(SoundController));
			sc.hi4volume = hi4volume;
		
		// load engine torque curve
		Drivetrain dt;
		dt = (Drivetrain)transform.root.gameObject.GetComponent(typeof(Drivetrain));
		dt.LogCurve();
		dt.ShowEngineTorqueToDebug();

		loaded = true;
	}

	public void InstallUpgrade(GameObject obj) {
		
		Upgrade u = (Upgrade) obj.GetComponent(typeof(Upgrade));
		
		// Any other fitted upgrade of the same kind is removed first. This leaves one upgrade per
		// kind and divides out its factors before the new ones are multiplied in.
		UninstallUpgradesKind(u.kind, obj.name);
		
		// кэшируем для перерасчета
		powa = Mathf.RoundToInt(powa * u.k_powa);
		// As with powa, each figure is multiplied by its factor and rounded. For example, 100 with
		// k_powa 1.15 becomes 115, and a factor of 1 leaves the value as it is.
		powa_rpm = Mathf.RoundToInt(powa_rpm * u.k_powa_rmp);
		moment = Mathf.RoundToInt(moment * u.k_moment);
		moment_rpm = Mathf.RoundToInt(moment_rpm * u.k_moment_rmp);
		max_rpm = Mathf.RoundToInt(max_rpm * u.k_max_rmp);
		
		// записываем факт установки апгради в настройки
		ObscuredPrefs.SetInt(car_name + "_" + obj.name, 1);
		
		// Saves at once, so the flag is stored before the physical changes below run.
		ObscuredPrefs.Save();
		
		// The caption is appended on a new line. UnistallUpgrade removes exactly this text with
		// Replace.
		if (lang == "EN") list += "\n" + u.cap_eng;
		if (lang == "RU") list += "\n" + u.cap_rus;
		
		// The physical changes follow the bookkeeping. InstallUpgradeReal can itself uninstall
		// other upgrades named in this one's deleteList.
		InstallUpgradeReal(obj);
		
		// The sound flags follow the object's name, not its kind: any name containing turbo or
		// dudki switches them.
		if (obj.name.Contains("turbo")) SetTurbo(true);
		if (obj.name.Contains("dudki")) SetDrossels(true);
		
		// Mirrors the saved flag for the running scene. InstallTurbo, the deleteList pass and
		// UpgradeButton prerequisites read this field.
		u.installed = true;
	}

	public void UnistallUpgrade(GameObject obj) {
		
		Debug.Log("UnistallUpgrade:" + obj.name);
		
		Upgrade u = (Upgrade) obj.GetComponent(typeof(Upgrade));
		
		// кэшируем для перерасчета

		powa = Mathf.RoundToInt(powa/u.k_powa);
		// Dividing by the same factors undoes InstallUpgrade; for example, 115 / 1.15 gives powa
		// 100 again. Every factor must be nonzero.
		powa_rpm = Mathf.RoundToInt(powa_rpm/u.k_powa_rmp);
		moment = Mathf.RoundToInt(moment/u.k_moment);
		moment_rpm = Mathf.RoundToInt(moment_rpm/u.k_moment_rmp);
		max_rpm = Mathf.RoundToInt(max_rpm/u.k_max_rmp);
		
		// записываем факт установки апгради в настройки
		ObscuredPrefs.SetInt(car_name + "_" + obj.name, 0);

		ObscuredPrefs.Save();
		
		// Removes the caption together with its leading newline. The text must match what was
		// added in the same language.
		if (lang == "EN") list = list.Replace("\n" + u.cap_eng, "");
		if (lang == "RU") list = list.Replace("\n" + u.cap_rus, "");
		
		UninstallUpgradeReal(obj);

		if (obj.name.Contains("turbo")) SetTurbo(false);
		if (obj.name.Contains("dudki")) SetDrossels(false);
		
		u.installed = false;
	}
	
	/// <summary>
	/// Checks the saved flag, not the installed field. It skips exclude by name, so reinstalling an
	/// upgrade never removes the upgrade itself.
	/// </summary>
	void UninstallUpgradesKind(string kind, string exclude) {
		foreach (GameObject u in upgrades) {
			if (u.name != exclude) {
				ObscuredInt x = ObscuredPrefs.GetInt(car_name + "_" + u.name, 0);
				if (x == 1) {
					Upgrade up = (Upgrade) u.GetComponent(typeof(Upgrade));
					if (up.kind == kind) {
						UnistallUpgrade(u);
					}
				}
			}
		}
	}

	public bool IsInstalled(string upgradeName) {
		// A missing key reads as 0, so an upgrade that was never bought reports false.
		ObscuredInt x = ObscuredPrefs.GetInt(car_name + "_" + upgradeName, 0);
		return (x == 1);
	}
	
	/// <summary>
	/// Scales the root's Drivetrain without rounding. UninstallUpgradeReal divides by the same
	/// factors, so an install followed by a removal leaves the Drivetrain as it was.
	/// </summary>
	void InstallUpgradeReal(GameObject obj) {
		
		Upgrade u = (Upgrade) obj.GetComponent(typeof(Upgrade));
		
		Drivetrain dt;
		dt = (Drivetrain)gameObject.transform.root.gameObject.GetComponent(typeof(Drivetrain));
		
		dt.maxPower = dt.maxPower*u.k_powa;
		dt.maxPowerRPM = dt.maxPowerRPM*u.k_powa_rmp;
		dt.maxRPM = dt.maxRPM*u.k_max_rmp;
		
		dt.maxTorque = dt.maxTorque*u.k_moment;
		dt.maxTorqueRPM = dt.maxTorqueRPM*u.k_moment_rmp;
		
		// Two names get fixed changes. Shifter cuts shift time to a fifth, and shortgear raises
		// the final drive ratio by 1.25, for example from 4.0 to 5.0. Removal reverses both.
		if (obj.name == "shifter") dt.shiftTime = dt.shiftTime/5;
		
		if (obj.name == "shortgear") dt.finalDriveRatio = dt.finalDriveRatio*1.25f;
		
		// Handlers chosen by kind and by attached component can both run for one upgrade. Each
		// handler reads only its own component.
		if (u.kind == "muffler") InstallMuffler(obj, true);
		if (u.kind == "suspension") InstallSuspension(obj, true);
		if (u.kind == "xenon") InstallXenon(obj, true);
		if (u.kind == "boost_gauge") InstallBoostGauge(obj, true);
		if (u.kind == "block") InstallBlock(obj, true);
		if (u.kind == "ecu") InstallECU(obj, true);
		if (HasVisibleParts(obj)) InstallVisibleParts(obj, true);
		if (HasTacho(obj)) InstallTacho(obj, true);
		if (HasWheels(obj)) InstallWheels(obj, true);
		if (HasTurbo(obj)) InstallTurbo(obj, true);
		if (u.kind == "snorkel") InstallSnorkel(obj, true);
		
		// если есть удаляемые модули
		if (u.deleteList.Length > 0) {
			
			// для всех удаляемых
			foreach (string d in u.deleteList) {
				
				//	пройтись по всем патчям
				foreach (GameObject objUp in upgrades) {
					// Parts listed in deleteList are removed as UnistallUpgrade does, saved flag and
					// installed field included.
					if (objUp.name == d) {
						
						Upgrade upgr = (Upgrade) objUp.GetComponent(typeof(Upgrade));
						if (upgr.installed) {
							UnistallUpgrade(objUp);
						}

					}
				}
				
			}
			
		}

	}
	
	/// <summary>
	/// Mirrors InstallUpgradeReal with divisions and false flags. It never reads deleteList, so
	/// upgrades that were removed at install are not put back.
	/// </summary>
	void UninstallUpgradeReal(GameObject obj) {
		
		Debug.Log("UnistallUpgradeReal:" + obj.name);
		
		Upgrade u = (Upgrade) obj.GetComponent(typeof(Upgrade));
		
		
		Drivetrain dt;
		dt = (Drivetrain)gameObject.transform.root.gameObject.GetComponent(typeof(Drivetrain));
		
		dt.maxPower = dt.maxPower/u.k_powa;
		dt.maxPowerRPM = dt.maxPowerRPM/u.k_powa_rmp;
		dt.maxRPM = dt.maxRPM/u.k_max_rmp;
		
		dt.maxTorque = dt.maxTorque/u.k_moment;
		dt.maxTorqueRPM = dt.maxTorqueRPM/u.k_moment_rmp;

		
		if (obj.name == "shifter") dt.shiftTime = dt.shiftTime*5;
		
		if (obj.name == "shortgear") dt.finalDriveRatio = dt.finalDriveRatio/1.25f;
		
		if (u.kind == "muffler") InstallMuffler(obj, false);
		if (u.kind == "suspension") InstallSuspension(obj, false);
		
		if (u.kind == "xenon") InstallXenon(obj, false);
		
		if (u.kind == "boost_gauge") InstallBoostGauge(obj, false);
		if (u.kind == "block") InstallBlock(obj, false);
		if (u.kind == "ecu") InstallECU(obj, false);
		if (u.kind == "snorkel") InstallSnorkel(obj, false);
		
		if (HasVisibleParts(obj)) InstallVisibleParts(obj, false);
		if (HasTacho(obj)) InstallTacho(obj, false);
		if (HasWheels(obj)) InstallWheels(obj, false);
		if (HasTurbo(obj)) InstallTurbo(obj, false);
		
	}
	
	/// <summary>
	/// Both sound flags live on the root's SoundController.
	/// </summary>
	void SetTurbo(bool turbo) {
		SoundController sc;
		sc = (SoundController)transform.root.gameObject.GetComponent(typeof(SoundController));
		sc.hasTurbo = turbo;
	}
	
	void SetDrossels(bool drossels) {
		SoundController sc;
		sc = (SoundController)transform.root.gameObject.GetComponent(typeof(SoundController));
		sc.hasDrossels = drossels;
	}
	
	/// <summary>
	/// Install shows visibleParts and hides hiddenParts, and removal does the opposite, so the two
	/// lists swap visibility.
	/// </summary>
	void InstallVisibleParts(GameObject obj, bool bShow) {
		if (obj.GetComponent(typeof(UpgradeVisibleParts)) != null) {
			UpgradeVisibleParts p = (UpgradeVisibleParts) obj.GetComponent(typeof(UpgradeVisibleParts));
			
			foreach (Transform i in p.visibleParts) {
				i.gameObject.SetActive(bShow);
			}
			
			foreach (Transform i in p.hiddenParts) {
				i.gameObject.SetActive(!bShow);
			}
		}
	}

	/// <summary>
	/// Multiplies turboPressureMax on install and divides it on removal. For example, 1.0 with
	/// boost_factor 1.2 gives 1.2, and removal gives 1.0. Without a turbo the value 0 stays 0.
	/// </summary>
	void InstallECU(GameObject obj, bool bSetup) {
		Upgrade u = (Upgrade) obj.GetComponent(typeof(Upgrade));
		
		Drivetrain dt;
		dt = (Drivetrain)gameObject.transform.root.gameObject.GetComponent(typeof(Drivetrain));
		
		UpgradeECU ue = (UpgradeECU) obj.GetComponent(typeof(UpgradeECU));
		if (bSetup) {
			// Scales the fitted turbo's pressure; a turbo fitted later applies the factor itself.
			dt.turboPressureMax = dt.turboPressureMax*ue.boost_factor;
		} else {
			dt.turboPressureMax = dt.turboPressureMax/ue.boost_factor;
		}
	}
	
	/// <summary>
	/// Drives the DashBoard's second tacho needle; removal clears the needle to null and zeroes its
	/// factor and angle.
	/// </summary>
	void InstallTacho(GameObject obj, bool bSetup) {
		if (obj.GetComponent(typeof(UpgradeTacho)) != null) {
			UpgradeTacho t = (UpgradeTacho) obj.GetComponent(typeof(UpgradeTacho));
			if (bSetup) {
				ds.tachoMeterNeedleOnBoard2 = t.tacho_needle.gameObject.transform;
				ds.RPMFactor2 = t.RPMFactor;
				ds.tachoMeterNeedleAngle2 = t.tacho_needle_start_angle;
			} else {
				ds.tachoMeterNeedleOnBoard2 = null;
				ds.RPMFactor2 = 0;
				ds.tachoMeterNeedleAngle2 = 0;
			}
		}
	}
	
	void InstallWheels(GameObject obj, bool bSetup) {
		
		if (bSetup) {				// инсталлируем колеса
			
			// скрыть стоковые колеса
			foreach (Transform w in standardWheels) {
				w.gameObject.SetActive(false);
			}
			
			// Without an UpgradeWheels component the stock wheels stay hidden and the axles are
			// left unchanged.
			if (obj.GetComponent(typeof(UpgradeWheels)) != null) {
				UpgradeWheels w = (UpgradeWheels) obj.GetComponent(typeof(UpgradeWheels));
				
				// показать апгрэйдные колеса
				foreach (Transform d in w.upgWheels) {
					d.gameObject.SetActive(true);
				}
				
				Axles Ax;
				Ax = (Axles)transform.root.gameObject.GetComponent(typeof(Axles));
				// Wheels keep the travel that is set now, stock or the fitted suspension's.
				float travel = Ax.frontAxle.suspensionTravel;
				
				Ax.frontAxle.tires = w.tiresFront;
				Ax.rearAxle.tires = w.tiresRear;
				
				// Each wheel gets the upgrade's size, mass and model before Ax.SetWheels applies
				// them.
				foreach (Wheel ww in Ax.allWheels) {
					SetWheelParams(ww, w);
				}
				
				Ax.SetWheels();
				
				Ax.frontAxle.suspensionTravel = travel;
				Ax.rearAxle.suspensionTravel = travel;
				// Both axles get the same grip factors from the upgrade.
				Ax.frontAxle.forwardGripFactor = w.forwardGripFactor;
				Ax.frontAxle.sidewaysGripFactor = w.sidewaysGripFactor;
				Ax.rearAxle.forwardGripFactor = w.forwardGripFactor;
				Ax.rearAxle.sidewaysGripFactor = w.sidewaysGripFactor;
				
			}
		} else { // Деинсталлируем колеса
			// Removal restores the size, tires and grip remembered in Start, whatever the upgrade
			// had set.
			foreach (Transform w in standardWheels) {
				w.gameObject.SetActive(true);
			}
			
			UpgradeWheels uw;
			uw = (UpgradeWheels) obj.GetComponent(typeof(UpgradeWheels));
			
			foreach (Transform w in uw.upgWheels) {
				w.gameObject.SetActive(false);
			}
			
			Axles Ax;
			Ax = (Axles)transform.root.gameObject.GetComponent(typeof(Axles));
			float travel = Ax.frontAxle.suspensionTravel;
			
			Ax.frontAxle.tires = start_tiresFront;
			Ax.rearAxle.tires = start_tiresRear;
			
			float suspOffset = 0;
			
			foreach (Wheel ww in Ax.allWheels) {
				ww.mass = wheel_mass;
				ww.radius = wheel_radius;
				ww.rimRadius = wheel_rim_radius;
				ww.width = wheel_width;
				
				// Each wheel object must have a child named standard_wheel, which becomes the
				// model again.
				ww.model = ww.gameObject.transform.FindChild("standard_wheel").gameObject;
				
				// Computed after the radius is already reset to wheel_radius, so this is always
				// zero and the travel stays as it was.
				suspOffset = (ww.radius - wheel_radius)*2;
			}
			
			Ax.frontAxle.tires = start_tiresFront;
			Ax.rearAxle.tires = start_tiresRear;
			
			Ax.frontAxle.suspensionTravel = travel + suspOffset;
			Ax.rearAxle.suspensionTravel = travel + suspOffset;
			Ax.frontAxle.forwardGripFactor = defForwardGripFactor;
			Ax.frontAxle.sidewaysGripFactor = defSidewaysGripFactor;
			Ax.rearAxle.forwardGripFactor = defForwardGripFactor;
			Ax.rearAxle.sidewaysGripFactor = defSidewaysGripFactor;
			
			// Unlike the install branch, SetWheels runs here after travel and grip are written.
			Ax.SetWheels();
		}
	}
	
	void InstallBlock(GameObject obj, bool bSetup) {
		Upgrade u = (Upgrade) obj.GetComponent(typeof(Upgrade));
		
		Drivetrain dt;
		dt = (Drivetrain)gameObject.transform.root.gameObject.GetComponent(typeof(Drivetrain));
		
		if (bSetup) {
			// Engine capacity scales with k_moment, the same factor as torque; for example, 2.0
			// with 1.2 becomes 2.4.
			dt.EngineCapacity = dt.EngineCapacity*u.k_moment;
		} else {
			dt.EngineCapacity = dt.EngineCapacity/u.k_moment;
		}
	}
	
	void InstallMuffler(GameObject obj, bool bSetup) {
		SoundController sc;
		sc = (SoundController) transform.root.gameObject.GetComponent(typeof(SoundController));
		
		UpgradeMuffler m = (UpgradeMuffler) obj.GetComponent(typeof(UpgradeMuffler));
		
		if (bSetup) {
			// The upgrade's audio becomes the muffler and starts playing. With sound_volume 0.8,
			// ac gets 0.8 outside the car and 0.4 inside.
			sc.muffler = m.sound.audio;
			sc.mufflerVolume = m.sound_volume;
			sc.muffler.Play();
			
			ac.muffler_vol_out_car = m.sound_volume;
			ac.muffler_vol_in_car = m.sound_volume/2;
			
		} else {
			// Removal stops and clears the muffler but leaves ac's volumes. CheckMufflerVolume
			// runs after both branches.
			sc.muffler.Stop();
			sc.muffler = null;
			sc.mufflerVolume = 0;
		}
		ac.CheckMufflerVolume();
	}
	
	void InstallSuspension(GameObject obj, bool bSetup) {
		Axles				Ax;
		UpgradeSuspension	u;
		CarDynamics cd;
		
		Ax = (Axles)transform.root.gameObject.GetComponent(typeof(Axles));
		u = (UpgradeSuspension) obj.GetComponent(typeof(UpgradeSuspension));
		cd = (CarDynamics) transform.root.gameObject.GetComponent(typeof(CarDynamics));
		
		if (bSetup) {
			// All six values are copied to both axles, so front and rear always match after this.
			Ax.frontAxle.suspensionRate = u.suspension_rate;
			Ax.rearAxle.suspensionRate = u.suspension_rate;
			Ax.frontAxle.suspensionTravel = u.suspension_travel;
			Ax.rearAxle.suspensionTravel = u.suspension_travel;
			Ax.frontAxle.fastBumpFactor = u.fast_bump_factor;
			Ax.rearAxle.fastBumpFactor = u.fast_bump_factor;
			Ax.frontAxle.fastReboundFactor = u.fast_rebound_factor;
			Ax.rearAxle.fastReboundFactor = u.fast_rebound_factor;
			Ax.frontAxle.bumpRate = u.bump_rate;
			Ax.rearAxle.bumpRate = u.bump_rate;
			Ax.frontAxle.reboundRate = u.rebound_rate;
			Ax.rearAxle.reboundRate = u.rebound_rate;
			
			foreach (Wheel w in Ax.allWheels) {
				if (w.gameObject.name.Contains("WheelF")) {
					// The move uses the wheel's own axes. X is shifted against the sign of the
					// wheel's local x, so left and right wheels move mirrored; for example, x 0.8
					// with dx 0.05 moves by -0.05. Y moves by delta_wheel_position. Wheels whose
					// names contain WheelF use the front dx.
					w.gameObject.transform.Translate(-Mathf.Sign(w.gameObject.transform.localPosition.x)*u.delta_forward_wheel_position_dx, u.delta_wheel_position, 0);
				} else {
					w.gameObject.transform.Translate(-Mathf.Sign(w.gameObject.transform.localPosition.x)*u.delta_rear_wheel_position_dx, u.delta_wheel_position, 0);
				}
			}
			
		} else {
			// Removal writes the values remembered in Start to both axles. The travel comes from
			// susp_travel, not from the upgrade.
			Ax.frontAxle.suspensionRate = suspension_rate;
			Ax.rearAxle.suspensionRate = suspension_rate;
			Ax.frontAxle.suspensionTravel = susp_travel;
			Ax.rearAxle.suspensionTravel = susp_travel;
			Ax.frontAxle.fastBumpFactor = fast_bump_factor;
			Ax.rearAxle.fastBumpFactor = fast_bump_factor;
			Ax.frontAxle.fastReboundFactor = fast_rebound_factor;
			Ax.rearAxle.fastReboundFactor = fast_rebound_factor;
			Ax.frontAxle.bumpRate = bump_rate;
			Ax.rearAxle.bumpRate = bump_rate;
			Ax.frontAxle.reboundRate = rebound_rate;
			Ax.rearAxle.reboundRate = rebound_rate;
			
			foreach (Wheel w in Ax.allWheels) {
				
				if (w.gameObject.name.Contains("WheelF")) {
					// Opposite shifts to the install branch. They cancel it as long as the
					// upgrade's deltas are unchanged.
					w.gameObject.transform.Translate(Mathf.Sign(w.gameObject.transform.localPosition.x)*u.delta_forward_wheel_position_dx, -u.delta_wheel_position, 0);
				} else {
					w.gameObject.transform.Translate(Mathf.Sign(w.gameObject.transform.localPosition.x)*u.delta_rear_wheel_position_dx, -u.delta_wheel_position, 0);
				}
			}
		}
		// Called after both branches, once all axle values and wheel positions are set.
		cd.SetWheelsParams();
	}
	
	void InstallBoostGauge(GameObject obj, bool bSetup) {
		
		if (bSetup) {
			UpgradeBoostGauge bg;
			bg = (UpgradeBoostGauge) obj.GetComponent(typeof(UpgradeBoostGauge));
			ds.boost_gauge_arrow = bg.boost_arrow.gameObject.transform;
			ds.boost_gauge_arrow_start = bg.start_angle_boost_arrow;
			ds.boost_gauge_factor = bg.boost_arrow_factor;
		} else {
			// Removal clears only the arrow; the start angle and factor keep their last values.
			ds.boost_gauge_arrow = null;
		}
	}
	
	void InstallTurbo(GameObject obj, bool bSetup) {
		Drivetrain dt;
		dt = (Drivetrain)gameObject.transform.root.gameObject.GetComponent(typeof(Drivetrain));
		
		UpgradeTurbo ut;
		ut = (UpgradeTurbo) obj.GetComponent(typeof(UpgradeTurbo));
		
		if (bSetup) {
			// A fitted ECU scales the pressure, whichever of the two was fitted first.
			float boost_factor = 1;
			foreach (GameObject e in upgrades) {
				Upgrade ue = (Upgrade) e.GetComponent(typeof(Upgrade));
				if (ue.kind == "ecu" && ue.installed) boost_factor = ((UpgradeECU) e.GetComponent(typeof(UpgradeECU))).boost_factor;
			}
			// If an ECU is fitted, its factor scales the turbo's pressure; for example,
			// maxPressure 0.8 with boost_factor 1.25 gives 1.0. With no ECU fitted the factor
			// stays 1.
			dt.turboPressureMax = ut.maxPressure*boost_factor;
			dt.turbo_engine_capacity_for_3000rpm_start = ut.engine_capacity_for_3000rpm_start;
		} else {
			// Removal zeroes the pressure, so a later ECU removal divides 0 and leaves 0.
			dt.turboPressureMax = 0;
			dt.turbo_engine_capacity_for_3000rpm_start = 0;
		}
	}
	
	void InstallXenon(GameObject obj, bool bSetup) {
		
		UpgradeXenon u;
		u = (UpgradeXenon) obj.GetComponent(typeof(UpgradeXenon));
		
		if (bSetup) {
			// Removal gives back the lights' own values, which Start remembered.
			ac.Spotlight.gameObject.light.intensity = u.XenonBrightness;
			ac.Spotlight.gameObject.light.color = u.XenonColor;
			ac.SpotlightFar.gameObject.light.intensity = u.XenonBrightness;
			ac.SpotlightFar.gameObject.light.color = u.XenonColor;
		} else {
			ac.Spotlight.gameObject.light.intensity = light_near_intensity;
			ac.Spotlight.gameObject.light.color = light_near_color;
			ac.SpotlightFar.gameObject.light.intensity = light_far_intensity;
			ac.SpotlightFar.gameObject.light.color = light_far_color;
		}
	}
	
	void InstallSnorkel(GameObject obj, bool bSetup) {
		if (bSetup) {
			// Moves the root's Intake child to the local position of SnorkelIntake. Both children
			// must exist under the root.
			gameObject.transform.root.FindChild("Intake").transform.localPosition = gameObject.transform.root.FindChild("SnorkelIntake").transform.localPosition;
		} else {
			// Back to the place that Start remembered.
			gameObject.transform.root.FindChild("Intake").transform.localPosition = IntakeLocalPos;
		}
	}
	
	/// <summary>
	/// True when obj carries the component. The Install and Uninstall dispatchers use these checks
	/// to pick handlers.
	/// </summary>
	bool HasVisibleParts(GameObject obj) {
		if (obj.GetComponent(typeof(UpgradeVisibleParts)) != null) {
			return true;
		}
		return false;
	}
	
	bool HasTacho(GameObject obj) {
		if (obj.GetComponent(typeof(UpgradeTacho)) != null) {
			return true;
		}
		return false;
	}
	
	bool HasWheels(GameObject obj) {
		if (obj.GetComponent(typeof(UpgradeWheels)) != null) {
			return true;
		}
		return false;
	}
	
	bool HasTurbo(GameObject obj) {
		if (obj.GetComponent(typeof(UpgradeTurbo)) != null) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The wheel's model becomes its child named like upgWheels[0], so upgWheels must not be empty.
	/// UpdateModelTransform then places that model.
	/// </summary>
	void SetWheelParams(Wheel wheel, UpgradeWheels uw) {
		wheel.rimRadius = uw.rim_radius;
		wheel.radius = uw.radius;
		wheel.mass = uw.wheel_mass;
		wheel.width = uw.wheel_width;
		
		wheel.model = wheel.gameObject.transform.FindChild(uw.upgWheels[0].gameObject.name).gameObject;
		
		wheel.UpdateModelTransform();
	}	
	
	void SetDashboard() {
		// The root must have a child named DashBoard that carries a DashBoard component.
		ds = (DashBoard) transform.root.FindChild("DashBoard").GetComponent (typeof (DashBoard));
		start_tacho_angle = ds.tachoMeterNeedleAngle;
		start_tacho_k = ds.RPMFactor;
		start_tacho_needle = ds.tachoMeterNeedleOnBoard;

		ac = (AxisCarController) transform.root.gameObject.GetComponent(typeof(AxisCarController));
	}
	
	void RememberStartWheelParams() {
		
		Axles ax;
		ax = (Axles)transform.root.gameObject.GetComponent(typeof(Axles));

		// The first wheel is taken as typical for all wheels, and the front axle for both axles.
		wheel_mass = ax.allWheels[0].mass;
		wheel_radius = ax.allWheels[0].radius;
		wheel_rim_radius = ax.allWheels[0].rimRadius;
		wheel_width = ax.allWheels[0].width;

		start_tiresFront = ax.frontAxle.tires;
		start_tiresRear = ax.rearAxle.tires;
		susp_travel = ax.frontAxle.suspensionTravel;
		
		defForwardGripFactor = ax.frontAxle.forwardGripFactor;
		defSidewaysGripFactor = ax.frontAxle.sidewaysGripFactor;

	}
	
	void RememberSuspensionParams() {
		
		Axles ax;
		
		ax = (Axles)transform.root.gameObject.GetComponent(typeof(Axles));
		// Reads the same front-axle travel as RememberStartWheelParams, so susp_travel keeps the
		// same value.
		susp_travel = ax.frontAxle.suspensionTravel;
		suspension_rate = ax.frontAxle.suspensionRate;
		
		bump_rate =	ax.frontAxle.bumpRate;
		fast_rebound_factor = ax.frontAxle.fastReboundFactor;
		fast_bump_factor = ax.frontAxle.fastBumpFactor;
		rebound_rate = ax.frontAxle.reboundRate;
		
	}
	
	void RememberLightParameters() {
		light_near_intensity = ac.Spotlight.gameObject.light.intensity;
		light_near_color = ac.Spotlight.gameObject.light.color;
		
		light_far_intensity = ac.SpotlightFar.gameObject.light.intensity;
		light_far_color = ac.SpotlightFar.gameObject.light.color;
	}
	
	void RememberIntakePos() {
		// The root must have a child named Intake; snorkel removal returns it to this position.
		IntakeLocalPos = gameObject.transform.root.FindChild("Intake").transform.localPosition;
	}
}
