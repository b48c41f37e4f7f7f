/*
 * Puts random plate materials on a car's two number objects. Awake picks a number for slot 1 and a
 * region for slot 0 from the CarNumbers pools, chosen by style. Update enables both plates only
 * while tc.pcar_distance is under 200.
 */
using UnityEngine;
using System;

public class MidatorCarNumber : MonoBehaviour {
	
	public enum CarNumberStyle{
		cnsProstoi,
		cnsBlatnoy,
		cnsPravitelstvo
	}
	private MidatorTrafficCar tc;
	public CarNumberStyle style;
	public GameObject number1;
	public GameObject number2;
	
	void Awake () 
	{	
		// Requires a scene object named CarNumbers and a MidatorTrafficCar on this object.
		CarNumbers cn = (CarNumbers)GameObject.Find("CarNumbers").GetComponent(typeof(CarNumbers));
		tc = (MidatorTrafficCar)gameObject.GetComponent(typeof(MidatorTrafficCar));			
		// Each plate renderer needs at least two material slots. Each pool used needs at least one
		// material, because Random.Range(0, Length) picks an index from 0 to Length - 1.
		Material[] mat_n1 = number1.renderer.materials;
		Material[] mat_n2 = number2.renderer.materials;
		// cnsProstoi draws from numbers and regions, cnsBlatnoy from cool_numbers and regions, and
		// cnsPravitelstvo from cool_numbers and cool_regions. Each plate is drawn separately, so
		// the two plates can differ.
		switch(style) {
			case CarNumberStyle.cnsProstoi:
			mat_n1[1] = cn.numbers[UnityEngine.Random.Range(0,cn.numbers.Length)]; 
			mat_n1[0] = cn.regions[UnityEngine.Random.Range(0,cn.regions.Length)];
			mat_n2[1] = cn.numbers[UnityEngine.Random.Range(0,cn.numbers.Length)]; 
			mat_n2[0] = cn.regions[UnityEngine.Random.Range(0,cn.regions.Length)];
			break;
			case CarNumberStyle.cnsBlatnoy:
			mat_n1[1] = cn.cool_numbers[UnityEngine.Random.Range(0,cn.cool_numbers.Length)]; 
			mat_n1[0] = cn.regions[UnityEngine.Random.Range(0,cn.regions.Length)];
			mat_n2[1] = cn.cool_numbers[UnityEngine.Random.Range(0,cn.cool_numbers.Length)]; 
			mat_n2[0] = cn.regions[UnityEngine.Random.Range(0,cn.regions.Length)];
			break;
			case CarNumberStyle.cnsPravitelstvo:
			mat_n1[1] = cn.cool_numbers[UnityEngine.Random.Range(0,cn.cool_numbers.Length)]; 
			mat_n1[0] = cn.cool_regions[UnityEngine.Random.Range(0,cn.cool_regions.Length)];
			mat_n2[1] = cn.cool_numbers[UnityEngine.Random.Range(0,cn.cool_numbers.Length)]; 
			mat_n2[0] = cn.cool_regions[UnityEngine.Random.Range(0,cn.cool_regions.Length)];
			break;
    	}	
		number1.renderer.materials = mat_n1;
		number2.renderer.materials = mat_n2;
	}
	
	void Update () {
		
		number1.renderer.enabled = tc.pcar_distance < 200;
		number2.renderer.enabled = tc.pcar_distance < 200;
		
	}
}
