/*
 * Makes a visual wheel follow a WheelCollider each frame: spins it by rpm, turns it by the steer
 * angle, and places it on the ground or at full suspension extension.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CarPhys/AIScripts/AIWheelCollider")]
public class AIWheelCoillider : MonoBehaviour
{
    public WheelCollider myWheelCollider;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // rpm / 60 * 360 gives degrees per second; 120 rpm over a 0.02 s frame turns 14.4 degrees.
        transform.Rotate(myWheelCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        RaycastHit hit;
        Vector3 wheelPosition;
        float newRotation = myWheelCollider.steerAngle - transform.localEulerAngles.z;
        Vector3 wheelAngles = transform.localEulerAngles;
        wheelAngles.y = newRotation;
        transform.localEulerAngles = wheelAngles;
        // On a hit within radius plus suspensionDistance, the wheel centre sits one radius above
        // the contact.
        if (Physics.Raycast(myWheelCollider.transform.position, -myWheelCollider.transform.up, out hit, myWheelCollider.radius + myWheelCollider.suspensionDistance))
            wheelPosition = hit.point + myWheelCollider.transform.up * myWheelCollider.radius;
        else
            wheelPosition = myWheelCollider.transform.position - myWheelCollider.transform.up * myWheelCollider.suspensionDistance;
        transform.position = wheelPosition;
    }

    public virtual void Main()
    {
    }
}
