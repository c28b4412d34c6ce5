/*
 * Casts an unlimited-length physics ray along this object's forward axis and returns the hit,
 * which is default on a miss.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GearVRRayCaster : PhysicsRaycaster
{
    // Use this for initialization
    void Start()
    {

    }
    public RaycastHit Raycast()
    {
        RaycastHit hit;
        Physics.Raycast(transform.position, transform.forward, out hit, float.PositiveInfinity);
        return hit;
    }
}
