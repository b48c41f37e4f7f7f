/*
 * Keeps this object's renderer hidden except while a collider is inside its trigger.
 */
using UnityEngine;

public class ToggleObjectTrigger : MonoBehaviour
{
    void Awake()
    {
        renderer.enabled = false;
    }
    void OnTriggerEnter()
    {
        renderer.enabled = true;
    }
    void OnTriggerExit()
    {
        renderer.enabled = false;
    }
}
