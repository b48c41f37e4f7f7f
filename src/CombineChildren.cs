using System;
using System.Collections;
using UnityEngine;

//Attribute is here to add it directly to the menu instead of using a subfolder path
//This way it kind of looks like a built in component

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
    //This option will generate triangle strips instead of triangles for the combined object.
    //Triangle strips are a tad more efficient on the GPU (3% or so)
    public bool generateTriangleStrips = true;

    /// <summary>
    /// Combines every enabled child renderer by material, building one mesh per material, and hides
    /// the source renderers.
    /// </summary>
    void Start()
    {
        //Get all mesh filters and combine them
        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();

        // Child matrices are multiplied by this so the combined vertices end up in this object's
        // local space.
        Matrix4x4 myTransform = transform.worldToLocalMatrix;

        //Hashtable: Material -> ArrayList(CombineInstance)
        Hashtable combines = new Hashtable();

        //For each mesh filter we will create a combine instance
        for (int i = 0; i < filters.Length; i++)
        {
            MeshFilter meshFilter = filters[i];
            Renderer curRenderer = filters[i].renderer;
            MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance();
            instance.mesh = meshFilter.sharedMesh;
            //只有enable的才被拼接
            if (curRenderer != null && curRenderer.enabled && instance.mesh != null)
            {
                instance.transform = myTransform * meshFilter.transform.localToWorldMatrix;

                Material[] materials = curRenderer.sharedMaterials;
                for (int m = 0; m < materials.Length; m++)
                {
                    // Materials beyond the submesh count reuse the last submesh: three materials
                    // on a two-submesh mesh use submeshes 0, 1, 1.
                    instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);

                    // Children that share a material add their instances to the same list.
                    ArrayList objects = (ArrayList)combines[materials[m]];
                    if (objects != null)
                    {
                        objects.Add(instance);
                    }
                    else
                    {
                        objects = new ArrayList();
                        objects.Add(instance);
                        combines.Add(materials[m], objects);
                    }
                }
                // Hidden after queueing, so the combined mesh replaces it visually.
                curRenderer.enabled = false;
            }
        }

        // Hashtable order is unspecified, so the combined child objects may be created in any
        // order.
        foreach (DictionaryEntry de in combines)
        {
            ArrayList elements = (ArrayList)de.Value;
            MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

            //We have a maximum of one material, so just attach the mesh to our own game object
            if (combines.Count == 1)
            {
                //Make sure we have a mesh filter & renderer
                if (GetComponent(typeof(MeshFilter)) == null)
                    gameObject.AddComponent(typeof(MeshFilter));

                // The MeshRenderer is added only when this object lacks one.
                if (!GetComponent("MeshRenderer"))
                    gameObject.AddComponent("MeshRenderer");

                MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                renderer.material = (Material)de.Key;
                renderer.enabled = true;
            }
            //We have multiple materials to take care of, build one mesh / gameobject for each material
            //and parent it to this object
            else
            {
                // Identity local transform, since the vertices were already moved into this
                // object's space.
                GameObject go = new GameObject("Combined mesh");
                go.transform.parent = transform;
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
                go.AddComponent(typeof(MeshFilter));
                go.AddComponent("MeshRenderer");
                go.renderer.material = (Material)de.Key;
                MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
                filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
            }
        }
    }

}
