// The host's part for the cars: each car prefab as the game's scripts expect it, registered for
// Resources.Load under the names that garage.CarNames uses.
using UnityEngine;
using T = Drivetrain.Transmissions;

public static class CarPrefabs
{
	/// <summary>
	/// The garage receives this array as CarNames, and each entry must match a name passed to
	/// Register below so that Resources.Load finds the prefab.
	/// </summary>
	public static readonly string[] Names = { "Uaz", "2101", "2106", "2107", "2115" };

	public static void RegisterAll()
	{
		// Arguments after the drive are mass, power, rpm of that power, torque, rpm of that torque
		// and maximum rpm; Drivetrain.LogCurve prints the pair as hp and Nm, so the Uaz makes 84
		// hp at 4000 rpm and 172 Nm at 2500 rpm, with 4500 rpm at most.
		Register("Uaz", T.AWD, 2070, 84, 4000, 172, 2500, 4500);
		Register("2101", T.RWD, 955, 64, 5600, 89, 3400, 6500);
		Register("2106", T.RWD, 1045, 75, 5400, 116, 3000, 6200);
		Register("2107", T.RWD, 1060, 77, 5600, 116, 3400, 6200);
		Register("2115", T.FWD, 1100, 78, 5400, 120, 3000, 6200);
	}

