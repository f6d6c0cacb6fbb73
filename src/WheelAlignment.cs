/*
 * Keeps a wheel mesh in line with its WheelCollider each frame. It places the mesh on the ground
 * contact or at full suspension drop, then rotates it by the collider's steering angle and an
 * accumulated spin angle.
 */
using UnityEngine;

public class WheelAlignment : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    float RotationValue = 0.0f;

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
        Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

        // Casts down from the collider centre, far enough to reach ground at full suspension
        // travel plus the wheel radius.
        if (Physics.Raycast(ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
        {
            // Raising the hit point by one radius puts the wheel centre one radius above the
            // ground.
            transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
        }
        else {
            transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
        }
        transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
        // rpm times 6 gives degrees per second, so 60 rpm adds 360 degrees each second.
        RotationValue += CorrespondingCollider.rpm * (360 / 60) * Time.deltaTime;

        WheelHit corrHit;
        CorrespondingCollider.GetGroundHit(out corrHit);
    }
}
