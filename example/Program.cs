// The start: does the engine's part for the garage hub. It registers the car prefabs, loads the
// level "garage", steps frames and reads lines from standard input until the game quits or the
// input ends. In the console mode a line is typed into the console; otherwise it is a garage
// command clicked through the MenuButton. After each line it prints what the screen shows.
// The engine's log (Debug.Log, OpenURL, Quit) goes to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const int FramesPerLine = 10;
	static int consoleLinesShown, loadsShown, urlsShown;

	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		CarPrefabs.RegisterAll();
		Hub.Register();
		Host.Load("garage");
		Host.Step(FramesPerLine);
		Show();
		string line;
		while (Host.Quits == 0 && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			garage g = Find<garage>("garage");
			if (g == null) Console.WriteLine("(no garage in level " + Application.loadedLevelName + ")");
			else if (g.mode == garage.GarageMode.Console)
			{
				UIInput input = Find<UIInput>("Console");
				input.value = line;
				input.gameObject.SendMessage("OnSubmit");
			}
			else
			{
				MenuButton button = Find<MenuButton>("MenuButton");
				button.command = line;
				Host.Click(button.gameObject);
			}
			Host.Step(FramesPerLine);
			Show();
		}
	}

	static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	static void Show()
	{
		foreach (string level in Host.Loaded.Skip(loadsShown)) Console.WriteLine("level loaded: " + level);
		loadsShown = Host.Loaded.Count;
		garage g = Find<garage>("garage");
		if (g != null)
		{
			Transform[] panels = { g.trCaption, g.trMenu, g.trCarLabels, g.trOptionsPnl, g.trBackButton, g.trLeadersPanel, g.trConsole, g.trLbSteer };
			Console.WriteLine("panels: " + string.Join(", ", panels.Where(p => p.gameObject.activeInHierarchy).Select(p => p.name)));
			Console.WriteLine("car: " + Find<Upgradable>("Upgradable").car_name + " | power: " + g.engine_power.text + " | torque: " + g.engine_torque.text
				+ " | weight: " + g.weight_label.text + " | drive: " + g.drive_label.text);
			Console.WriteLine("parts: " + g.specs_label.text.Trim().Replace("\n", ", "));
			UITextList list = g.trConsole.GetComponentsInChildren<UITextList>().FirstOrDefault();
			if (list != null)
			{
				foreach (string l in list.lines.Skip(consoleLinesShown)) Console.WriteLine("console: " + NGUIText.StripSymbols(l).Replace("\n", " / "));
				consoleLinesShown = list.lines.Count;
			}
		}
		foreach (KeyValuePair<string, Color> label in Host.GuiLabels)
			Console.WriteLine(string.Format("on screen: {0} (colour {1:0.##} {2:0.##} {3:0.##})", label.Key, label.Value.r, label.Value.g, label.Value.b));
		foreach (string url in Host.Urls.Skip(urlsShown)) Console.WriteLine("url opened: " + url);
		urlsShown = Host.Urls.Count;
		if (Host.Quits > 0) Console.WriteLine("the game quit");
	}
}
