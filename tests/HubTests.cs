/*
 * Loads the registered garage hub scene and drives its MenuButton with command strings. Tests
 * check which panels show, which levels load or sites open, how the shown car and its specs
 * change, and how the orbit camera turns. StartHub must run first in each test: it registers cars
 * and the hub, loads garage, steps two frames and caches the garage and MenuButton that Press and
 * Panels read. Press reuses that one button, setting its command before each click, then steps two
 * frames.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class HubTests : GameTest
{
	garage g;
	MenuButton button;

	void StartHub()
	{
		CarPrefabs.RegisterAll();
		Hub.Register();
		Host.Load("garage");
		Host.Step(2);
		g = GameObject.Find("garage").GetComponent<garage>();
		button = GameObject.Find("MenuButton").GetComponent<MenuButton>();
	}

	void Press(string command)
	{
		button.command = command;
		Host.Click(button.gameObject);
		Host.Step(2);
	}

	string Panels()
	{
		// The eight panels are listed in a fixed order, so the joined names of the active ones can
		// be compared as a plain string.
		Transform[] all = { g.trCaption, g.trMenu, g.trCarLabels, g.trOptionsPnl, g.trBackButton, g.trLeadersPanel, g.trConsole, g.trLbSteer };
		return string.Join(",", all.Where(p => p.gameObject.activeSelf).Select(p => p.name));
	}

	[Fact]
	public void HubMenuShowsEachModesPanels()
	{
		StartHub();
		string menu = "CaptionPanel,MenuPanel,SteerLabel";
		Assert.Equal(menu, Panels());
		Press("cars");
		Assert.Equal("CarLabelsPanel", Panels());
		Press("options");
		Assert.Equal("OptionsPanel", Panels());
		Press("leaders");
		Assert.Equal("LeadersPanel", Panels());
		// Opening leaders is also expected to authenticate the local user.
		Assert.True(Social.localUser.authenticated);
		Press("exit");
		Assert.Equal(menu, Panels());
		Press("console");
		Assert.Equal("ConsolePanel", Panels());
		g.trCaption.gameObject.SetActive(true);
		Press("console");
		Assert.Equal("CaptionPanel,ConsolePanel", Panels());
		Press("exit");
		Assert.Equal(menu, Panels());
		// Exit from a sub-panel returns to the menu, and only exit from the menu itself quits.
		Assert.Equal(0, Host.Quits);
		Press("exit");
		Assert.Equal(1, Host.Quits);
		foreach (string site in new[] { "VK", "Youtube", "telnevo", "twitter" }) Press(site);
		Assert.Equal(new[] { "http://vk.com/examplegame", "https://www.youtube.com/user/TelnevoOfficial", "http://www.telnevo.example", "https://twitter.com/telnevo" }, Host.Urls);
		Press("polygon");
		Assert.Equal("polygon", Application.loadedLevelName);
		// The polygon press left the hub, so it is loaded again before start.
		StartHub();
		Press("start");
		Assert.Equal("map", Application.loadedLevelName);
	}

	[Fact]
	public void CarChoiceSwapsTheShownCarAndTheNextStartShowsIt()
	{
		PlayerPrefs.SetString("Lang", "EN");
		StartHub();
		Assert.Equal("84hp at 4000 rpm", g.engine_power.text);
		Assert.Equal("172NM at 2500 rpm", g.engine_torque.text);
		Assert.Equal("2070 kg", g.weight_label.text);
		Assert.Equal("All-wheel drive", g.drive_label.text);
		Assert.Equal("full stock", g.specs_label.text);
		// From the default car, car- selects 2115 at index 4. It destroys the Uaz clone and places
		// the new clone at CarPos. Two car+ presses then reach 2101.
		Press("car-");
		Assert.Equal("2115", ObscuredPrefs.GetString("CarName", ""));
		Assert.Equal(4, ObscuredPrefs.GetInt("SelCar", 0));
		Assert.Null(GameObject.Find("Uaz(Clone)"));
		Assert.Equal(GameObject.Find("CarPos").transform.position, GameObject.Find("2115(Clone)").transform.position);
		Assert.Equal("Front-wheel drive", g.drive_label.text);
		Press("car+");
		Press("car+");
		Assert.Equal("2101", ObscuredPrefs.GetString("CarName", ""));
		Assert.Equal("955 kg", g.weight_label.text);

		// A saved turbo for 2101 and RU language appear on the next start: the saved 2101 is
		// spawned and the turbine is listed after a newline.
		ObscuredPrefs.SetInt("2101_turbo", 1);
		PlayerPrefs.SetString("Lang", "RU");
		StartHub();
		Assert.NotNull(GameObject.Find("2101(Clone)"));
		Assert.Equal("83л.с. при 5600 об/мин", g.engine_power.text);
		Assert.Equal("116НМ при 3400 об/мин", g.engine_torque.text);
		Assert.Equal("955 кг", g.weight_label.text);
		Assert.Equal("Задний привод", g.drive_label.text);
		Assert.Equal("\nТурбина", g.specs_label.text);
	}

	/// <summary>
	/// Gives the heading about the vertical axis in degrees: 0 along +z, 90 along +x.
	/// </summary>
	static float Yaw(Transform t) { return (float)System.Math.Atan2(t.forward.x, t.forward.z) * 180 / (float)System.Math.PI; }

	[Fact]
	public void OrbitCameraTurnsByInputAndByItself()
	{
		StartHub();
		Transform pivot = GameObject.Find("CamPivot").transform, cam = GameObject.Find("Cam").transform, camPos = GameObject.Find("CamPos").transform;
		float yaw = Yaw(pivot);
		Host.Step(50);
		// With no input, the pivot turns by itself about 3 degrees in 50 frames.
		Assert.Equal(3, Yaw(pivot) - yaw, 1);

		Host.Keys.Add("a");
		Host.Step(10);
		Host.Keys.Clear();
		yaw = Yaw(pivot);
		Host.Step(5);
		// After a is released the turn goes on but slows down: the second 5-frame turn is above
		// 0.5 degrees and smaller than the first.
		float early = yaw - Yaw(pivot);
		yaw = Yaw(pivot);
		Host.Step(5);
		float later = yaw - Yaw(pivot);
		Assert.True(later > 0.5f && later < early);

		Host.Keys.Add("s");
		Host.Step(200);
		// Holding s for 200 frames is expected to bring CamPos to a height of 4 to 4.3, with Cam
		// at height 2 and facing the pivot.
		Assert.InRange(camPos.position.y, 4, 4.3f);
		Assert.Equal(2, cam.position.y);
		Vector3 look = (pivot.position - cam.position).normalized;
		Assert.Equal(look.x, cam.forward.x, 4);
		Assert.Equal(look.y, cam.forward.y, 4);
		Host.Keys.Clear();

		Host.Touches.Add(new Touch { deltaPosition = new Vector2(30, 0) });
		yaw = Yaw(pivot);
		Host.Step();
		// A 30-pixel horizontal touch delta turns the pivot by 7 × 30 × 0.02 = 4.2 degrees in one
		// frame.
		Assert.Equal(7 * 30 * 0.02f, Yaw(pivot) - yaw, 1);
	}
}
