using UnityEngine;

/// <summary>
/// On the "Fader" object with an NGUI widget: FadeOut fades the widget to black, frame by frame,
/// then loads the level.
/// </summary>
public class FaderNGUI : MonoBehaviour {

	const float FadeTime = 0.5f;
	private UIWidget widget;
	private string levelToLoad;
	private float alpha;

	void Awake () {
		widget = (UIWidget)gameObject.GetComponent(typeof(UIWidget));
	}

	public void FadeOut (string levelName) {
		levelToLoad = levelName;
		alpha = 0;
	}

	void Update () {
		if (levelToLoad == null) return;
		alpha += Time.deltaTime / FadeTime;
		widget.color = new Color(0, 0, 0, Mathf.Clamp01(alpha));
		if (alpha >= 1) {
			Application.LoadLevel(levelToLoad);
			levelToLoad = null;
		}
	}
}
