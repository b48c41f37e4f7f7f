// Stand-ins for the vehicle physics package, with the game's own additions to it: they hold what
// the scripts set and read, and do only this: the Drivetrain runs an engine, the AxisCarController
// hands its pedals, starter, gear, lights and view on each physics step, and Axles, CarDynamics and
// Wheel apply the values set on them. Front wheels are the ones named "WheelF...", as the game's
// Upgradable tells them apart.
using System;
using UnityEngine;

[Serializable]
public class Clutch
{
	/// <summary>1 engaged, 0 released.</summary>
	public float position = 1;
	public void SetClutchPosition(float value) { position = value; }
}

public class Drivetrain : MonoBehaviour
{
	public enum Transmissions { RWD, FWD, AWD }
	public Transmissions transmission;
	public Clutch clutch = new Clutch();
	/// <summary>0 reverse, 1 neutral, 2 and up the forward gears.</summary>
	public int gear = 1;
	public float throttle, brake;
	public bool starter;
	public float rpm;
	public float idleRPM = 800;
	public float maxPower = 100, maxPowerRPM = 5000, maxTorque = 150, maxTorqueRPM = 3000, maxRPM = 6000;
	public float turboPressureMax, turbo_engine_capacity_for_3000rpm_start, EngineCapacity = 1.5f;
	public float finalDriveRatio = 4, shiftTime = 0.5f;
	public bool automatic = true, autoClutch = true, canStall = true, changingGear, onDyno;

	/// <summary>Rpm gained in a second for each Nm the engine gives, with the load of the rollers.</summary>
	const float RpmPerNewtonMetre = 10;
	const float HpFromNmRpm = 7021.3237f;

	/// <summary>In gear with the clutch engaged and the throttle open the rpm climbs, past maxRPM if
	/// held; the starter turns the engine up to idle; else it falls back to idle.</summary>
	void FixedUpdate()
	{
		float step = Time.fixedDeltaTime;
		if (gear != 1 && clutch.position > 0.5f && throttle > 0) rpm += CalcEngineTorque(throttle, rpm) * RpmPerNewtonMetre * step;
		else if (starter && rpm < idleRPM) rpm = Math.Min(idleRPM, rpm + 2 * idleRPM * step);
		else if (rpm > idleRPM) rpm = Math.Max(idleRPM, rpm - 3000 * step);
	}

	/// <summary>
	/// Torque rises to maxTorque at maxTorqueRPM, runs to the torque of maxPower at maxPowerRPM,
	/// then falls so that power peaks there; a turbo adds turboPressureMax per bar from 3000 rpm.
	/// </summary>
	public float CalcEngineTorque(float factor, float rpm)
	{
		float powerTorque = maxPower * HpFromNmRpm / maxPowerRPM;
		float torque;
		if (rpm <= maxTorqueRPM) torque = maxTorque * (0.6f + 0.4f * rpm / maxTorqueRPM);
		else if (rpm <= maxPowerRPM) torque = Mathf.Lerp(maxTorque, powerTorque, (rpm - maxTorqueRPM) / (maxPowerRPM - maxTorqueRPM));
		else torque = powerTorque * Math.Max(0, 2 - rpm / maxPowerRPM);
		return torque * (1 + turboPressureMax * Mathf.Clamp01(rpm / 3000)) * factor;
	}

	public void LogCurve()
	{
		Debug.Log("engine " + maxPower + " hp at " + maxPowerRPM + " rpm, " + maxTorque + " Nm at " + maxTorqueRPM + " rpm, max " + maxRPM + " rpm");
	}

	public void ShowEngineTorqueToDebug()
	{
		string points = "torque";
		for (int r = 1000; r <= maxRPM; r += 1000) points += " " + r + ":" + Mathf.RoundToInt(CalcEngineTorque(1, r));
		Debug.Log(points);
	}
}

public class AxisCarController : MonoBehaviour
{
	public bool throttle_pedal, brake_pedal, start_engine, NeedSwitchLight, NeedSwitchView, onDyno;
	public int gearDelta;
	public Transform Hands, Spotlight, SpotlightFar;
	public float muffler_vol_in_car, muffler_vol_out_car;
	/// <summary>0 outside, 1 in the cab; -1 until the first switch.</summary>
	public int view = -1;
	const int Views = 2, TopGear = 6;

	public void Init()
	{
		view = -1;
		throttle_pedal = brake_pedal = start_engine = false;
	}

