/*
 * Keeps a wheel mesh aligned with its WheelCollider. It places the mesh on the ground below the
 * collider's centre. Its rotation is built from the accumulated spin and the steer angle. A slip
 * effect is spawned when the tyre slides sideways.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;
    private float RotationValue;

    public virtual void Update()
    {
        RaycastHit _WheelHit;
        Vector3 _WheelPos = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
        if (Physics.Raycast(_WheelPos, -CorrespondingCollider.transform.up, out _WheelHit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
            transform.position = _WheelHit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
        else
            transform.position = _WheelPos - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
        transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
        // rpm * 6 is degrees per second (360 / 60); at 100 rpm over 0.02 s the spin grows by 12
        // degrees.
        RotationValue = RotationValue + CorrespondingCollider.rpm * 6 * Time.deltaTime;
        WheelHit _CorrespondingGroundHit;
        CorrespondingCollider.GetGroundHit(out _CorrespondingGroundHit);
        // The prefab is instantiated at the ground hit point on every frame the sideways slip
        // stays above 2.
        if (Mathf.Abs(_CorrespondingGroundHit.sidewaysSlip) > 2f)
        {
            if (SlipPrefab)
                UnityEngine.Object.Instantiate(SlipPrefab, _CorrespondingGroundHit.point, Quaternion.identity);
        }
    }

    public virtual void Main()
    {
    }
}
