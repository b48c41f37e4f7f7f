/*
 * Runs a one-line text console: on submit, input containing a space is treated as "name value" and
 * stored, and anything else as a query or a command, with the reply going to the text list.
 * Settings are ints kept in ObscuredPrefs under lower-cased names, and only names found in vars,
 * matched case-insensitively, are read or written. Start picks the language that selects the
 * message texts.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent(typeof(UIInput))]
public class VoyageConsole : MonoBehaviour
{
	public UITextList textList;
	UIInput mInput;
	string lang;
	public string[] vars;
	private string command_error;
	private string command_ok;
	/// <summary>
	/// Only "EN" and "RU" set the status messages; any other language leaves them null.
	/// </summary>
	void Start()
	{
		lang = PlayerPrefs.GetString("Lang", "EN");
		mInput = GetComponent<UIInput>();
		mInput.label.maxLineCount = 1;
		if(lang == "EN"){
        textList.Add("Voyage 4 Console.");
        textList.Add("Version 1.08.");
		textList.Add("Type \"help\" to get online help.");
		command_error = "[FF0000]Error command processing[-]";
		command_ok = "[FF0000]Command executed[-]";
		}
		if(lang == "RU"){
        textList.Add("Русский водила 3 Консоль.");
        textList.Add("Версия 1.08.");
		textList.Add("Наберите \"help\" для помощи онлайн.");
		command_error = "[FF0000]Ошибка обработки команды[-]";
		command_ok = "[FF0000]Команда выполнена[-]";
		}

	}

	public void OnSubmit()
	{
		// Without a text list nothing runs and the input is kept; blank input is likewise ignored.
		if (textList != null)
		{
			string send = "";
			string text = NGUIText.StripSymbols(mInput.value.Trim());

			if (!string.IsNullOrEmpty(text))
			{
				if(text.Contains(" ")){
					send = setValue(text);
				} else {
					send = getValue(text);
				}
				Debug.Log(send);
				textList.Add(send);
				mInput.value = string.Empty;
				mInput.isSelected = false;
			}
		}
	}

	public string setValue(string text){
		int space = text.IndexOf(" ");
		string setting = string.Empty;
		string value_text = string.Empty;
		int val = 0;
		int stored = 0;
		bool isInt = true;
		string listed_name = string.Empty;
		string add = string.Empty;
		// Needs at least two characters before the first space, so "a 5" fails, and "trees 5 6"
		// fails the parse.
		if(space > 1){
			setting = text.Substring(0, space);
			// value_text keeps the leading space. int.TryParse accepts surrounding whitespace, so
			// "trees 500" parses as 500.
			value_text = text.Substring(space, (text.Length - space));
			isInt = int.TryParse(value_text, out val);
			if(!isInt){
				return command_error;
			}
			// The match is case-insensitive; if vars holds several matches the last one wins.
			foreach(string entry in vars){
				if(entry.ToUpper() == setting.ToUpper()){
					listed_name = entry;
				}
			}
			if(listed_name == string.Empty){
				isInt = false;
			}
			if(!isInt){
				return command_error;
			}
			// Clamp ranges per setting; any name not listed here is clamped to 0 or 1.
			if(listed_name.ToLower() == "quality"){
				if(val < 0){
					val = 0;
				}
				if(val > 6){
					val = 6;
				}
				if(lang == "EN"){add = "\n[FF0000]Requires a restart of the game[-]";} else {add = "\n[FF0000]Требуется перезапуск игры[-]";}
			} else if(listed_name.ToLower() == "steerbuttons"){
				if(val < 0){
					val = 0;
				}
				if(val > 1){
					val = 1;
				}
			} else if(listed_name.ToLower() == "autodetail"){
				if(val < 0){
					val = 0;
				}
				if(val > 1){
					val = 1;
				}
			} else if(listed_name.ToLower() == "mirrorquality"){
				// Rounds down to a power of two from 16 to 1024: 100 becomes 64, 20 becomes 16 and
				// 5000 becomes 1024.
				if(val < 32){
					val = 16;
				} else if(val < 64){
					val = 32;
				} else if(val < 128){
					val = 64;
				} else if(val < 256){
					val = 128;
				} else if(val < 512){
					val = 256;
				} else if(val < 1024){
					val = 512;
				} else {
					val = 1024;
				}
			} else if(listed_name.ToLower() == "trees"){
				if(val < 0){
					val = 0;
				}
				if(val > 2000){
					val = 2000;
				}
			} else if(listed_name.ToLower() == "farclip"){
				if(val < -1){
					val = -1;
				}
				if(val > 1200){
					val = 1200;
				}
			} else {
				if(val < 0){
					val = 0;
				}
				if(val > 1){
					val = 1;
				}
			}
			// The value is read back so the reply shows what was stored, keyed by the typed name
			// lower-cased.
			ObscuredPrefs.SetInt(setting.ToLower(), val);
			stored = ObscuredPrefs.GetInt(setting.ToLower(), 0);
			isInt = true;
			Debug.Log("State1");
			return setting+"="+stored.ToString()+add;
		}
		return command_error;
	}

	public string getValue(string text){
		int val = 0;
		bool isInt = true;
		string listed_name = string.Empty;
		foreach(string entry in vars){
			if(entry.ToUpper() == text.ToUpper()){
					listed_name = entry;
			}
		}
		// Read before the command checks; a name never set reads as 0.
		val = ObscuredPrefs.GetInt(text.ToLower(), 0);
		isInt = true;
		// Commands compare case-sensitively. restart, exit, way1 and way4 do not return here, so
		// they go on to the vars lookup below.
		if(text == "update"){
			VoyageSettings vs = (VoyageSettings)(GameObject.Find("VoyageSettings").GetComponent(typeof(VoyageSettings)));
			vs.UpdateSettings();
			return command_ok;
		}
		if(text == "restart"){
			Application.LoadLevel(Application.loadedLevelName);
		}
		if(text == "exit"){
			Application.Quit();
		}
		if(text == "reset"){
			ObscuredPrefs.DeleteAll();
			return command_ok;
		}
		if(text == "way1"){
			Application.LoadLevel("way1");
		}
		if(text == "way4"){
			Application.LoadLevel("way4");
		}
		if(text == "help"){
			if(lang == "EN"){
			Application.OpenURL("http://console-help.example/v4consoleen");
			} else {
			Application.OpenURL("http://console-help.example/v4consoleru");
			}
			return command_ok;
		}
		// Names absent from vars give command_error.
		if(listed_name == string.Empty){
			isInt = false;
		}
		if(!isInt){
				return command_error;
		}
		if(lang == "EN"){return text+" is "+val.ToString();} else {return text+" равно "+val.ToString();}
	}

}
