/*
 * Checks the map scene's point buttons, continue button, loading screen and point-to-level lookup,
 * all keyed by ObscuredPrefs entries. PlayerPoint holds the current point, and a bool under a
 * point's name marks that point open. The test expects a JumpSprite to show for the current point
 * P1 and the opened P14 but not for P17. Clicking a point blanks the screen and saves its second
 * point, and its way loads on the next step.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
	static JumpSprite Point(string name, string point1, string point2)
	{
		JumpSprite p = Build.Add<JumpSprite>(name);
		p.gameObject.AddComponent<UIButton>();
		p.PlayerPoint1 = point1;
		p.PlayerPoint2 = point2;
		return p;
	}

	[Fact]
	public void MapPointsShowWhenOpenAndJumpToTheirWay()
	{
		ObscuredPrefs.SetString("PlayerPoint", "P1");
		ObscuredPrefs.SetBool("P14", true);
		JumpSprite first = null, open = null, closed = null;
		UILabel loading = null;
		Level(() =>
		{
			loading = Build.Add<UILabel>("LoadingSprite");
			first = Point("first", "P0", "P1");
			open = Point("open", "P14", "P15");
			closed = Point("closed", "P17", "P18");
		});
		Assert.True(Shown(first));
		Assert.True(Shown(open));
		Assert.False(Shown(closed));
		// Only the point holding the player gets the MapPointHere sprite.
		Assert.Equal("MapPointHere", first.GetComponent<UIButton>().normalSprite);
		Assert.Null(open.GetComponent<UIButton>().normalSprite);

		Click(open);
		// The loading label turns opaque black at the click. One step later P15 is saved and open,
		// and way8 has loaded.
		Assert.Equal(new Color(0, 0, 0, 1), loading.color);
		Assert.Equal("P15", ObscuredPrefs.GetString("PlayerPoint", ""));
		Assert.True(ObscuredPrefs.GetBool("P15", false));
		Host.Step();
		Assert.Equal("way8", Application.loadedLevelName);
	}

	[Fact]
	public void ContinueLoadsTheWayOfTheSavedPoint()
	{
		UILabel loading = null;
		Level(() =>
		{
			loading = Build.Add<UILabel>("LoadingSprite");
			Build.Add<ContinueBtn>("continue");
		});
		// With no saved point, continue loads way1; with P9 saved it loads way5.
		Host.Click(GameObject.Find("continue"));
		Assert.Equal(new Color(0, 0, 0, 1), loading.color);
		Host.Step();
		Assert.Equal("way1", Application.loadedLevelName);

		ObscuredPrefs.SetString("PlayerPoint", "P9");
		Level(() => { Build.Add<UILabel>("LoadingSprite"); Build.Add<ContinueBtn>("continue"); });
		Host.Click(GameObject.Find("continue"));
		Host.Step();
		Assert.Equal("way5", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreenLoadsTheSavedHighwayAfterItsPause()
	{
		// With Level 3 and PauseTime 1, the scene is still test after 45 frames and becomes
		// highway3 by 55.
		ObscuredPrefs.SetInt("Level", 3);
		Level(() =>
		{
			Build.Add<UILabel>("Label");
			Build.Add<SceneTimer>("timer").PauseTime = 1;
		});
		Assert.Equal("Loading..", GameObject.Find("Label").GetComponent<UILabel>().text);
		Host.Step(45);
		Assert.Equal("test", Application.loadedLevelName);
		Host.Step(10);
		Assert.Equal("highway3", Application.loadedLevelName);

		PlayerPrefs.SetString("Lang", "RU");
		Level(() => { Build.Add<UILabel>("Label"); Build.Add<SceneTimer>("timer"); });
		Assert.Equal("Загрузка..", GameObject.Find("Label").GetComponent<UILabel>().text);
	}

	[Fact]
	public void LevelNameFromPointGivesWay1ForItsTwoPoints()
	{
		LevelPoints points = null;
		Level(() => points = Build.Add<LevelPoints>("points"));
		Assert.Equal("way1", points.LevelNameFromPoint("Pt1"));
		Assert.Equal("way1", points.LevelNameFromPoint("Pt2"));
		// A point with no level returns its own name.
		Assert.Equal("Pt1", points.LevelNameFromPoint("Pt7"));
	}
}
