/*
 * Persistent singleton that only holds a HUD transform and a camera reference.
 */
using UnityEngine;

public class HUDManager : UnitySingletonPersistent<HUDManager>
{
    public Transform hudTransform;
    public Camera camera;
}