	void FixedUpdate()
	{
		Drivetrain dt = (Drivetrain)GetComponent(typeof(Drivetrain));
		if (!onDyno)
		{
			dt.throttle = throttle_pedal ? 1 : 0;
			dt.brake = brake_pedal ? 1 : 0;
		}
		dt.starter = start_engine;
		if (gearDelta != 0)
		{
			dt.gear = Math.Max(0, Math.Min(TopGear, dt.gear + gearDelta));
			gearDelta = 0;
		}
		if (NeedSwitchLight)
		{
			NeedSwitchLight = false;
			Spotlight.gameObject.light.enabled = !Spotlight.gameObject.light.enabled;
			SpotlightFar.gameObject.light.enabled = !SpotlightFar.gameObject.light.enabled;
		}
		if (NeedSwitchView)
		{
			NeedSwitchView = false;
			view = (view + 1) % Views;
			CheckMufflerVolume();
		}
	}

	/// <summary>The muffler plays at its in-car volume in the cab view, else at its outside one.</summary>
	public void CheckMufflerVolume()
	{
		SoundController sc = (SoundController)GetComponent(typeof(SoundController));
		if (sc.muffler != null) sc.muffler.volume = view == 1 ? muffler_vol_in_car : muffler_vol_out_car;
	}
}

[Serializable]
public class Axle
{
	public CarDynamics.Tires tires;
	public float suspensionTravel = 0.2f, suspensionRate = 20000, bumpRate = 2000, reboundRate = 2000;
	public float fastBumpFactor = 0.3f, fastReboundFactor = 0.3f, forwardGripFactor = 1, sidewaysGripFactor = 1;
}

public class Axles : MonoBehaviour
{
	public Axle frontAxle = new Axle(), rearAxle = new Axle();
	public Wheel[] allWheels = new Wheel[0];

	internal Axle AxleOf(Wheel w) { return w.gameObject.name.Contains("WheelF") ? frontAxle : rearAxle; }

	/// <summary>Each wheel takes its axle's tires, travel and grip, and its model is placed again.</summary>
	public void SetWheels()
	{
		foreach (Wheel w in allWheels)
		{
			Axle a = AxleOf(w);
			w.tires = a.tires;
			w.suspensionTravel = a.suspensionTravel;
			w.forwardGripFactor = a.forwardGripFactor;
			w.sidewaysGripFactor = a.sidewaysGripFactor;
			w.UpdateModelTransform();
		}
	}
}

public class CarDynamics : MonoBehaviour
{
	public enum Tires { Standard, Sport, Offroad }

	/// <summary>Each wheel takes its axle's suspension rates.</summary>
	public void SetWheelsParams()
	{
		Axles axles = (Axles)GetComponent(typeof(Axles));
		foreach (Wheel w in axles.allWheels)
		{
			Axle a = axles.AxleOf(w);
			w.suspensionTravel = a.suspensionTravel;
			w.suspensionRate = a.suspensionRate;
			w.bumpRate = a.bumpRate;
			w.reboundRate = a.reboundRate;
			w.fastBumpFactor = a.fastBumpFactor;
			w.fastReboundFactor = a.fastReboundFactor;
		}
	}
}

public class Wheel : MonoBehaviour
{
	public float mass = 20, radius = 0.3f, rimRadius = 0.2f, width = 0.2f;
	public GameObject model;
	public bool onDyno;
	public CarDynamics.Tires tires;
	public float suspensionTravel, suspensionRate, bumpRate, reboundRate, fastBumpFactor, fastReboundFactor;
	public float forwardGripFactor = 1, sidewaysGripFactor = 1;

	/// <summary>Puts the model at the wheel's centre, sized to the wheel's radius and width.</summary>
	public void UpdateModelTransform()
	{
		model.transform.localPosition = Vector3.zero;
		model.transform.localScale = new Vector3(width, 2 * radius, 2 * radius);
	}
}

public class SoundController : MonoBehaviour
{
	public bool hasTurbo, hasDrossels;
	public float hi4volume, mufflerVolume;
	public AudioSource muffler;
}

public class DashBoard : MonoBehaviour
{
	public GameObject tachoMeterNeedleOnBoard;
	public Transform tachoMeterNeedleOnBoard2, boost_gauge_arrow;
	public float RPMFactor = 1, RPMFactor2, tachoMeterNeedleAngle, tachoMeterNeedleAngle2;
	public float boost_gauge_arrow_start, boost_gauge_factor;
}
