/*
 * Does the same emission mix as AmbientEmission but without the night check. Every frame, in edit
 * mode too, the "Light" color plus 1.2 × ambient, scaled by 0.2, is set as "_Emission" on each
 * listed material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AmbientEmissionSimple : MonoBehaviour
{

    public Material[] mats;
    Light l;
    public Color c;

    // Use this for initialization
    void Start()
    {
        l = GameObject.Find("Light").light;
    }

    // Update is called once per frame
    void Update()
    {
        ComputeColor();
        foreach (Material mat in mats)
        {
            mat.SetColor("_Emission", c);
        }

    }

    void ComputeColor()
    {
        c = new Color((l.color.r + (1.2f * RenderSettings.ambientLight.r)) * 0.2f, (l.color.g + (1.2f * RenderSettings.ambientLight.g)) * 0.2f, (l.color.b + (1.2f * RenderSettings.ambientLight.b)) * 0.2f);
    }


}
