/*
 * Makes the camera follow Hero each frame, easing toward a point OffsetY above it at its starting
 * depth.
 */
using UnityEngine;

public class Main2DCamera : MonoBehaviour
{
    public Transform Hero;
    Vector3 CameraDefaultPos;

    public float LerpSpeed = 0.1f;
    public float OffsetY = 3;

    private void Start()
    {
        // Read once, so the camera keeps its initial z.
        CameraDefaultPos = transform.position;
    }

    private void CameraMovement()
    {
        var TargetPos = Hero.transform.position;
        TargetPos.z = CameraDefaultPos.z;
        TargetPos.y += OffsetY;

        var CurPos = transform.position;

        // Each frame closes LerpSpeed of the gap: at 0.1, 10 units becomes 9, then 8.1.
        transform.position = Vector3.Lerp(CurPos, TargetPos, LerpSpeed);
    }

    private void Update()
    {
        CameraMovement();
    }
}
