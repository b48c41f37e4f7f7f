/*
 * Checks screen-level scripts one by one: a rising title, the time-of-day clock, the frame-rate
 * meter and the detail changes that follow it, panel scrolling, camera and effect settings, ad
 * calls, the expansion-file splash and message popups. Each test builds a small level, steps
 * frames and reads components, prefs or Host records such as GuiLabels, Loaded and Calls. The
 * expansion test points EXPANSION_FILE_PATH at a fresh temp folder, then clears the variable and
 * deletes the folder in finally.
 */
using System;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
	[Fact]
	public void TitleLabelRisesAndFadesOutAboveTheBorder()
	{
		TitleLabel title = null;
		Level(() =>
		{
			title = Build.Add<TitleLabel>("title");
			title.gameObject.AddComponent<UILabel>();
			title.gameObject.At(0, -160, 0);
		});
		Host.Step(99);
		// Starting at y −160, the title is at −140 after 99 frames, and its alpha is 1 − 10/30 ≈
		// 0.667.
		Assert.Equal(-140, title.transform.localPosition.y, 3);
		Assert.Equal(1 - 10 / 30f, title.GetComponent<UILabel>().color.a, 3);
	}

	[Fact]
	public void TimeOfDayShowsAndStepsTheSkyHour()
	{
		ObscuredPrefs.SetFloat("Hour", 22.5f);
		TOD_Sky sky = null;
		TimeClick clock = null;
		Level(() =>
		{
			sky = Build.Add<TOD_Sky>("Sky");
			clock = Build.Add<TimeClick>("clock");
			clock.gameObject.AddComponent<UILabel>();
		});
		// 22.5 hours shows as 22:30. One click moves on an hour to 23:30, and another wraps to 0
		// in both the sky and the saved Hour.
		Assert.Equal("22:30", clock.GetComponent<UILabel>().text);
		Click(clock);
		Host.Step();
		Assert.Equal("23:30", clock.GetComponent<UILabel>().text);
		Click(clock);
		Assert.Equal(0, sky.Cycle.Hour);
		Assert.Equal(0, ObscuredPrefs.GetFloat("Hour", -1));

		PlayerPrefs.DeleteAll();
		Level(() => { Build.Add<TOD_Sky>("Sky"); Build.Add<TimeClick>("clock").gameObject.AddComponent<UILabel>(); });
		// With prefs cleared, the clock shows 09:00.
		Assert.Equal("09:00", GameObject.Find("clock").GetComponent<UILabel>().text);
	}

	[Fact]
	public void FrameRateMeterDrawsTheAverageAndDetailFollowsIt()
	{
		ObscuredPrefs.SetInt("farclip", 600);
		ObscuredPrefs.SetInt("fps", 1);
		TOD_Sky sky = null;
		VoyageSettings settings = null;
		Level(() =>
		{
			Build.MainCamera().farClipPlane = 800;
			sky = Build.Add<TOD_Sky>("Sky");
			settings = Build.Add<VoyageSettings>("VoyageSettings");
		}, "garage");
		// The saved far clip of 600 overrides the camera's 800 at start. After 500 is saved and
		// UpdateSettings runs, the test expects 550 by 155 frames.
		Assert.Equal(600, Camera.main.farClipPlane);
		ObscuredPrefs.SetInt("farclip", 500);
		settings.UpdateSettings();
		Host.Step(30);
		// At the default step length the meter draws 50.00 FPS in white, and it is the only GUI
		// label.
		Assert.Equal(new System.Collections.Generic.KeyValuePair<string, Color>("50.00 FPS", Color.white), Host.GuiLabels.Single());
		Host.Step(125);
		Assert.Equal(550, Camera.main.farClipPlane);

		// Steps of 0.2 turn the label red and set clouds to Medium; then steps of 0.1 turn it
		// yellow and set clouds to Low.
		Host.Step(20, 0.2f);
		Assert.Equal(Color.red, Host.GuiLabels.Single().Value);
		Assert.Equal(TOD_CloudQualityType.Medium, sky.CloudQuality);
		Host.Step(35, 0.1f);
		Assert.Equal(Color.yellow, Host.GuiLabels.Single().Value);
		Assert.Equal(TOD_CloudQualityType.Low, sky.CloudQuality);
	}

	[Fact]
	public void CarPanelScrollMovesThePanelWithinItsLimits()
	{
		CarPanelScroll scroll = null;
		Level(() =>
		{
			scroll = Build.Add<CarPanelScroll>("scroll");
			scroll.CarPanel = Build.Go("panel").At(90, 5, 0);
			scroll.deltaX = 20;
			scroll.minX = 0;
			scroll.maxX = 100;
		});
		// 90 + 20 = 110 is held at maxX 100, and 100 − 150 = −50 is held at minX 0.
		Click(scroll);
		Assert.Equal(new Vector3(100, 5, 0), scroll.CarPanel.transform.localPosition);
		scroll.deltaX = -150;
		Click(scroll);
		Assert.Equal(0, scroll.CarPanel.transform.localPosition.x);
	}

	[Fact]
	public void CameraAndQualitySettingsReachTheCamerasAndEffects()
	{
		ObscuredPrefs.SetInt("mirrorquality", 256);
		Material mirror = new Material(Shader.Find("Mirror"));
		Material clouds = new Material(Shader.Find("Clouds"));
		EffectController effects = null;
		Renderer sky = null;
		Level(() =>
		{
			Build.MainCamera().gameObject.AddComponent<LODcam>().lodDistances[8] = 150;
			MirrorReflection m = Build.Add<Camera>("mirror").gameObject.AddComponent<MirrorReflection>();
			m.MirrorMaterial = mirror;
			effects = Build.Add<EffectController>("effects");
			effects.glowEffect = effects.gameObject.AddComponent<GlowEffectThreshold_26>();
			effects.motionBlur = effects.gameObject.AddComponent<MotionBlurEdge>();
			sky = Build.Add<MeshRenderer>("clouds");
			sky.material = clouds;
			sky.gameObject.AddComponent<EasyCloudsAdapter>();
		});
		// The LODcam distance of 150 for layer 8 reaches the main camera's layerCullDistances.
		Assert.Equal(150, Camera.main.layerCullDistances[8]);
		RenderTexture texture = GameObject.Find("mirror").GetComponent<Camera>().targetTexture;
		// Mirror quality 256 sets the size of the mirror camera's render texture, which also
		// becomes the mirror material's _MainTex.
		Assert.Equal(256, texture.width);
		Assert.Same(texture, mirror.GetTexture("_MainTex"));
		Assert.True(effects.glowEffect.enabled);
		// At quality level 2, one step turns both glow and motion blur off.
		QualitySettings.SetQualityLevel(2);
		Host.Step();
		Assert.False(effects.glowEffect.enabled);
		Assert.False(effects.motionBlur.enabled);
		// The clouds renderer gets a different material object that keeps the same shader.
		Assert.NotSame(clouds, sky.sharedMaterials[0]);
		Assert.Same(clouds.shader, sky.sharedMaterials[0].shader);
	}

	[Fact]
	public void AdsStartTheSdkOrShowAnInterstitial()
	{
		Level(() =>
		{
			HZAds init = Build.Add<HZAds>("init");
			init.mode = HZAds.HZAdMode.hzInitialize;
			init.publisher_id = "pub42";
			Build.Add<HZAds>("interstitial");
		});
		// The hzInitialize object starts the SDK with its publisher id; the other, left on its
		// default mode, shows an interstitial.
		Assert.Equal(new[] { "start pub42 0", "show interstitial default" }, HeyzapAds.Calls);
	}

	DownloadObbExample Splash()
	{
		DownloadObbExample d = null;
		Level(() =>
		{
			d = Build.Add<DownloadObbExample>("splash");
			d.splash = d.gameObject.AddComponent<UITexture>();
			d.message = Build.Add<UILabel>("message");
		});
		return d;
	}

	[Fact]
	public void ExpansionFileIsFetchedOnceThenTheGameLoads()
	{
		string folder = Path.Combine(Path.GetTempPath(), "obb-" + Guid.NewGuid());
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("EXPANSION_FILE_PATH", folder);
		try
		{
			Host.Platform = RuntimePlatform.Android;
			DownloadObbExample d = Splash();
			// On Android with an empty folder, the splash writes one file and loads level 1 on the
			// next step.
			Assert.Equal("Downloading cache..", d.message.text);
			Assert.Single(Directory.GetFiles(folder));
			Host.Step();
			Assert.Equal("1", Application.loadedLevelName);
			Assert.Equal(2, Host.Loaded.Count);

			// A second splash finds the file and loads 1 again after two steps. Loaded then reads
			// test, 1, test, 1.
			d = Splash();
			Assert.Equal("Cache ok. Loading..", d.message.text);
			Host.Step(2);
			Assert.Equal(new[] { "1" }, Host.Loaded.Skip(3));
		}
		finally
		{
			Environment.SetEnvironmentVariable("EXPANSION_FILE_PATH", null);
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void SplashPulsesAndReportsMissingStorage()
	{
		Host.Platform = RuntimePlatform.Android;
		DownloadObbExample d = Splash();
		// With no expansion path set, the splash reports missing storage, pulses its red channel
		// within 0.5 to 1 and loads nothing past the test level.
		Assert.Equal("External storage is not available!", d.message.text);
		float first = d.splash.color.r;
		Host.Step(7);
		Assert.NotEqual(first, d.splash.color.r);
		Assert.InRange(d.splash.color.r, 0.5f, 1f);
		Assert.Equal(new[] { "test" }, Host.Loaded);
	}

	[Fact]
	public void MessagesShowAndHideTheirHeaderAndText()
	{
		UIMessages m = null;
		Level(() =>
		{
			m = Build.Add<UIMessages>("messages");
			m.message = Build.Go("message").Inactive();
			m.msgHeader = Build.Add<UILabel>("header", m.message);
			m.msgText = Build.Add<UILabel>("text", m.message);
		});
		// ShowMessage activates the message object and fills its header and text; HideMessage
		// deactivates it again.
		m.ShowMessage("Note", "Fuel is low");
		Assert.True(m.message.activeSelf);
		Assert.Equal("Note", m.msgHeader.text);
		Assert.Equal("Fuel is low", m.msgText.text);
		m.HideMessage();
		Assert.False(m.message.activeSelf);
	}
}
