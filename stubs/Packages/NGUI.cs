// Stand-in for the NGUI 3 user-interface package: the widgets, buttons, slider, input and text list
// that the game's scripts call, keeping the state NGUI would draw. NGUI's OnClick, OnPress and
// OnSubmit come from the host (Host.Click, SendMessage).
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color { get; set; } = Color.white;
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;
}

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
	public int maxLineCount { get; set; }
}

public class UISpriteData
{
	public string name;
	public int width, height;
}

/// <summary>The sprites of an atlas, with the sizes the host gives them.</summary>
public class UIAtlas
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public UISpriteData GetSprite(string name) { return spriteList.FirstOrDefault(s => s.name == name); }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName { get; set; }
	public UISpriteData GetAtlasSprite() { return atlas == null ? null : atlas.GetSprite(spriteName); }
}

public class UITexture : UIWidget
{
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	public State state { get; private set; }
	public Color defaultColor { get; set; } = Color.white;
	void OnPress(bool isPressed) { state = isPressed ? State.Pressed : State.Normal; }
}

public class UIButton : UIButtonColor
{
	public string normalSprite { get; set; }
	public string hoverSprite;
	public string pressedSprite;
}

public class UISlider : MonoBehaviour
{
	public float value { get; set; }
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string value { get; set; } = "";
	public bool isSelected { get; set; }
}

public class UITextList : MonoBehaviour
{
	public readonly List<string> lines = new List<string>();
	public void Add(string text) { lines.Add(text); }
}

public static class NGUIText
{
	static readonly Regex symbols = new Regex(@"\[(?:[0-9A-Fa-f]{6}(?:[0-9A-Fa-f]{2})?|-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");
	/// <summary>Removes NGUI's markup: colours such as [FF0000], [-], [b], [i], [u], [s], [sub], [sup], [c], [url=].</summary>
	public static string StripSymbols(string text) { return text == null ? null : symbols.Replace(text, ""); }
}
