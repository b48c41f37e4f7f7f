/*
 * Opens the garage hub's console through its MenuButton, then types lines into the UIInput and
 * checks the replies in the UITextList. It also checks the prefs written, the URLs opened, the
 * quit count and the levels loaded, in English and in Russian.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ConsoleTests : GameTest
{
	UIInput input;
	UITextList list;

	/// <summary>The garage hub, switched to its console through the MenuButton.</summary>
	void OpenConsole()
	{
		CarPrefabs.RegisterAll();
		Hub.Register();
		Host.Load("garage");
		Host.Step();
		MenuButton button = GameObject.Find("MenuButton").GetComponent<MenuButton>();
		button.command = "console";
		Host.Click(button.gameObject);
		Host.Step();
		input = GameObject.Find("Console").GetComponent<UIInput>();
		list = GameObject.Find("TextList").GetComponent<UITextList>();
	}

	/// <summary>
	/// Each submitted line must clear the input and add a reply, which is the last line returned.
	/// </summary>
	string Type(string line)
	{
		input.value = line;
		input.gameObject.SendMessage("OnSubmit");
		Assert.Equal("", input.value);
		return list.lines.Last();
	}

	[Fact]
	public void ConsoleSetsReadsAndRunsCommands()
	{
		OpenConsole();
		Assert.Equal("Voyage 4 Console.", list.lines[0]);
		// Out-of-range values are clamped to the stored figure, so quality 9 saves 6, and markup
		// is stripped from the command name.
		Assert.Equal("quality=6\n[FF0000]Requires a restart of the game[-]", Type("quality 9"));
		Assert.Equal(6, ObscuredPrefs.GetInt("quality", -1));
		Assert.Equal("trees=2000", Type("[b]trees[/b] 5000"));
		Assert.Equal("trees is 2000", Type("trees"));
		Assert.Equal("mirrorquality=256", Type("mirrorquality 300"));
		Assert.Equal("farclip=-1", Type("farclip -5"));
		Assert.Equal("FPS=1", Type("FPS 7"));
		Assert.Equal(1, ObscuredPrefs.GetInt("fps", 0));
		string error = "[FF0000]Error command processing[-]";
		Assert.Equal(error, Type("x 1"));
		Assert.Equal(error, Type("speed 1"));
		Assert.Equal(error, Type("trees many"));
		Assert.Equal(error, Type("speed"));

		// farclip reaches the camera only after update, which then reads 500.
		Type("farclip 500");
		Assert.Equal("[FF0000]Command executed[-]", Type("update"));
		Assert.Equal(500, Camera.main.farClipPlane);
		Type("help");
		Assert.Equal("http://console-help.example/v4consoleen", Host.Urls.Single());
		Type("reset");
		Assert.Equal(-1, ObscuredPrefs.GetInt("trees", -1));
		Type("exit");
		Assert.Equal(1, Host.Quits);
		Type("way4");
		Host.Step();
		Assert.Equal("way4", Application.loadedLevelName);
	}

	[Fact]
	public void ConsoleAnswersInRussianAndRestartReloadsTheLevel()
	{
		PlayerPrefs.SetString("Lang", "RU");
		OpenConsole();
		Assert.Equal("Русский водила 3 Консоль.", list.lines[0]);
		Assert.Equal("trees равно 0", Type("trees"));
		Assert.Equal("[FF0000]Ошибка обработки команды[-]", Type("way"));
		Type("help");
		Assert.Equal("http://console-help.example/v4consoleru", Host.Urls.Single());
		Type("restart");
		Host.Step();
		// restart loads the garage again, so Host.Loaded holds it twice.
		Assert.Equal(new[] { "garage", "garage" }, Host.Loaded);
	}
}
