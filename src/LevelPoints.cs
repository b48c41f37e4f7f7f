using UnityEngine;

public class LevelPoints : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Pt1 and Pt2 map to way1; any other name returns the string Pt1.
    /// </summary>
    public string LevelNameFromPoint(string PointName)
    {
        string result = "Pt1";
        if(PointName=="Pt1")
        {
            result = "way1";
        }
        if(PointName == "Pt2")
        {
            result = "way1";
        }
        return result;
    }
}
