/*
 * Each frame blends the color of the object named "Light" with the scene ambient color into an
 * emission color and writes it to "_Emission" on every listed material. It also follows the
 * highway's night flag. ExecuteInEditMode makes this run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AmbientEmission : MonoBehaviour {

    public Material[] mats;
    Light l;
    public Color c;
    Highway hw;
    bool SetNight = true;

	// Use this for initialization
	void Start () {
        l = GameObject.Find("Light").light;
        hw = (Highway)GameObject.Find("highway").GetComponent(typeof(Highway));

	}
	
	// Update is called once per frame
	void Update () {
        ComputeColor();
        foreach (Material mat in mats)
        {
            mat.SetColor("_Emission", c);
        }
        CheckNight();

	}

    void ComputeColor()
    {
        // Per channel this is (light + 1.2 × ambient) × 0.2, so a white light with ambient 0.5
        // gives (1 + 0.6) × 0.2 = 0.32; alpha stays 1.
        c = new Color((l.color.r + (1.2f * RenderSettings.ambientLight.r)) * 0.2f, (l.color.g + (1.2f * RenderSettings.ambientLight.g)) * 0.2f, (l.color.b + (1.2f * RenderSettings.ambientLight.b)) * 0.2f);
    }

    void CheckNight()
    {
        // SetNight starts true, so TurnLight runs only when isNight differs from the last state
        // seen, for example on the first daytime frame.
        if (hw.isNight)
        {
            if (SetNight == false)
            {
                TurnLight(true);
            }
        }
        else
        {
            if (SetNight == true)
            {
                TurnLight(false);
            }
        }

    }

    void TurnLight(bool isOn)
    {
        SetNight = isOn;
        float a = 0;
        if (isOn)
        {
            a = 2;
        }
        else
        {
            a = 0;
        }
    }

    

}
