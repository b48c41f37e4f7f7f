// The host's part for the garage hub, the level "garage": its objects as the scene holds them.
using UnityEngine;

public static class Hub
{
	/// <summary>
	/// These become the variable names of the VoyageConsole built at the end of BuildGarage.
	/// </summary>
	public static readonly string[] ConsoleNames = { "quality", "mirrorquality", "trees", "farclip", "autodetail", "fps", "sky", "shadows", "clouds", "hands", "steerbuttons" };

	/// <summary>
	/// "garage" is the level name that Program loads at start.
	/// </summary>
	public static void Register() { Host.Level("garage", BuildGarage); }

	static void BuildGarage()
	{
		// The tag MainCamera lets the scripts reach this camera through Camera.main.
		Build.MainCamera("Cam");
		GameObject pivot = Build.Go("CamPivot").At(0, 1, 0);
		// The pivot stands 1 up, so CamPos ends at (0, 1.8, -6) in the world.
		Build.Go("CamPos", pivot).At(0, 0.8f, -6);
		Build.Go("CarPos");
		Build.Add<VoyageSettings>("VoyageSettings");
		Build.Add<TOD_Sky>("Sky");
		Build.Add<MidatorLeaderBoard>("Leaderboard");

		// Program finds "garage", "Console", "MenuButton" and "Upgradable" by name through
		// GameObject.Find, so these object names must stay.
		garage g = Build.Add<garage>("garage");
		g.CarNames = CarPrefabs.Names;
		// Only the caption, the menu and the steer label start shown; Program prints the panels
		// active in the hierarchy.
		g.trCaption = Panel("CaptionPanel", true);
		g.trMenu = Panel("MenuPanel", true);
		g.trCarLabels = Panel("CarLabelsPanel", false);
		g.trOptionsPnl = Panel("OptionsPanel", false);
		g.trBackButton = Panel("BackButtonPanel", false);
		g.trLeadersPanel = Panel("LeadersPanel", false);
		g.trConsole = Panel("ConsolePanel", false);
		g.trLbSteer = Panel("SteerLabel", true);

		GameObject labels = g.trCarLabels.gameObject;
		g.engine_power = Build.Add<UILabel>("engine_power", labels);
		g.engine_torque = Build.Add<UILabel>("engine_torque", labels);
		g.weight_label = Build.Add<UILabel>("weight_label", labels);
		g.drive_label = Build.Add<UILabel>("drive_label", labels);
		g.specs_label = Build.Add<UILabel>("specs_label", labels);

		UISlider slider = Build.Add<UISlider>("AccelSlider", g.trOptionsPnl.gameObject);
		MySlider mySlider = slider.gameObject.AddComponent<MySlider>();
		mySlider.key = "AccelForce";
		mySlider.slider = slider;
		g.Accel_controller = slider;

		Build.Add<MenuButton>("MenuButton");

		// Program sets UIInput.value and then sends OnSubmit to this object, so the input and
		// VoyageConsole share it.
		GameObject console = Build.Go("Console", g.trConsole.gameObject);
		console.AddComponent<UIInput>().label = Build.Add<UILabel>("InputLabel", console);
		VoyageConsole vc = console.AddComponent<VoyageConsole>();
		vc.textList = Build.Add<UITextList>("TextList", console);
		vc.vars = ConsoleNames;
	}

	/// <summary>
	/// Panels are root objects with no parent, and their active flag is set here.
	/// </summary>
	static Transform Panel(string name, bool shown)
	{
		GameObject panel = Build.Go(name);
		panel.SetActive(shown);
		return panel.transform;
	}
}
