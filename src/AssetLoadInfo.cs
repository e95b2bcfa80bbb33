/*
 * Declares a three-step motion enum and an asset record of URL, name and prefab.
 */
using UnityEngine;

public enum ArtMotionType
{
   Birth,
   Run,
   Death,
}

public struct AssetLoadInfo
{
    public string url;
    public string name;
    public GameObject prefab;
}
