/*
 * Fills the garage screen's car labels once, after all five cars' upgrade data has loaded. Each
 * car's parts list goes straight into its label, whatever the language. The header and each car's
 * spec text are built from that car's power, torque and their rpm values, plus a fixed weight and
 * drive type. The language comes from the "Lang" preference, and defaults to "RU" here.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Garage : MonoBehaviour {
	private string lang;

	public Upgradable u2107;
	public Upgradable u2115;
	public Upgradable uUaz;
	public Upgradable u2101;
	public Upgradable u2106;

	// Each car's Upgradable loads its own parts in Start and then sets loaded; the labels are
	// filled once, when all five have loaded.
	void Update () {
		if (!(u2106.loaded && u2101.loaded && u2107.loaded && u2115.loaded && uUaz.loaded))
			return;
		// Turning the component off stops Update, so the labels are filled one time only and the
		// finds below are not repeated every frame.
		enabled = false;
		lang = PlayerPrefs.GetString("Lang", "RU");
		UILabel header = (UILabel)GameObject.Find("UpLabel").GetComponent(typeof(UILabel));
		UILabel l2107 = (UILabel)GameObject.Find("l2107").GetComponent(typeof(UILabel));
		UILabel lUaz = (UILabel)GameObject.Find("lUaz").GetComponent(typeof(UILabel));
		UILabel l2115 = (UILabel)GameObject.Find("l2115").GetComponent(typeof(UILabel));
		UILabel l2101 = (UILabel)GameObject.Find("l2101").GetComponent(typeof(UILabel));
		UILabel l2106 = (UILabel)GameObject.Find("l2106").GetComponent(typeof(UILabel));
		
		UILabel l2107u = (UILabel)GameObject.Find("l2107u").GetComponent(typeof(UILabel));
		UILabel lUazu = (UILabel)GameObject.Find("lUazu").GetComponent(typeof(UILabel));
		UILabel l2115u = (UILabel)GameObject.Find("l2115u").GetComponent(typeof(UILabel));
		UILabel l2101u = (UILabel)GameObject.Find("l2101u").GetComponent(typeof(UILabel));
		UILabel l2106u = (UILabel)GameObject.Find("l2106u").GetComponent(typeof(UILabel));

		// The parts lists are set before the language checks, so they show even when the language
		// matches neither branch.
		l2106u.text = u2106.list;
		l2101u.text = u2101.list;
		l2107u.text = u2107.list;
		l2115u.text = u2115.list;
		lUazu.text = uUaz.list;
		
		// For example, powa 75, powa_rpm 5600, moment 116 and moment_rpm 3400 give
		// "POWER:75bhp/5600rpm" then "TORQUE:116NM/3400rpm" on the next line. Weight and drive are
		// literal text, not read from Upgradable.
		if (lang == "EN") {
			header.text = "Select car";
			l2101.text = "POWER:" + u2101.powa + "bhp/" + u2101.powa_rpm + "rpm\nTORQUE:" + u2101.moment + "NM/" + u2101.moment_rpm + "rpm\nWEIGHT:955kg\nDRIVE:RWD";
			l2107.text = "POWER:" + u2107.powa + "bhp/" + u2107.powa_rpm + "rpm\nTORQUE:" + u2107.moment + "NM/" + u2107.moment_rpm + "rpm\nWEIGHT:1060kg\nDRIVE:RWD";
			l2106.text = "POWER:" + u2106.powa + "bhp/" + u2106.powa_rpm + "rpm\nTORQUE:" + u2106.moment + "NM/" + u2106.moment_rpm + "rpm\nWEIGHT:1045kg\nDRIVE:RWD";
			lUaz.text = "POWER:" + uUaz.powa + "bhp/" + uUaz.powa_rpm + "rpm\nTORQUE:" + uUaz.moment + "NM/" + uUaz.moment_rpm + "rpm\nWEIGHT:2070kg\nDRIVE:AWD";
			l2115.text = "POWER:" + u2115.powa + "bhp/" + u2115.powa_rpm + "rpm\nTORQUE:" + u2115.moment + "NM/" + u2115.moment_rpm + "rpm\nWEIGHT:1100kg\nDRIVE:FWD\nON-BOARD COMP";
		}
		// A "Lang" value other than "EN" or "RU" matches neither branch, so the header and the
		// spec labels keep the text they already had.
		if (lang == "RU") {
			header.text = "Выберите машину";
			l2101.text = "МОЩЬ:" + u2101.powa + "л.с/" + u2101.powa_rpm + "об\nМОМЕНТ:" + u2101.moment + "НМ/" + u2101.moment_rpm + "об\nВЕС:955кг\nПРИВОД:ЗАДНИЙ";
			l2107.text = "МОЩЬ:" + u2107.powa + "л.с/" + u2107.powa_rpm + "об\nМОМЕНТ:" + u2107.moment + "НМ/" + u2107.moment_rpm + "об\nВЕС:1060кг\nПРИВОД:ЗАДНИЙ";
			l2106.text = "МОЩЬ:" + u2106.powa + "л.с/" + u2106.powa_rpm + "об\nМОМЕНТ:" + u2106.moment + "НМ/" + u2106.moment_rpm + "об\nВЕС:1045кг\nПРИВОД:ЗАДНИЙ";
			lUaz.text = "МОЩЬ:" + uUaz.powa + "л.с/" + uUaz.powa_rpm + "об\nМОМЕНТ:" + uUaz.moment + "НМ/" + uUaz.moment_rpm + "об\nВЕС:2070кг\nПРИВОД:ПОЛНЫЙ\nБОРТОВОЙ КОМПЬЮТЕР";
			l2115.text = "МОЩЬ:" + u2115.powa + "л.с/" + u2115.powa_rpm + "об\nМОМЕНТ:" + u2115.moment + "НМ/" + u2115.moment_rpm + "об\nВЕС:1100кг\nПРИВОД:ПЕРЕДНИЙ\nБОРТОВОЙ КОМПЬЮТЕР";
		}
	}
	
}
