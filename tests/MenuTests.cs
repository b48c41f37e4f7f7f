/*
 * Checks the menu scene's buttons and option controls. Each scene button loads its level one step
 * after the click. Option controls write ObscuredPrefs or PlayerPrefs keys and show or hide their
 * marks. Option builds an OptionButton on the quality key with default −1, taking its own mark and
 * all the marks it switches between. Prefs are set before Level so the controls read them when the
 * level starts.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SceneButtonsLoadTheirLevelsAndExitQuits()
	{
		Type[] buttons = { typeof(BtnLoadMap), typeof(BtnMenuCarSelect), typeof(BtnPolygon), typeof(BtnLeaders), typeof(BtnLoadGarage), typeof(BackButton), typeof(ExitLevelButton) };
		// levels[i] pairs with buttons[i]: BackButton loads menu, and both BtnLoadGarage and
		// ExitLevelButton load garage.
		string[] levels = { "map", "carselect", "polygon", "lb100kmh", "garage", "menu", "garage" };
		for (int i = 0; i < buttons.Length; i++)
		{
			// The callback reads buttons[i] while Level runs, before i advances.
			Level(() => Build.Go("button").AddComponent(buttons[i]));
			Host.Click(GameObject.Find("button"));
			// The click alone does not switch levels; the switch happens on the next step.
			Assert.NotEqual(levels[i], Application.loadedLevelName);
			Host.Step();
			Assert.Equal(levels[i], Application.loadedLevelName);
		}
		Level(() => Build.Add<BtnReloadScene>("button").sceneName = "test");
		Host.Click(GameObject.Find("button"));
		Host.Step();
		// Reloading the test scene shows up as two test entries at the end of Host.Loaded.
		Assert.Equal(new[] { "test", "test" }, Host.Loaded.Skip(Host.Loaded.Count - 2));
		Level(() => Build.Add<BtnExit>("button"));
		Host.Click(GameObject.Find("button"));
		Assert.Equal(1, Host.Quits);
	}

	static OptionButton Option(string name, int value, Transform mine, params Transform[] all)
	{
		OptionButton o = Build.Add<OptionButton>(name);
		o.KeyName = "quality";
		o.value = value;
		o.MyOption = mine;
		o.AllOptions = all;
		o.valueDefault = -1;
		return o;
	}

	[Fact]
	public void OptionControlsSaveAndShowTheirValues()
	{
		CheckButton fps = null, gyro = null;
		OptionButton low = null, high = null;
		MySlider slider = null;
		// Quality 5 is saved first, so the high option starts marked and the low one unmarked.
		ObscuredPrefs.SetInt("quality", 5);
		Level(() =>
		{
			fps = Build.Add<CheckButton>("fps");
			fps.KeyName = "fps";
			// With useInt, fps stores the int 1 when checked; gyro, without it, stores a bool.
			fps.useInt = true;
			fps.CheckMark = Build.Go("mark", fps.gameObject).transform;
			gyro = Build.Add<CheckButton>("gyro");
			gyro.KeyName = "gyro";
			gyro.CheckMark = Build.Go("mark", gyro.gameObject).transform;
			Transform a = Build.Go("lowMark").transform, b = Build.Go("highMark").transform;
			low = Option("low", 0, a, a, b);
			high = Option("high", 5, b, a, b);
			slider = Build.Add<MySlider>("slider");
			slider.key = "AccelForce";
			slider.slider = slider.gameObject.AddComponent<UISlider>();
		});
		Assert.False(Shown(fps.CheckMark));
		Click(fps);
		Assert.Equal(1, ObscuredPrefs.GetInt("fps", 0));
		Assert.True(Shown(fps.CheckMark));
		Click(gyro);
		Assert.True(ObscuredPrefs.GetBool("gyro", false));
		Assert.True(Shown(gyro.CheckMark));

		Assert.True(Shown(high.MyOption));
		Assert.False(Shown(low.MyOption));
		Click(low);
		Assert.Equal(0, ObscuredPrefs.GetInt("quality", -1));
		Assert.True(Shown(low.MyOption));
		Assert.False(Shown(high.MyOption));

		// The slider value 0.8 is saved as a plain PlayerPrefs float under AccelForce.
		slider.slider.value = 0.8f;
		slider.SetCurrentPercent();
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("AccelForce", 0));
	}

	[Fact]
	public void CheckButtonShowsTheMarkOnlyForOneAndClearsAnyOtherValue()
	{
		ObscuredPrefs.SetInt("shadows", 2);
		CheckButton c = null;
		Level(() =>
		{
			c = Build.Add<CheckButton>("shadows");
			c.KeyName = "shadows";
			c.useInt = true;
			c.CheckMark = Build.Go("mark", c.gameObject).transform;
		});
		// A saved 2 is neither 0 nor 1: the mark stays hidden and one click writes 0, so only 1
		// counts as checked.
		Assert.False(Shown(c.CheckMark));
		Click(c);
		Assert.Equal(0, ObscuredPrefs.GetInt("shadows", -1));
	}

	[Fact]
	public void PanelButtonsSaveAndGoBackToTheLanguagesPanel()
	{
		PlayerPrefs.SetString("Lang", "RU");
		BtnTimeSelMode options = null;
		BtnControl control = null;
		BtnTime time = null;
		GameObject en = null, ru = null, panel = null, timePanel = null;
		Level(() =>
		{
			en = Build.Go("EnPanel");
			ru = Build.Go("RuPanel");
			panel = Build.Go("OptionsPanel").Inactive();
			timePanel = Build.Go("TimePanel");
			options = Build.Add<BtnTimeSelMode>("options");
			options.EnPanel = en;
			options.RuPanel = ru;
			options.OptionsPanel = panel;
			options.showOptions = true;
			control = Build.Add<BtnControl>("control");
			control.useGyro = true;
			LangLabel label = Build.Add<LangLabel>("Label", control.gameObject);
			label.gameObject.AddComponent<UILabel>();
			label.useNgui = true;
			label.RU = "Гироскоп";
			time = Build.Add<BtnTime>("time");
			time.time = 18;
			control.EnPanel = time.EnPanel = en;
			control.RuPanel = time.RuPanel = ru;
			control.TimePanel = time.TimePanel = timePanel;
		});
		// Lang RU was saved before loading, so the label shows its RU text.
		Assert.Equal("Гироскоп", control.transform.FindChild("Label").GetComponent<UILabel>().text);
		// options with showOptions opens OptionsPanel, hides RuPanel and shows EnPanel.
		Click(options);
		Assert.False(ru.activeSelf);
		Assert.True(panel.activeSelf);
		Assert.True(en.activeSelf);

		// control saves UseGyro, shows RuPanel and hides EnPanel and TimePanel.
		Click(control);
		Assert.True(ObscuredPrefs.GetBool("UseGyro", false));
		Assert.True(ru.activeSelf);
		Assert.False(en.activeSelf);
		Assert.False(timePanel.activeSelf);

		timePanel.SetActive(true);
		// time saves its hour, 18, as a float under Hour and closes TimePanel.
		Click(time);
		Assert.Equal(18f, ObscuredPrefs.GetFloat("Hour", 0));
		Assert.False(timePanel.activeSelf);
	}

	[Fact]
	public void ResultLabelShowsTheSavedTimeOnlyWhenItsCompanionAgrees()
	{
		// 7.5 + 4252 = 4259.5 agrees with the companion, so the time shows as 07.50. A companion
		// of 4300 does not agree, and the label reads no result yet.
		ObscuredPrefs.SetFloat("result_100kmh", 7.5f);
		ObscuredPrefs.SetFloat("result_100kmh_plus_4252", 4259.5f);
		ObscuredPrefs.SetBool("b_result_100mkh", true);
		Level(() => Build.Add<lbResult100kmh>("result").gameObject.AddComponent<UILabel>());
		Assert.Equal("My time: 07.50", GameObject.Find("result").GetComponent<UILabel>().text);

		PlayerPrefs.SetString("Lang", "RU");
		Level(() => Build.Add<lbResult100kmh>("result").gameObject.AddComponent<UILabel>());
		Assert.Equal("Мое время: 07.50", GameObject.Find("result").GetComponent<UILabel>().text);

		ObscuredPrefs.SetFloat("result_100kmh_plus_4252", 4300f);
		PlayerPrefs.SetString("Lang", "EN");
		Level(() => Build.Add<lbResult100kmh>("result").gameObject.AddComponent<UILabel>());
		Assert.Equal("My time: no result yet", GameObject.Find("result").GetComponent<UILabel>().text);
	}
}
