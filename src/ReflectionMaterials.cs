/*
 * Ties a set of materials to scene lighting: Start gives each the cubemap named after the loaded
 * level, then every frame the reflection tint is recomputed from the light and ambient colours and
 * emission follows the highway's isNight flag.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ReflectionMaterials : MonoBehaviour
{
    public Material[] reflections;
    private Light l;
    public Color c;
    private Highway hw;
	private bool SetNight = true;

    void Start()
    {
        l = GameObject.Find("Light").light;
        hw = (Highway)(GameObject.Find("highway").GetComponent(typeof(Highway)));

        Cubemap tex = (Cubemap)Resources.Load("Cubemaps/" + Application.loadedLevelName);
        foreach (Material m in reflections)
        {
            m.SetTexture("_Cube", tex);
        }
        TurnLight(hw.isNight);
    }

    void Update()
    {
        ComputeColor();
        foreach (Material m in reflections)
        {
            m.SetColor("_ReflectColor", c);
        }
        CheckNight();
    }

    void ComputeColor()
    {
        // Each channel is (light + 1.2 × ambient) × 0.2, so a white light with ambient 0.5 gives
        // (1 + 0.6) × 0.2 = 0.32.
        c = new Color((l.color.r + 1.2f * RenderSettings.ambientLight.r) * 0.2f, (l.color.g + 1.2f * RenderSettings.ambientLight.g) * 0.2f, (l.color.b + 1.2f * RenderSettings.ambientLight.b) * 0.2f);
    }

	/// <summary>
	/// Start sets emission for the hour the level begins at; after that it is rewritten only when
	/// hw.isNight differs from SetNight.
	/// </summary>
	void CheckNight()
	{
		if(hw.isNight)
		{
			if(!SetNight)
			{
				TurnLight(true);
			}
		}
		else
		{
			if(SetNight)
			{
				TurnLight(false);
			}
		}
	}

	private void TurnLight(bool isOn)
	{
		// SetNight records the state applied so CheckNight acts only on a change; emission is 2 at
		// night and 0 by day.
		SetNight = isOn;
		float v = 0;
		if(isOn)
		{
			v = 2;
		}
		else
		{
			v = 0;
		}
		foreach (Material m in reflections)
		{
			m.SetFloat("_EmissionLM", v);
		}
	}
}
