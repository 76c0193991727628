/*
 * Acts as a braking zone for AI cars. While a collider tagged "AI" is inside the trigger, it finds
 * the AICarScript on that collider's root object and sets the car's rear brake torque and flags
 * from its current speed. Setting inSector makes AICarScript.Move skip its torque logic, so the
 * brakes set here stay in force until OnTriggerExit releases them.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("CarPhys/AIScripts/AIBrakeSector")]
public class AIBrakeSector : MonoBehaviour
{
    public float maxBreakTorque;
    public float minCarSpeed;

    public virtual void OnTriggerEnter(Collider other)
    {
        // Entry forwards to the stay handler so braking takes effect on the first frame of contact
        // rather than on the next stay callback.
        OnTriggerStay(other);
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (other.tag == "AI")
        {
            float carSpeed = ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).currentSpeed;
            // With minCarSpeed 60, a car at 80 gets maxBreakTorque on both rear wheels; at 59 the
            // brakes drop to zero and inSector clears, so Move can throttle again. currentSpeed is
            // only refreshed inside Move.
            if (carSpeed >= minCarSpeed)
            {
                ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).inSector = true;
                ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRR.brakeTorque = maxBreakTorque;
                ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRL.brakeTorque = maxBreakTorque;
            }
            else
            {
                ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).inSector = false;
                ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRR.brakeTorque = 0;
                ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRL.brakeTorque = 0;
            }
            ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).isBreaking = true;
        }
    }

    /// <summary>
    /// Clearing inSector and both brakes hands control back to AICarScript.Move on its next call.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "AI")
        {
            ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).inSector = false;
            ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRR.brakeTorque = 0;
            ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).wheelRL.brakeTorque = 0;
            ((AICarScript)other.transform.root.GetComponent(typeof(AICarScript))).isBreaking = false;
        }
    }

    public virtual void Main()
    {
    }
}