	static void Register(string name, T drive, float mass, float hp, float hpRpm, float nm, float nmRpm, float maxRpm)
	{
		// The lambda captures the arguments and builds the whole car under this name.
		Host.Prefab(name, car =>
		{
			car.AddComponent<Rigidbody>().mass = mass;
			Drivetrain dt = car.AddComponent<Drivetrain>();
			dt.transmission = drive;
			dt.maxPower = hp;
			dt.maxPowerRPM = hpRpm;
			dt.maxTorque = nm;
			dt.maxTorqueRPM = nmRpm;
			dt.maxRPM = maxRpm;
			// AxisCarController looks up Drivetrain and SoundController on its own object with
			// GetComponent, so all three sit on the car's root.
			AxisCarController ac = car.AddComponent<AxisCarController>();
			car.AddComponent<CarDynamics>();
			Axles axles = car.AddComponent<Axles>();
			car.AddComponent<SoundController>();

			// The order is front left, front right, rear left, rear right: even i goes left at x
			// -0.75, and i below 2 goes front at z 1.3, so i = 3 gives x 0.75, z -1.2, "WheelRR";
			// Axles.AxleOf takes names containing "WheelF" as the front axle.
			string[] wheelNames = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
			axles.allWheels = new Wheel[4];
			// Both arrays keep the index order of allWheels; stock becomes
			// Upgradable.standardWheels and sport becomes UpgradeWheels.upgWheels.
			Transform[] stock = new Transform[4], sport = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				Wheel w = Build.Go(wheelNames[i], car).At(i % 2 == 0 ? -0.75f : 0.75f, 0.35f, i < 2 ? 1.3f : -1.2f).AddComponent<Wheel>();
				w.model = Build.Go("standard_wheel", w.gameObject);
				stock[i] = w.model.transform;
				// The sport model starts inactive beside the stock one under the same wheel.
				sport[i] = Build.Go("sport_wheel", w.gameObject).Inactive().transform;
				axles.allWheels[i] = w;
			}
			DashBoard dash = Build.Add<DashBoard>("DashBoard", car);
			dash.tachoMeterNeedleOnBoard = Build.Go("tacho_needle", dash.gameObject);
			Build.Go("Intake", car).At(0.5f, 0.8f, 1.5f);
			Build.Go("SnorkelIntake", car).At(0.9f, 1.6f, 1.2f);
			// AxisCarController flips the enabled state of both lights when NeedSwitchLight is
			// set.
			ac.Spotlight = Headlight("Spotlight", car);
			ac.SpotlightFar = Headlight("SpotlightFar", car);

			GameObject hands = Build.Go("Hands", car).At(-0.35f, 1.1f, 0.4f);
			SteerWheelIKControl ik = hands.AddComponent<SteerWheelIKControl>();
			ik.animator = hands.AddComponent<Animator>();
			ik.SteeringCenter = Build.Go("SteeringCenter", hands).At(0, 0, 0.3f).transform;
			// The grips sit 0.18 to either side of SteeringCenter, which is 0.3 ahead of the Hands
			// object.
			ik.rightHandObj = new[] { Build.Go("RightGrip", ik.SteeringCenter.gameObject).At(-0.18f, 0, 0).transform };
			ik.leftHandObj = new[] { Build.Go("LeftGrip", ik.SteeringCenter.gameObject).At(0.18f, 0, 0).transform };
			// hands reads SteerWheelIKControl from its own object in Awake, so it is added after
			// that component.
			hands.AddComponent<hands>();
			ac.Hands = hands.transform;

			// spoiler_kit lists the inactive spoiler as its visible part and the trunk lid as its
			// hidden one.
			GameObject spoiler = Build.Go("spoiler", car).Inactive();
			GameObject trunk = Build.Go("trunk_lid", car);
			GameObject up = Build.Go("Upgradable", car);
			Upgradable u = up.AddComponent<Upgradable>();
			u.car_name = name;
			u.powa = hp;
			u.powa_rpm = hpRpm;
			u.moment = nm;
			u.moment_rpm = nmRpm;
			u.max_rpm = maxRpm;
			u.standardWheels = stock;
			// Each entry is a child of Upgradable; parts name one another by object name, as
			// boost_gauge requires "turbo" and block deletes "ecu", and muffler and dudki share
			// the kind "muffler".
			u.upgrades = new[] {
				Part(up, "turbo", "turbo", "Turbo", "Турбина", 1.3f, 1.3f).With<UpgradeTurbo>(t => { t.maxPressure = 0.5f; t.engine_capacity_for_3000rpm_start = 1.6f; }),
				Part(up, "ecu", "ecu", "Chip tuning", "Чип-тюнинг", 1.05f, 1.05f).With<UpgradeECU>(e => e.boost_factor = 1.2f),
				Part(up, "block", "block", "Sport block", "Спортивный блок", 1.1f, 1.15f, deletes: "ecu"),
				Part(up, "boost_gauge", "boost_gauge", "Boost gauge", "Датчик наддува", requires: "turbo").With<UpgradeBoostGauge>(b => { b.boost_arrow = Build.Go("boost_arrow", b.gameObject).transform; b.boost_arrow_factor = 90; b.start_angle_boost_arrow = -45; }),
				Part(up, "muffler", "muffler", "Sport muffler", "Прямоток", 1.03f).With<UpgradeMuffler>(m => { m.sound = Build.Add<AudioSource>("muffler_sound", m.gameObject).gameObject; m.sound_volume = 0.8f; }),
				Part(up, "dudki", "muffler", "Straight pipes", "Дудки", 1.05f).With<UpgradeMuffler>(m => { m.sound = Build.Add<AudioSource>("dudki_sound", m.gameObject).gameObject; m.sound_volume = 1; }),
				Part(up, "suspension", "suspension", "Sport suspension", "Спортивная подвеска").With<UpgradeSuspension>(s => { s.suspension_travel = 0.12f; s.suspension_rate = 35000; s.bump_rate = 3000; s.rebound_rate = 3500; s.fast_bump_factor = 0.4f; s.fast_rebound_factor = 0.4f; s.delta_wheel_position = 0.05f; s.delta_forward_wheel_position_dx = 0.03f; s.delta_rear_wheel_position_dx = 0.02f; }),
				Part(up, "xenon", "xenon", "Xenon", "Ксенон").With<UpgradeXenon>(x => { x.XenonBrightness = 3; x.XenonColor = new Color(0.8f, 0.9f, 1); }),
				Part(up, "wheels", "wheels", "Sport wheels", "Спортивные диски").With<UpgradeWheels>(w => { w.upgWheels = sport; w.tiresFront = w.tiresRear = CarDynamics.Tires.Sport; w.radius = 0.32f; w.rim_radius = 0.23f; w.wheel_width = 0.22f; w.wheel_mass = 16; w.forwardGripFactor = 1.2f; w.sidewaysGripFactor = 1.15f; }),
				Part(up, "tacho", "tacho", "Sport tacho", "Спортивный тахометр").With<UpgradeTacho>(t => { t.tacho_needle = Build.Go("tacho_needle2", t.gameObject).transform; t.RPMFactor = 0.04f; t.tacho_needle_start_angle = -120; }),
				Part(up, "spoiler_kit", "body", "Spoiler", "Спойлер").With<UpgradeVisibleParts>(v => { v.visibleParts = new[] { spoiler.transform }; v.hiddenParts = new[] { trunk.transform }; }),
				Part(up, "snorkel", "snorkel", "Snorkel", "Шноркель"),
				Part(up, "shifter", "shifter", "Short shifter", "Короткоход"),
				Part(up, "shortgear", "gear", "Short gear", "Короткая главная пара"),
			};
		});
	}

	/// <summary>
	/// Power and torque factors default to 1 and the rpm factors are always 1; both lists are empty
	/// or hold a single name, never null.
	/// </summary>
	static GameObject Part(GameObject upgradable, string name, string kind, string en, string ru,
		float power = 1, float torque = 1, string requires = null, string deletes = null)
	{
		Upgrade u = Build.Add<Upgrade>(name, upgradable);
		u.kind = kind;
		u.cap_eng = en;
		u.cap_rus = ru;
		u.k_powa = power;
		u.k_moment = torque;
		u.k_powa_rmp = u.k_moment_rmp = u.k_max_rmp = 1;
		u.requireList = requires == null ? new string[0] : new[] { requires };
		u.deleteList = deletes == null ? new string[0] : new[] { deletes };
		return u.gameObject;
	}

	static Transform Headlight(string name, GameObject car)
	{
		Light light = Build.Add<Light>(name, car);
		light.intensity = 1.5f;
		light.color = new Color(1, 0.95f, 0.8f);
		return light.transform;
	}

	/// <summary>
	/// The part itself is returned, so the component C is added and set while the upgrades array
	/// still receives GameObjects.
	/// </summary>
	static GameObject With<C>(this GameObject part, System.Action<C> set) where C : Component
	{
		set(part.AddComponent<C>());
		return part;
	}
}
