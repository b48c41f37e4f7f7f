/*
 * Spawns the registered car prefabs in scenes built in code and checks the garage car list, saved
 * upgrades, fitting and removing parts, the dynamometer run and a few moving scene objects. Each
 * test first seeds PlayerPrefs or ObscuredPrefs, builds its objects inside a Level callback, then
 * steps the host and reads back labels, components, prefs and transforms. The helpers find a car's
 * Upgradable child and that child's parts by name through FindChild, so they depend on those
 * objects being direct children in the prefab.
 */
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class CarTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, so the prefabs are registered before every test,
	/// and Resources.Load in Spawn then finds them by name.
	/// </summary>
	public CarTests() { CarPrefabs.RegisterAll(); }

	/// <summary>
	/// Resources.Load with typeof(GameObject) gives null for a missing or non-GameObject asset,
	/// which then fails in Instantiate.
	/// </summary>
	static GameObject Spawn(string name)
	{
		return (GameObject)Object.Instantiate(Resources.Load(name, typeof(GameObject)));
	}

	/// <summary>
	/// FindChild looks only at direct children, so Upgradable must sit right under the car root;
	/// otherwise this throws a NullReferenceException.
	/// </summary>
	static Upgradable UpgradableOf(GameObject car)
	{
		return car.transform.FindChild("Upgradable").GetComponent<Upgradable>();
	}

	/// <summary>A level that holds one spawned car, after its first frame.</summary>
	static Upgradable SpawnInLevel(string name)
	{
		GameObject car = null;
		Level(() => car = Spawn(name));
		return UpgradableOf(car);
	}

	/// <summary>
	/// Parts are the Upgradable object's direct children, and they are passed as GameObjects to
	/// InstallUpgrade and UnistallUpgrade.
	/// </summary>
	static GameObject Part(Upgradable u, string name) { return u.transform.FindChild(name).gameObject; }

	/// <summary>
	/// Runs twice, spawning the cars before or after the Garage and its labels exist; the same
	/// texts are expected either way.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void CarListShowsEachCarsFiguresAndParts(bool garageFirst)
	{
		PlayerPrefs.SetString("Lang", "EN");
		// Saved parts are kept as "<car>_<part>" set to 1; these two become the "\nTurbo" and
		// "\nXenon" lists, while 2101 has none and shows "full stock".
		ObscuredPrefs.SetInt("2107_turbo", 1);
		ObscuredPrefs.SetInt("Uaz_xenon", 1);
		Level(() =>
		{
			Upgradable[] cars = null;
			// The order of names fixes the cars[] indexes that are given to the garage below.
			System.Action spawn = () => cars = System.Array.ConvertAll(new[] { "2107", "2115", "Uaz", "2101", "2106" }, n => UpgradableOf(Spawn(n)));
			if (!garageFirst) spawn();
			Garage g = Build.Add<Garage>("garage");
			foreach (string label in new[] { "UpLabel", "l2107", "lUaz", "l2115", "l2101", "l2106", "l2107u", "lUazu", "l2115u", "l2101u", "l2106u" })
				Build.Add<UILabel>(label);
			if (garageFirst) spawn();
			g.u2107 = cars[0];
			g.u2115 = cars[1];
			g.uUaz = cars[2];
			g.u2101 = cars[3];
			g.u2106 = cars[4];
		});
		// GameObject.Find returns the first active object with that name, so each label must exist
		// and be active.
		System.Func<string, string> text = n => GameObject.Find(n).GetComponent<UILabel>().text;
		Assert.Equal("Select car", text("UpLabel"));
		Assert.Equal("POWER:100bhp/5600rpm\nTORQUE:151NM/3400rpm\nWEIGHT:1060kg\nDRIVE:RWD", text("l2107"));
		Assert.Equal("POWER:84bhp/4000rpm\nTORQUE:172NM/2500rpm\nWEIGHT:2070kg\nDRIVE:AWD", text("lUaz"));
		Assert.Equal("\nTurbo", text("l2107u"));
		Assert.Equal("\nXenon", text("lUazu"));
		Assert.Equal("full stock", text("l2101u"));
	}

	[Fact]
	public void SavedPartsAreFittedAgainAtStart()
	{
		PlayerPrefs.SetString("Lang", "EN");
		ObscuredPrefs.SetInt("Uaz_turbo", 1);
		ObscuredPrefs.SetInt("Uaz_xenon", 1);
		// The ECU is saved for the 2101, not the Uaz, so it must not appear in the Uaz's list.
		ObscuredPrefs.SetInt("2101_ecu", 1);
		GameObject car = null;
		Level(() => car = Spawn("Uaz"));
		Upgradable u = UpgradableOf(car);
		Assert.True(u.loaded);
		Assert.Equal("\nTurbo\nXenon", u.list);
		// The Uaz's stock 84 bhp times 1.3 for the turbo is 109.2, which shows as 109.
		Assert.Equal(109, u.powa);
		Assert.Equal(84 * 1.3f, car.GetComponent<Drivetrain>().maxPower, 3);
		Assert.Equal(0.5f, car.GetComponent<Drivetrain>().turboPressureMax);
		Assert.True(car.GetComponent<SoundController>().hasTurbo);
		Assert.Equal(3, car.transform.FindChild("Spotlight").gameObject.light.intensity);
	}

	[Fact]
	public void EngineAndGearboxPartsScaleTheDrivetrainAndComeOff()
	{
		Upgradable u = SpawnInLevel("Uaz");
		GameObject car = u.transform.root.gameObject;
		Drivetrain dt = car.GetComponent<Drivetrain>();
		// The stock values are kept so that each removal can be checked to bring them back.
		float capacity = dt.EngineCapacity, ratio = dt.finalDriveRatio, shift = dt.shiftTime;

		u.InstallUpgrade(Part(u, "turbo"));
		u.InstallUpgrade(Part(u, "ecu"));
		Assert.Equal(0.6f, dt.turboPressureMax, 4);
		Assert.Equal(1, ObscuredPrefs.GetInt("Uaz_ecu", 0));
		Assert.Equal(114, u.powa);
		// Fitting the block is expected to take the ECU off: its pref drops to 0 and the boost
		// falls back to the turbo's 0.5.
		u.InstallUpgrade(Part(u, "block"));
		Assert.Equal(0.5f, dt.turboPressureMax, 4);
		Assert.Equal(0, ObscuredPrefs.GetInt("Uaz_ecu", 1));
		Assert.Equal(119, u.powa);
		Assert.Equal(capacity * 1.15f, dt.EngineCapacity, 4);
		u.InstallUpgrade(Part(u, "shifter"));
		u.InstallUpgrade(Part(u, "shortgear"));
		Assert.Equal(shift / 5, dt.shiftTime, 4);
		Assert.Equal(ratio * 1.25f, dt.finalDriveRatio, 4);

		// Parts come off in a different order from the one they went on in, and every figure must
		// still return to stock.
		u.UnistallUpgrade(Part(u, "block"));
		u.UnistallUpgrade(Part(u, "shifter"));
		u.UnistallUpgrade(Part(u, "shortgear"));
		u.UnistallUpgrade(Part(u, "turbo"));
		Assert.Equal(0, dt.turboPressureMax);
		Assert.Equal(0, ObscuredPrefs.GetInt("Uaz_turbo", 1));
		Assert.Equal(capacity, dt.EngineCapacity, 4);
		Assert.Equal(shift, dt.shiftTime, 4);
		Assert.Equal(ratio, dt.finalDriveRatio, 4);
		Assert.False(car.GetComponent<SoundController>().hasTurbo);

		// With the ECU fitted first, the boost still reaches 0.6 once the turbo is added, and
		// falls back to 0.5 when only the ECU comes off.
		u.InstallUpgrade(Part(u, "ecu"));
		u.InstallUpgrade(Part(u, "turbo"));
		Assert.Equal(0.6f, dt.turboPressureMax, 4);
		u.UnistallUpgrade(Part(u, "ecu"));
		Assert.Equal(0.5f, dt.turboPressureMax, 4);
	}

	[Fact]
	public void ChassisPartsSetTheWheelsAndSuspensionAndComeOff()
	{
		Upgradable u = SpawnInLevel("2106");
		Axles axles = u.transform.root.GetComponent<Axles>();
		Wheel fl = axles.allWheels[0];
		// The stock local position is kept to check that the suspension moves the wheel and that
		// removing it moves the wheel back.
		Vector3 flAt = fl.transform.localPosition;

		u.InstallUpgrade(Part(u, "wheels"));
		Assert.Equal(0.32f, fl.radius);
		Assert.Equal("sport_wheel", fl.model.name);
		Assert.True(fl.model.activeSelf);
		Assert.False(fl.transform.FindChild("standard_wheel").gameObject.activeSelf);
		Assert.Equal(CarDynamics.Tires.Sport, fl.tires);
		Assert.Equal(1.2f, axles.frontAxle.forwardGripFactor);
		u.InstallUpgrade(Part(u, "suspension"));
		Assert.Equal(35000, fl.suspensionRate);
		Assert.Equal(flAt.x + 0.03f, fl.transform.localPosition.x, 4);
		Assert.Equal(flAt.y + 0.05f, fl.transform.localPosition.y, 4);
		// Removing the wheels while the suspension stays keeps the suspension's 0.12 travel, and
		// refitting them gives the rear axle the same travel.
		u.UnistallUpgrade(Part(u, "wheels"));
		Assert.Equal(0.12f, fl.suspensionTravel);
		u.InstallUpgrade(Part(u, "wheels"));
		Assert.Equal(0.12f, axles.rearAxle.suspensionTravel);

		u.UnistallUpgrade(Part(u, "suspension"));
		u.UnistallUpgrade(Part(u, "wheels"));
		Assert.Equal(20000, fl.suspensionRate);
		Assert.Equal(flAt.x, fl.transform.localPosition.x, 4);
		Assert.Equal(0.3f, fl.radius);
		Assert.Equal("standard_wheel", fl.model.name);
		Assert.True(fl.model.activeSelf);
		Assert.Equal(CarDynamics.Tires.Standard, fl.tires);
	}

	[Fact]
	public void BodyLightAndSoundPartsChangeTheCarAndComeOff()
	{
		Upgradable u = SpawnInLevel("2107");
		GameObject car = u.transform.root.gameObject;
		SoundController sc = car.GetComponent<SoundController>();
		AxisCarController ac = car.GetComponent<AxisCarController>();
		DashBoard dash = car.transform.FindChild("DashBoard").GetComponent<DashBoard>();
		Light spot = ac.Spotlight.gameObject.light;

		u.InstallUpgrade(Part(u, "xenon"));
		Assert.Equal(3, spot.intensity);
		Assert.Equal(new Color(0.8f, 0.9f, 1), spot.color);
		// The muffler plays at 0.8; the dudki then stop it and clear its saved pref, so the two
		// parts exclude each other.
		u.InstallUpgrade(Part(u, "muffler"));
		AudioSource muffler = sc.muffler;
		Assert.True(muffler.isPlaying);
		Assert.Equal(0.8f, muffler.volume);
		u.InstallUpgrade(Part(u, "dudki"));
		Assert.False(muffler.isPlaying);
		Assert.Equal(0, ObscuredPrefs.GetInt("2107_muffler", 1));
		Assert.True(sc.hasDrossels);
		Assert.Equal(0.5f, ac.muffler_vol_in_car);
		u.InstallUpgrade(Part(u, "turbo"));
		u.InstallUpgrade(Part(u, "boost_gauge"));
		u.InstallUpgrade(Part(u, "tacho"));
		u.InstallUpgrade(Part(u, "spoiler_kit"));
		u.InstallUpgrade(Part(u, "snorkel"));
		// The gauge and tacho parts set the dashboard's needle fields, found by these object
		// names.
		Assert.Equal("boost_arrow", dash.boost_gauge_arrow.name);
		Assert.Equal("tacho_needle2", dash.tachoMeterNeedleOnBoard2.name);
		Assert.True(car.transform.FindChild("spoiler").gameObject.activeSelf);
		Assert.False(car.transform.FindChild("trunk_lid").gameObject.activeSelf);
		Assert.Equal(new Vector3(0.9f, 1.6f, 1.2f), car.transform.FindChild("Intake").localPosition);

		// The turbo stays on, while every other part comes off; the muffler is not brought back,
		// so sc.muffler becomes null.
		u.UnistallUpgrade(Part(u, "xenon"));
		u.UnistallUpgrade(Part(u, "dudki"));
		u.UnistallUpgrade(Part(u, "boost_gauge"));
		u.UnistallUpgrade(Part(u, "tacho"));
		u.UnistallUpgrade(Part(u, "spoiler_kit"));
		u.UnistallUpgrade(Part(u, "snorkel"));
		Assert.Equal(1.5f, spot.intensity);
		Assert.Equal(new Color(1, 0.95f, 0.8f), spot.color);
		Assert.Null(sc.muffler);
		Assert.False(sc.hasDrossels);
		Assert.Null(dash.boost_gauge_arrow);
		Assert.Null(dash.tachoMeterNeedleOnBoard2);
		Assert.False(car.transform.FindChild("spoiler").gameObject.activeSelf);
		Assert.True(car.transform.FindChild("trunk_lid").gameObject.activeSelf);
		Assert.Equal(new Vector3(0.5f, 0.8f, 1.5f), car.transform.FindChild("Intake").localPosition);
	}

	/// <summary>
	/// Builds the dynamometer scene: a 512 by 512 screen texture, four wheel sensors whose supports
	/// are named support0 to support3, rpm labels 1 to 11 and NM and PS labels 1 to 8, the
	/// captions, a fader and two camera points.
	/// </summary>
	static Dynamometer Dyno()
	{
		Dynamometer d = null;
		Level(() =>
		{
			Material screen = new Material(Shader.Find("Screen"));
			screen.mainTexture = new Texture2D(512, 512);
			Build.MainCamera();
			Build.Go("CarPos").At(0, 0, 0);
			string[] wheels = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
			for (int i = 0; i < 4; i++)
			{
				MidatorWheelSensor s = Build.Add<MidatorWheelSensor>("WheelSensor" + (i + 1));
				s.WheelName = wheels[i];
				s.support = Build.Go("support" + i).transform;
			}
			for (int i = 1; i < 12; i++)
			{
				Build.Add<TextMesh>("label_rpm" + i);
				if (i < 9) { Build.Add<TextMesh>("label_NM" + i); Build.Add<TextMesh>("label_PS" + i); }
			}
			Build.Add<TextMesh>("Power_caption");
			Build.Add<TextMesh>("Torque_caption");
			Build.Add<UISprite>("Fader").gameObject.AddComponent<FaderNGUI>();
			d = Build.Add<Dynamometer>("Dynamometer");
			d.screen_material = screen;
			d.cam1 = Build.Go("cam1").At(0, 2, -5).transform;
			d.cam2 = Build.Go("cam2").At(5, 2, 0).transform;
		}, "dynamometer");
		return d;
	}

	/// <summary>
	/// Parses a caption such as "84 HP at 4000 rpm" into { 84, 4000 }; any other format fails the
	/// assertion.
	/// </summary>
	static int[] Peak(string caption, string unit)
	{
		Match m = Regex.Match(GameObject.Find(caption).GetComponent<TextMesh>().text, "^(\\d+) " + unit + " at (\\d+) rpm$");
		Assert.True(m.Success);
		return new[] { int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value) };
	}

	/// <summary>
	/// Compares red, green and blue only, so alpha is ignored.
	/// </summary>
	static int Count(Texture2D texture, Color32 c)
	{
		int n = 0;
		foreach (Color32 p in texture.GetPixels32()) if (p.r == c.r && p.g == c.g && p.b == c.b) n++;
		return n;
	}

	[Fact]
	public void DynoRunDrawsTheCurvesOfTheCarAndOfItsFittedParts()
	{
		Dynamometer d = Dyno();
		Texture screen = d.screen_material.mainTexture;
		// With no CarName set here, the car expected on the dyno is the Uaz.
		GameObject car = GameObject.Find("Uaz(Clone)");
		Assert.True(car.GetComponent<Drivetrain>().onDyno);
		Host.Step(400);
		int[] power = Peak("Power_caption", "HP"), torque = Peak("Torque_caption", "NM");
		// The ranges sit around the Uaz's 84 bhp at 4000 rpm and 172 NM at 2500 rpm, the figures
		// in its car list text.
		Assert.InRange(power[0], 83, 85);
		Assert.InRange(power[1], 3900, 4100);
		Assert.InRange(torque[0], 171, 173);
		Assert.InRange(torque[1], 2400, 2600);
		Texture2D graph = (Texture2D)d.screen_material.mainTexture;
		Assert.NotSame(screen, graph);
		// The finished graph is a new texture holding the red and the green curve, each over 20
		// pixels.
		Assert.True(Count(graph, new Color32(255, 0, 0, 255)) > 20);
		Assert.True(Count(graph, new Color32(0, 255, 0, 255)) > 20);
		Assert.Equal(power[0], ObscuredPrefs.GetInt("Uaz_DynoMaxPower", 0));
		Host.Step(400);
		Assert.Equal(new Vector3(5, 2, 0), Camera.main.transform.position);

		// After the turbo is fitted, Reload puts the original screen texture back at once, loads
		// the level again within 30 steps, and the new peak must beat the old one by the turbo's
		// factor of 1.3.
		UpgradableOf(car).InstallUpgrade(Part(UpgradableOf(car), "turbo"));
		d.Reload();
		Assert.Same(screen, d.screen_material.mainTexture);
		Host.Step(30);
		Assert.Equal(2, Host.Loaded.Count);
		Host.Step(400);
		Assert.True(Peak("Power_caption", "HP")[0] > power[0] * 1.3f);
	}

	[Fact]
	public void RearDrivenCarKeepsItsRearSensorsAndExitFadesToItsLevel()
	{
		ObscuredPrefs.SetString("CarName", "2101");
		Dynamometer d = Dyno();
		Texture screen = d.screen_material.mainTexture;
		Assert.True(GameObject.Find("2101(Clone)").rigidbody.isKinematic);
		Assert.Null(GameObject.Find("WheelSensor1"));
		// Sensor 3 was built for wheels[2], WheelRL, with support2; on this rear-driven car the
		// front sensor 1 is gone, and support2 now hangs under WheelRL with its standard wheel
		// hidden.
		Assert.Equal(new Vector3(-1.55f, 0.326f, -1.2f), GameObject.Find("WheelSensor3").transform.position);
		Transform rearLeft = GameObject.Find("WheelRL").transform;
		Assert.False(rearLeft.FindChild("standard_wheel").gameObject.activeSelf);
		Assert.NotNull(rearLeft.FindChild("support2"));
		// A torque of 1200 stretches the NM scale, so its top label reads 1330.
		GameObject.Find("2101(Clone)").GetComponent<Drivetrain>().maxTorque = 1200;
		Host.Step(400);
		Assert.Equal("1330", GameObject.Find("label_NM8").GetComponent<TextMesh>().text);
		Assert.InRange(Peak("Torque_caption", "NM")[0], 1150, 1210);

		ExitDynoClick exit = Build.Add<ExitDynoClick>("exit");
		Click(exit);
		Host.Step(600);
		Assert.Equal("dynamometer", Application.loadedLevelName);
		Assert.NotSame(screen, d.screen_material.mainTexture);
		// With the level name set to garage, a click puts the original screen texture back at
		// once, and the garage loads within 30 steps.
		exit.levelName = "garage";
		Click(exit);
		Assert.Same(screen, d.screen_material.mainTexture);
		Host.Step(30);
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Fact]
	public void MovingObjectsFlySailAndTurn()
	{
		ObscuredPrefs.SetString("CarName", "2115");
		MidatorPlane plane = null;
		Parom ferry = null;
		TestRotarion mill = null;
		MeshFilter pivot = null;
		Level(() =>
		{
			Build.Go("StartPos").At(3, 1, 7);
			ferry = Build.Add<Parom>("ferry");
			plane = Build.Add<MidatorPlane>("plane");
			plane.from = Build.Go("from").At(0, 100, 0).transform;
			plane.to = Build.Go("to").At(800, 100, 0).transform;
			mill = Build.Add<TestRotarion>("mill");
			pivot = Build.Add<MeshFilter>("pivot");
			pivot.sharedMesh = new Mesh();
			pivot.sharedMesh.vertices = new[] { new Vector3(1, 2, 3) };
			pivot.gameObject.AddComponent<RotatePivot180>();
		});
		GameObject car = GameObject.Find("2115(Clone)");
		Assert.Equal(new Vector3(3, 1, 7), car.transform.position);
		Assert.Equal(0, car.GetComponent<AxisCarController>().view);
		Vector3 turned = pivot.mesh.vertices[0];
		// A 180 degree turn about the vertical axis maps the vertex (1, 2, 3) to (-1, 2, -3).
		Assert.Equal(-1, turned.x, 4);
		Assert.Equal(-3, turned.z, 4);

		plane.Validate();
		Host.Step(50);
		// The plane covers 80 of the 800 units from from to to in 50 steps, 1.6 a step, so 500
		// steps reach the end.
		Assert.Equal(80, plane.transform.position.x, 2);
		Assert.Equal(2.04f, ferry.transform.position.z, 3);
		// The dot with right is the sine of the mill's turn; 10 degrees gives 0.174, times 57.3 is
		// about 10.
		Assert.Equal(10, Vector3.Dot(mill.transform.forward, Vector3.right) * 180 / 3.14159f, 0);
		Host.Step(450);
		// Object's bool conversion is false for a destroyed object, so the plane must be gone by
		// now.
		Assert.False(plane);
	}
}
