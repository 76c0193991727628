/*
 * Drives a car along a chain of waypoints. Start sets the centre of mass and collects the
 * waypoints. Each Update then steers the front wheels toward the current waypoint, and calls Move
 * only when isControll is set. Move derives speed from the rear-left wheel and applies throttle or
 * braking. EngineSound maps that speed onto a gear band to set the audio pitch.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CarPhys/AIScripts/AICarScript")]
public class AICarScript : MonoBehaviour
{
    public Vector3 centerOfMass;
    public UnityScript.Lang.Array path;
    public Transform pathGroup;
    public float maxSteer = 15f;
    public WheelCollider wheelFL;
    public WheelCollider wheelFR;
    public WheelCollider wheelRL;
    public WheelCollider wheelRR;
    public int currentPathObj;
    public float distFromPath = 200f;
    public float maxTorque = 50000f;
    public float currentSpeed;
    private float topSpeed = 150f;
    public float decellarationSpeed = 10f;
    public Renderer breakingMesh;
    public Material idleBreakLight;
    public Material activeBreakLight;
    public bool isBreaking = false;
    public bool inSector = false;
    public bool isControll;
    public int[] gearRatio;

    public virtual void Start()
    {
        GetComponent<UnityEngine.Rigidbody>().centerOfMass = centerOfMass;
        GetPath();
    }

    public virtual void GetPath()
    {
        // GetComponentsInChildren includes pathGroup itself, so the group's own transform becomes
        // waypoint 0, ahead of its descendants.
        UnityEngine.Object[] componentsInChildren = pathGroup.GetComponentsInChildren(typeof(Transform));
        path = new UnityScript.Lang.Array();
        foreach (Transform path_item in componentsInChildren)
        {
            path.Add(path_item);
        }
    }

    public virtual void EngineSound()
    {
        int newGear = 0;
        for (; newGear < gearRatio.Length; newGear++)
        {
            // Picks the first gear whose threshold exceeds the speed: gearRatio {20, 50, 80} at
            // speed 35 gives gear 1, bounds 20 and 50, and pitch (35-20)/(50-20)+1 = 1.5, so pitch
            // climbs from 1 to 2 across each gear.
            if (gearRatio[newGear] > currentSpeed)
                break;
        }
        float minGearSpeed = 0;
        float maxGearSpeed = 0;
        if (newGear == 0)
        {
            minGearSpeed = 0;
        }
        else
        {
            minGearSpeed = gearRatio[newGear - 1];
        }
        maxGearSpeed = gearRatio[newGear];
        float pitch = (currentSpeed - minGearSpeed) / (maxGearSpeed - minGearSpeed) + 1;
        GetComponent<AudioSource>().pitch = pitch;
    }

    public virtual void Update()
    {
        GetSteer();
        if (isControll)
            Move();
        EngineSound();
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void GetSteer()
    {
        Transform currentPoint = path[currentPathObj] as Transform;
        Vector3 relativePoint = transform.InverseTransformPoint(currentPoint.position);
        // x / magnitude lies in -1..1, which bounds steering by maxSteer; a waypoint 3 right and 4
        // ahead gives 15 * 3/5 = 9 degrees.
        float newSteer = maxSteer * (relativePoint.x / relativePoint.magnitude);
        wheelFL.steerAngle = newSteer;
        wheelFR.steerAngle = newSteer;
        // The index advances after this frame's steering, so the next waypoint is aimed at from
        // the following Update; it wraps to 0 after the last.
        if (relativePoint.magnitude <= distFromPath)
            currentPathObj++;
        if (currentPathObj >= path.length)
            currentPathObj = 0;
    }

    public virtual void Move()
    {
        // Only the rear-left wheel is used: radius 0.4 at 500 rpm gives 6 * 0.4 * 500 * 60 / 1000
        // = 72.
        currentSpeed = 6 * wheelRL.radius * wheelRL.rpm * 60 / 1000;
        currentSpeed = Mathf.Round(currentSpeed);
        // While inSector is true neither branch runs, leaving the brake sector's torques in place.
        if (currentSpeed <= topSpeed && !inSector)
        {
            wheelRL.motorTorque = maxTorque;
            wheelRR.motorTorque = maxTorque;
            wheelFR.motorTorque = maxTorque;
            wheelFL.motorTorque = maxTorque;
            wheelRL.brakeTorque = 0;
            wheelRR.brakeTorque = 0;
        }
        else if (!inSector)
        {
            wheelRL.motorTorque = 0;
            wheelRR.motorTorque = 0;
            wheelRL.brakeTorque = decellarationSpeed;
            wheelRR.brakeTorque = decellarationSpeed;
        }
    }

    public virtual void Main()
    {
    }
}
