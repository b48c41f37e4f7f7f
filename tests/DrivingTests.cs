/*
 * Runs the game's driving-scene scripts in levels built in code and checks what they do to the
 * car, its controller, saved prefs and the scene. Most tests call Drive, which builds a level
 * named way1 with a main camera, StartPos, a TOD_Sky at a chosen hour and a Highway, then adds the
 * test's own objects before the level loads. Assertions then read the returned Highway's car.
 * Settings and saved results go through ObscuredPrefs and language through PlayerPrefs. Tests
 * advance frames with Host.Step and press buttons with Host.Click or Click, or with OnPress
 * messages.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
	/// <summary>
	/// The base constructor runs first and resets the host and prefs, so this registers the car
	/// prefabs again on a clean host before any level is built.
	/// </summary>
	public DrivingTests() { CarPrefabs.RegisterAll(); }

	/// <summary>A driving level: highway, StartPos, Sky and what the test adds.</summary>
	static Highway Drive(System.Action more = null, float hour = 12)
	{
		// The build callback sets h while Level runs, so h holds the level's Highway by the time
		// Level returns.
		Highway h = null;
		Level(() =>
		{
			Build.MainCamera();
			Build.Go("StartPos");
			// The hour defaults to 12, which the night-lighting test shows is not night; a test
			// passes another hour, such as 23, to start at night.
			Build.Add<TOD_Sky>("Sky").Cycle.Hour = hour;
			h = Build.Add<Highway>("highway");
			// The test's own objects are added after the standard ones, so they can find Sky or
			// highway by name, as the upgrade test does with GameObject.Find("highway").
			if (more != null) more();
		}, "way1");
		return h;
	}

	/// <summary>
	/// Puts a UIButton on the same GameObject as the control, for controls the test presses by
	/// sending OnPress messages.
	/// </summary>
	static T Button<T>(string name) where T : Component
	{
		T b = Build.Add<T>(name);
		b.gameObject.AddComponent<UIButton>();
		return b;
	}

	[Fact]
	public void LanguageButtonRelabelsTheLevel()
	{
		UILabel ngui = null;
		TextMesh mesh = null;
		BtnFromLang english = null;
		Level(() =>
		{
			Build.Add<Menu>("Menu");
			Build.Add<LangButton>("ru").lang = "RU";
			// Two LangLabels get the same texts. The test expects the one flagged useNgui to write
			// a UILabel and the other to write a TextMesh.
			foreach (string name in new[] { "ngui", "mesh" })
			{
				LangLabel l = Build.Add<LangLabel>(name);
				l.EN = "Start";
				l.RU = "Старт";
				l.useNgui = name == "ngui";
			}
			ngui = GameObject.Find("ngui").AddComponent<UILabel>();
			mesh = GameObject.Find("mesh").AddComponent<TextMesh>();
			english = Build.Add<BtnFromLang>("english");
			english.usedLang = "EN";
		});
		// No Lang is saved yet, so the labels show their EN text and the English-only button is
		// shown.
		Assert.Equal("Start", ngui.text);
		Assert.True(Shown(english));
		// One click on the RU button both saves Lang and relabels the labels already in the loaded
		// level, with no reload.
		Host.Click(GameObject.Find("ru"));
		Assert.Equal("RU", PlayerPrefs.GetString("Lang", ""));
		Assert.Equal("Старт", ngui.text);
		Assert.Equal("Старт", mesh.text);
		Level(() => Build.Add<BtnFromLang>("english").usedLang = "EN");
		// GameObject.Find only finds active objects, so null means that once RU is saved, a
		// freshly loaded English-only button is hidden or gone.
		Assert.Null(GameObject.Find("english"));
	}

	[Fact]
	public void FirstLaunchOnlySetsRussian()
	{
		// With no Lang saved, SetRuFirstLaunch writes RU. Once a Lang exists (EN here), a second
		// launch leaves it unchanged.
		Level(() => Build.Add<SetRuFirstLaunch>("first"));
		Assert.Equal("RU", PlayerPrefs.GetString("Lang", ""));
		PlayerPrefs.SetString("Lang", "EN");
		Level(() => Build.Add<SetRuFirstLaunch>("first"));
		Assert.Equal("EN", PlayerPrefs.GetString("Lang", ""));
	}

	[Fact]
	public void SettingsApplyToTheLevelAndTheCarsHands()
	{
		// These prefs are written before Drive so VoyageSettings can read them as the level
		// starts.
		ObscuredPrefs.SetInt("quality", 1);
		ObscuredPrefs.SetInt("farclip", 400);
		ObscuredPrefs.SetInt("sky", 0);
		ObscuredPrefs.SetInt("shadows", 1);
		ObscuredPrefs.SetInt("hands", 0);
		Highway h = Drive(() =>
		{
			Build.Add<VoyageSettings>("VoyageSettings");
			Build.Add<MeshRenderer>("Clouds");
			Build.Go("Billboards");
			Build.Add<Light>("Light");
		});
		// Expected first-pass effects: quality 1 and far clip 400 reach the engine, sky 0 turns
		// off the Clouds renderer and leaves no active Billboards, shadows 1 gives soft shadows on
		// both the scene Light and the car's Spotlight, and hands 0 deactivates the car's Hands.
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(400, Camera.main.farClipPlane);
		Assert.False(GameObject.Find("Clouds").renderer.enabled);
		Assert.Null(GameObject.Find("Billboards"));
		Assert.Equal(LightShadows.Soft, GameObject.Find("Light").light.shadows);
		Assert.Equal(LightShadows.Soft, h.car.transform.FindChild("Spotlight").gameObject.light.shadows);
		Assert.False(h.car.transform.FindChild("Hands").gameObject.activeSelf);

		ObscuredPrefs.SetInt("sky", 2);
		ObscuredPrefs.SetInt("clouds", 1);
		ObscuredPrefs.SetInt("hands", 1);
		// In the second pass, sky 2 and clouds 1 are expected to set Medium cloud and mesh quality
		// and to re-enable a Clouds renderer that was built disabled. hands 1 shows the Hands
		// again.
		h = Drive(() => { Build.Add<VoyageSettings>("VoyageSettings"); Build.Add<MeshRenderer>("Clouds").enabled = false; });
		Assert.Equal(TOD_CloudQualityType.Medium, GameObject.Find("Sky").GetComponent<TOD_Sky>().CloudQuality);
		Assert.Equal(TOD_MeshQualityType.Medium, GameObject.Find("Sky").GetComponent<TOD_Sky>().MeshQuality);
		Assert.True(GameObject.Find("Clouds").renderer.enabled);
		Assert.True(h.car.transform.FindChild("Hands").gameObject.activeSelf);
	}

	[Fact]
	public void UpgradeShopOffersThePartsTheCarCanTake()
	{
		// EN makes the caption read Turbo.
		PlayerPrefs.SetString("Lang", "EN");
		UpgradeButtons shop = null;
		Drive(() =>
		{
			// The highway lists three upgrades, but the test expects only the first button to be
			// shown.
			GameObject.Find("highway").GetComponent<Highway>().upgrades = new[] { "turbo", "boost_gauge", "nitro" };
			shop = Build.Add<UpgradeButtons>("shop");
			Build.Go("UpgradesPanelIN", shop.gameObject);
			UIAtlas atlas = new UIAtlas();
			// The atlas holds only a 220 by 110 turbo sprite. The test expects the icon at 110 by
			// 55, half of each side, which keeps its 2:1 shape.
			atlas.spriteList.Add(new UISpriteData { name = "turbo", width = 220, height = 110 });
			shop.bu = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				UpgradeButton b = Build.Add<UpgradeButton>("button" + i, shop.gameObject);
				b.icon = Build.Add<UISprite>("icon", b.gameObject);
				b.icon.atlas = atlas;
				b.labelCaption = Build.Add<UILabel>("caption", b.gameObject);
				b.labelState = Build.Add<UILabel>("state", b.gameObject);
				b.sndUpgrade = Build.Add<AudioSource>("ok", b.gameObject);
				b.sndError = Build.Add<AudioSource>("error", b.gameObject);
				shop.bu[i] = b.transform;
			}
		});
		UpgradeButton[] b = shop.bu.Select(t => t.GetComponent<UpgradeButton>()).ToArray();
		Assert.Equal(new[] { true, false, false }, b.Select(Shown));
		Assert.Equal("Turbo", b[0].labelCaption.text);
		Assert.Equal("", b[0].labelState.text);
		Assert.Equal(new[] { 110, 55 }, new[] { b[0].icon.width, b[0].icon.height });
		// The first click installs: the state label reads installed, Uaz_turbo becomes 1 and the
		// upgrade sound plays. The key is named by car and part, as 2101_turbo is in the hub
		// tests.
		Click(b[0]);
		Assert.Equal("installed", b[0].labelState.text);
		Assert.Equal(1, ObscuredPrefs.GetInt("Uaz_turbo", 0));
		Assert.True(b[0].sndUpgrade.isPlaying);
		// Clicking the hidden second button plays the error sound and installs nothing.
		Click(b[1]);
		Assert.True(b[1].sndError.isPlaying);
		// A second click on turbo removes it. GetInt is read with a default of 1, so the result 0
		// shows the key was written back as 0, not deleted.
		Click(b[0]);
		Assert.Equal("", b[0].labelState.text);
		Assert.Equal(0, ObscuredPrefs.GetInt("Uaz_turbo", 1));
		shop.ShowHideUpgrades(false);
		Assert.False(shop.transform.FindChild("UpgradesPanelIN").gameObject.activeSelf);
	}

	[Fact]
	public void AccelerationRunTimesTheCarAndSavesTheBest()
	{
		Measure m = null;
		Highway h = Drive(() =>
		{
			m = Build.Add<Measure>("Measure");
			// Each result label is made inactive after it is built, so showing it is an effect the
			// test can see. The 150, 200, 400 m and 1000 m fields share one label because only 100
			// km/h is checked.
			m.la100kmh = Build.Add<UILabel>("100").gameObject.Inactive().GetComponent<UILabel>();
			m.la150kmh = m.la200kmh = m.la400m = m.la1000m = Build.Add<UILabel>("other").gameObject.Inactive().GetComponent<UILabel>();
			m.laMaxSpeed = Build.Add<UILabel>("max").gameObject.Inactive().GetComponent<UILabel>();
			m.laWait = Build.Add<UILabel>("wait");
			m.AccelButton = Build.Add<UIButton>("accel").gameObject;
			// The accelerate button starts disabled; the test expects the run to enable it.
			m.AccelButton.GetComponent<UIButton>().enabled = false;
		});
		// A slower saved best, with its companion, gives way to the new time.
		ObscuredPrefs.SetFloat("result_100kmh", 3.5f);
		// The companion holds the time plus 4252. The test expects both to be rewritten together
		// and to keep that sum.
		ObscuredPrefs.SetFloat("result_100kmh_plus_4252", 3.5f + 4252);
		Rigidbody body = h.car.rigidbody;
		// At 5 m/s with no gear, five frames show no 100 km/h label. After gearDelta 1 and two
		// more frames, the label shows, the wait label hides and the button is enabled.
		body.velocity = new Vector3(0, 0, 5);
		Host.Step(5);
		Assert.False(Shown(m.la100kmh));
		h.car.GetComponent<AxisCarController>().gearDelta = 1;
		Host.Step(2);
		Assert.True(Shown(m.la100kmh));
		Assert.False(Shown(m.laWait));
		Assert.True(m.AccelButton.GetComponent<UIButton>().enabled);
		Host.Step(100);
		// 30 m/s is 108 km/h (30 × 3.6), which passes 100 km/h. The saved best becomes about 2.0
		// s, replacing the slower 3.5 s, and the max-speed label later reads 108.
		body.velocity = new Vector3(0, 0, 30);
		Host.Step();
		float best = ObscuredPrefs.GetFloat("result_100kmh", 0);
		Assert.Equal(2.0f, best, 1);
		Assert.Equal(best + 4252, ObscuredPrefs.GetFloat("result_100kmh_plus_4252", 0));
		// The flag key is spelled b_result_100mkh, and the leaderboard test reads the same key.
		Assert.True(ObscuredPrefs.GetBool("b_result_100mkh", false));
		Host.Step();
		// GameTest sets the invariant culture, so ".00 s" formats with a dot as the decimal
		// separator.
		Assert.Equal("Accel 0-100km/h:" + best.ToString(".00 s"), m.la100kmh.text);
		Assert.Equal("Max Speed:108 km/h", m.laMaxSpeed.text);
		// 20 m/s is 72 km/h. Max Speed still reads 108, so the label keeps the peak rather than
		// the current speed.
		body.velocity = new Vector3(0, 0, 20);
		Host.Step();
		Assert.Equal("Max Speed:108 km/h", m.laMaxSpeed.text);
		// A collision message on the Measure object is expected to end the run and load the menu
		// level one frame later.
		m.gameObject.SendMessage("OnCollisionEnter", new Collision(h.car, Vector3.zero));
		Host.Step();
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LeaderboardReportsTheSavedBestAndShowsTheBoard()
	{
		Level(() =>
		{
			Build.Add<MidatorLeaderBoard>("Leaderboard");
			Build.Add<BtnSubmitScore>("submit");
			Build.Add<BtnResults>("results");
		});
		// With no flagged result saved, submit reports nothing.
		Host.Click(GameObject.Find("submit"));
		Assert.Empty(Social.Reported);
		ObscuredPrefs.SetFloat("result_100kmh", 7.5f);
		ObscuredPrefs.SetBool("b_result_100mkh", true);
		// Both the time and the b_result_100mkh flag are set. The 7.5 s time is then reported as
		// 7500 (7.5 × 1000) under lb100kmh.
		Host.Click(GameObject.Find("submit"));
		Assert.Equal(new[] { new System.Collections.Generic.KeyValuePair<string, long>("lb100kmh", 7500) }, Social.Reported);
		Host.Click(GameObject.Find("results"));
		// Pressing results is expected to log the board's id and score.
		Assert.Contains("Leaderboard lb100kmh: 7500", Host.Log);
	}

	[Fact]
	public void DrivingControlsReachTheCarsController()
	{
		Highway h = Drive(() =>
		{
			Button<AccelButton>("accel");
			Button<BrakeButton>("brake");
			Button<IgnitionButton>("ignition");
			Build.Add<GearButton>("gear").GearDelta = 1;
			Build.Add<LightsButton>("lights");
			Build.Add<CamSwitchButton>("view");
		});
		Drivetrain dt = h.car.GetComponent<Drivetrain>();
		AxisCarController ac = h.car.GetComponent<AxisCarController>();
		hands hands = ac.Hands.GetComponent<hands>();
		// Holding ignition for 30 frames is expected to start the engine at 800 rpm and leave
		// rhandDownStarterTime at 0.02 − 0.2 = −0.18.
		GameObject.Find("ignition").SendMessage("OnPress", true);
		Host.Step(30);
		Assert.Equal(800, dt.rpm);
		Assert.Equal(0.02f - 0.2f, hands.rhandDownStarterTime, 4);
		// Releasing and pressing again stamps rhandDownStarterTime with the current level time.
		GameObject.Find("ignition").SendMessage("OnPress", false);
		GameObject.Find("ignition").SendMessage("OnPress", true);
		Assert.Equal(Time.timeSinceLevelLoad, hands.rhandDownStarterTime);
		GameObject.Find("ignition").SendMessage("OnPress", false);
		// Accel and brake pressed together both reach the drivetrain at 1, and the starter is off
		// once ignition is released.
		GameObject.Find("accel").SendMessage("OnPress", true);
		GameObject.Find("brake").SendMessage("OnPress", true);
		Host.Step(2);
		Assert.Equal(1, dt.throttle);
		Assert.Equal(1, dt.brake);
		Assert.False(dt.starter);

		// Starting from GearDelta 1, two gear clicks are expected to give gear 2, and two view
		// clicks view 1. One lights click turns the spotlight off.
		foreach (string b in new[] { "gear", "gear", "lights", "view", "view" }) Host.Click(GameObject.Find(b));
		Host.Step();
		Assert.Equal(2, dt.gear);
		Assert.Equal(1, ac.view);
		Assert.False(ac.Spotlight.gameObject.light.enabled);
		// After these clicks both hands' down times sit 0.02 before the current level time and
		// equal each other.
		Assert.Equal(Time.timeSinceLevelLoad - 0.02f, hands.rhandDownTime, 4);
		Assert.Equal(hands.rhandDownTime, hands.lhandDownTime);
	}

	[Fact]
	public void EvacuateMovesTheCarToTheNearestOpenNavPoint()
	{
		MidatorRoad road = null;
		Highway h = Drive(() =>
		{
			road = Build.Add<MidatorRoad>("Road1");
			road.Navs = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				// Navs sit at z 0, 100, 200 and 300, each with one lane 3.5 to the side. Turning
				// the lane 90 degrees about y points its forward along +x.
				MidatorNav nav = Build.Add<MidatorNav>("nav" + i).gameObject.At(0, 0, 100 * i).GetComponent<MidatorNav>();
				Transform lane = Build.Go("lane", nav.gameObject).At(3.5f, 0, 0).transform;
				lane.Rotate(0, 90, 0);
				nav.lanes = new[] { lane };
				road.Navs[i] = nav.transform;
			}
			// Nav 1 at z 100 is closed.
			road.ClosedNavs = new[] { 1 };
			Build.Add<EvacuateButton>("evacuate");
		});
		// From z 120 the distances are 120, 20, 80 and 180. Nav 1 is nearest but closed, so the
		// car goes to nav 2 at 200. It lands on that nav's lane at x 3.5, 2 units up, facing +x.
		h.car.transform.position = new Vector3(0, 0, 120);
		Host.Click(GameObject.Find("evacuate"));
		Assert.Equal(new Vector3(3.5f, 2, 200), h.car.transform.position);
		Assert.Equal(1, h.car.transform.forward.x, 4);
		// With navs 1 and 2 closed, the test expects the car not to move at all, even though navs
		// 0 and 3 are open.
		road.ClosedNavs = new[] { 1, 2 };
		h.car.transform.position = new Vector3(0, 0, 120);
		Host.Click(GameObject.Find("evacuate"));
		Assert.Equal(new Vector3(0, 0, 120), h.car.transform.position);
	}

	[Fact]
	public void NightLightingFollowsTheHour()
	{
		Material lit = new Material(Shader.Find("Lit")), glow = new Material(Shader.Find("Glow")), chrome = new Material(Shader.Find("Chrome"));
		Material plain = new Material(Shader.Find("Plain"));
		Cubemap cube = new Cubemap(64);
		// The cubemap is registered under the same name as the way1 level that Drive builds; at
		// night the chrome material is expected to get this cubemap.
		Host.Asset("Cubemaps/way1", cube);
		// Grey ambient light of 0.5 is set before the level loads.
		RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f);
		Renderer lamp = null;
		Highway h = Drive(() =>
		{
			Build.Add<Light>("Light");
			Build.Add<NightIlluminator>("night").materials = new[] { lit };
			Build.Add<AmbientEmission>("ambient").mats = new[] { glow };
			Build.Add<AmbientEmissionSimple>("simple").mats = new[] { plain };
			Build.Add<ReflectionMaterials>("reflections").reflections = new[] { chrome };
			lamp = Build.Add<MeshRenderer>("lamp");
			lamp.material = lit;
			lamp.gameObject.AddComponent<ForceIllumination>();
		}, 23);
		// At hour 23 the test expects emission values on every material set and a stronger one, 4,
		// on the lamp that carries ForceIllumination.
		Assert.True(h.isNight);
		Assert.Equal(1.3f, lit.GetFloat("_EmissionLM"));
		Assert.Equal(0.32f, glow.GetColor("_Emission").g, 4);
		Assert.Equal(0.32f, plain.GetColor("_Emission").r, 4);
		Assert.Equal(0.32f, chrome.GetColor("_ReflectColor").b, 4);
		Assert.Equal(2, chrome.GetFloat("_EmissionLM"));
		Assert.Same(cube, chrome.GetTexture("_Cube"));
		Assert.Equal(4, lamp.material.GetFloat("_EmissionLM"));

		// At noon two frames turn emission off. At hour 5 it comes back on, so early morning
		// counts as night for these materials.
		GameObject.Find("Sky").GetComponent<TOD_Sky>().Cycle.Hour = 12;
		Host.Step(2);
		Assert.False(h.isNight);
		Assert.Equal(0, lit.GetFloat("_EmissionLM"));
		Assert.Equal(0, chrome.GetFloat("_EmissionLM"));
		GameObject.Find("Sky").GetComponent<TOD_Sky>().Cycle.Hour = 5;
		Host.Step(2);
		Assert.Equal(2, chrome.GetFloat("_EmissionLM"));
		Assert.Equal(1.3f, lit.GetFloat("_EmissionLM"));
	}

	[Fact]
	public void AHandLetsGoOfTheWheelAndComesBack()
	{
		Highway h = Drive(() => Build.Add<LightsButton>("lights"));
		Animator animator = h.car.transform.FindChild("Hands").GetComponent<Animator>();
		// After 50 frames both IK weights are 1, and the left-hand target is LeftGrip under
		// SteeringCenter.
		Host.Step(50);
		Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
		Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
		Assert.Equal(h.car.transform.FindChild("Hands").FindChild("SteeringCenter").FindChild("LeftGrip").position, animator.GetIKPosition(AvatarIKGoal.LeftHand));
		// A lights click lets the left hand go while the right stays at 1. The left weight is 0.6
		// after 5 frames, 0.2 after 15 and back to 1 after 26.
		Host.Click(GameObject.Find("lights"));
		Host.Step(5);
		Assert.Equal(0.6f, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand), 3);
		Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
		Host.Step(10);
		Assert.Equal(0.2f, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand), 3);
		Host.Step(11);
		Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));
	}

	[Fact]
	public void NumberPlatesTakeTheirStylesMaterialsAndShowNearThePlayer()
	{
		// Each pool holds two materials, with shaders named by the prefix plus 1 and 2.
		System.Func<string, Material[]> pool = n => new[] { new Material(Shader.Find(n + "1")), new Material(Shader.Find(n + "2")) };
		Material[] numbers = pool("n"), regions = pool("r"), cool = pool("cn"), coolRegions = pool("cr");
		var plates = new System.Collections.Generic.List<MidatorCarNumber>();
		Drive(() =>
		{
			CarNumbers pools = Build.Add<CarNumbers>("CarNumbers");
			pools.numbers = numbers;
			pools.regions = regions;
			pools.cool_numbers = cool;
			pools.cool_regions = coolRegions;
			// Twenty plates are built per style, all at z 150. Each front and back renderer gets
			// two empty material slots for the script to fill.
			foreach (MidatorCarNumber.CarNumberStyle style in System.Enum.GetValues(typeof(MidatorCarNumber.CarNumberStyle)))
				for (int i = 0; i < 20; i++)
				{
					GameObject traffic = Build.Go("traffic").At(0, 0, 150);
					traffic.AddComponent<MidatorTrafficCar>();
					MidatorCarNumber p = traffic.AddComponent<MidatorCarNumber>();
					p.style = style;
					p.number1 = Build.Add<MeshRenderer>("front", traffic).gameObject;
					p.number2 = Build.Add<MeshRenderer>("back", traffic).gameObject;
					p.number1.renderer.materials = p.number2.renderer.materials = new Material[2];
					plates.Add(p);
				}
		});
		var used = new System.Collections.Generic.HashSet<Material>();
		foreach (MidatorCarNumber p in plates)
			foreach (GameObject plate in new[] { p.number1, p.number2 })
			{
				Material[] m = plate.renderer.sharedMaterials;
				// Slot 1 holds the number: cnsProstoi uses the plain pool and any other style the
				// cool pool. Slot 0 holds the region: cnsPravitelstvo uses the cool regions and
				// the others the plain regions.
				Assert.Contains(m[1], p.style == MidatorCarNumber.CarNumberStyle.cnsProstoi ? numbers : cool);
				Assert.Contains(m[0], p.style == MidatorCarNumber.CarNumberStyle.cnsPravitelstvo ? coolRegions : regions);
				used.UnionWith(m);
			}
		// Eight distinct materials means every material of all four two-material pools was picked
		// at least once across the plates.
		Assert.Equal(8, used.Count);
		Assert.True(plates[0].number1.renderer.enabled);
		// Moving the first plate's car from z 150 to 250 hides both its plate renderers within two
		// frames.
		plates[0].gameObject.At(0, 0, 250);
		Host.Step(2);
		Assert.False(plates[0].number1.renderer.enabled);
		Assert.False(plates[0].number2.renderer.enabled);
	}
}
