/*
 * On Awake, turns this object's mesh 180 degrees about its local Y axis by rotating every vertex,
 * so x and z flip sign while y stays the same, then recalculates the normals.
 */
using UnityEngine;

public class RotatePivot180 : MonoBehaviour {
    private Quaternion Rotation;
    void Awake()
    {
        Rotation = Quaternion.AngleAxis(180, Vector3.up);
        Mesh Mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] Vertices = Mesh.vertices;
        int i = 0;
        while (i < Vertices.Length)
        {
            Vertices[i] = Rotation * Vertices[i];
            i++;
            Mesh.vertices = Vertices;
            Mesh.RecalculateNormals();
        }
    }
}
