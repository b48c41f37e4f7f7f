using UnityEngine;

/// <summary>
/// On the "Menu" object.
/// </summary>
public class Menu : MonoBehaviour {

	/// <summary>
	/// Makes every LangLabel of the level show the saved language.
	/// </summary>
	public void ReloadLanguage () {
		foreach (LangLabel label in FindObjectsOfType(typeof(LangLabel))) {
			label.UpdateText();
		}
	}
}
