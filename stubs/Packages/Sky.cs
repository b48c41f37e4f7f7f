// Stand-in for the Time of Day sky package (TOD_Sky): the hour of its day cycle and the cloud and
// mesh qualities the game sets. Nothing is drawn.
using System;
using UnityEngine;

public enum TOD_CloudQualityType { Low, Medium, High }
public enum TOD_MeshQualityType { Low, Medium, High }

[Serializable]
public class TOD_CycleParameters
{
	public float Hour = 12;
}

public class TOD_Sky : MonoBehaviour
{
	public TOD_CycleParameters Cycle = new TOD_CycleParameters();
	public TOD_CloudQualityType CloudQuality = TOD_CloudQualityType.High;
	public TOD_MeshQualityType MeshQuality = TOD_MeshQualityType.High;
}
