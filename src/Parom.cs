/*
 * Spawns the saved player car at StartPos and moves this object forward at 2 units per second.
 * LoadPlayerCar reads the car name from ObscuredPrefs, loads that prefab from Resources, calls
 * Init on its AxisCarController and sets NeedSwitchView.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class Parom : MonoBehaviour 
{
	private string CarName;
	private GameObject car;		
	private float AccelForce = 0;
	private Transform cam;
	
	void Awake()
	{
		LoadPlayerCar();
	} 
			
	void Update()
	{
		transform.position = transform.position + 2*transform.forward * Time.deltaTime;
	}
	
	void LoadPlayerCar()
	{
		CarName = ObscuredPrefs.GetString("CarName", "Uaz"); 
		if (car)
			DestroyImmediate(car);
		car = (GameObject)Instantiate(Resources.Load(CarName, typeof(GameObject)));
		car.transform.position = GameObject.Find("StartPos").transform.position;
		car.transform.rotation = GameObject.Find("StartPos").transform.rotation;
		AxisCarController acc = (AxisCarController)car.GetComponent(typeof(AxisCarController));
		acc.Init();
		
		acc.NeedSwitchView = true;
	}
}
