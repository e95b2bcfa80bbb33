/*
 * Holds prefab references for the caster, self-caster, target, self-target and bullet roles, each
 * paired with an APNames string, plus an icon atlas and icon name. The string fields start empty
 * rather than null.
 */
using UnityEngine;

public class ArtData : MonoBehaviour
{
    public Transform casterPrefab;
    public Transform selfCasterPrefab;
    public Transform targetPrefab;
    public Transform selfTargetPrefab;
    public Transform bulletPrefab;
    public UIAtlas iconAtlas;
    public string casterAPNames = string.Empty;
    public string selfCasterAPNames = string.Empty;
    public string targetAPNames = string.Empty;
    public string selfTargetAPNames = string.Empty;
    public string bulletAPNames = string.Empty;
    public string iconName = string.Empty;
}
