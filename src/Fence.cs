/*
 * Keeps a fence piece static until it is hit hard enough. When relative speed × the other body's
 * mass exceeds MinImpactForce, it adds a Rigidbody of MassOfFinalObject and removes this script.
 */
using UnityEngine;
public class Fence : MonoBehaviour
{
    public float MinImpactForce = 1f;
    public float MassOfFinalObject = 200f;

    private float force;
    private Rigidbody body;

    void OnCollisionEnter(Collision collision)
    {
        force = collision.relativeVelocity.magnitude * collision.gameObject.rigidbody.mass;
        if (force > MinImpactForce)
        {
            body = gameObject.AddComponent<Rigidbody>();
            body.mass = MassOfFinalObject;
            Destroy(this);
        }
    }
}
