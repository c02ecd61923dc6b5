/*
 * Each frame copies tfTarget's world position onto this object, or its local position when bLocal
 * is set, and does nothing while no target is assigned.
 */
using UnityEngine;
using SLua;

[CustomLuaClass]
public class FollowMono : MonoBehaviour
{
    public Transform tfTarget;
    public bool bLocal = false;

    void Update()
    {
        if(tfTarget == null)
        {
            return;
        }

        if(bLocal)
        {
            transform.localPosition = tfTarget.localPosition;
            return;
        }        
        transform.position = tfTarget.position;
    }
}
