using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// On the "highway" object of every driving level: spawns the player's car at StartPos and hands it
/// to the parts that wait for it. isNight follows the sky's hour.
/// </summary>
public class Highway : MonoBehaviour {

	public GameObject car;
	public bool isNight;
	/// <summary>Names of the parts the shop offers, one per upgrade button.</summary>
	public string[] upgrades;

	// The night runs from NightStart to NightEnd o'clock.
	const float NightStart = 21f;
	const float NightEnd = 6f;

	private TOD_Sky sky;
	private Upgradable u;
	private bool upgradesShown;

	void Awake () {
		LoadPlayerCar();

		if (GameObject.Find("Sky"))
			sky = (TOD_Sky)GameObject.Find("Sky").GetComponent(typeof(TOD_Sky));
		CheckNight();

		// These parts have no way of their own to find the car.
		AxisCarController acc = (AxisCarController)car.GetComponent(typeof(AxisCarController));
		foreach (AccelButton b in FindObjectsOfType(typeof(AccelButton))) {
			b.ac = acc;
			b.loaded = true;
		}
		foreach (BrakeButton b in FindObjectsOfType(typeof(BrakeButton))) {
			b.ac = acc;
			b.loaded = true;
		}
		foreach (IgnitionButton b in FindObjectsOfType(typeof(IgnitionButton))) {
			b.SetPcar();
			b.loaded = true;
		}
		foreach (Measure m in FindObjectsOfType(typeof(Measure))) {
			m.Init(car);
		}
		u = (Upgradable)GameObject.Find("Upgradable").GetComponent(typeof(Upgradable));
	}

	void Start () {
		if (GameObject.Find("VoyageSettings")) {
			VoyageSettings vs = (VoyageSettings)GameObject.Find("VoyageSettings").GetComponent(typeof(VoyageSettings));
			vs.UpdateSettings();
		}
	}

	void Update () {
		CheckNight();
		// The shop's buttons read which parts are fitted, so they wait for the car's upgrades.
		if (!upgradesShown && u.loaded) {
			upgradesShown = true;
			foreach (UpgradeButtons ub in FindObjectsOfType(typeof(UpgradeButtons))) {
				ub.SetupUpgradeButtons();
			}
		}
	}

	void LoadPlayerCar () {
		// The saved car, "Uaz" if none is saved, at the StartPos pose, as garage and Parom spawn it.
		string CarName = ObscuredPrefs.GetString("CarName", "Uaz");
		car = (GameObject)Instantiate(Resources.Load(CarName, typeof(GameObject)));
		car.transform.position = GameObject.Find("StartPos").transform.position;
		car.transform.rotation = GameObject.Find("StartPos").transform.rotation;
		AxisCarController acc = (AxisCarController)car.GetComponent(typeof(AxisCarController));
		acc.Init();
		acc.NeedSwitchView = true;
	}

	void CheckNight () {
		if (sky)
			isNight = sky.Cycle.Hour >= NightStart || sky.Cycle.Hour < NightEnd;
	}
}
