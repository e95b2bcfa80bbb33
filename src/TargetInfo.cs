using UnityEngine;

/// <summary>
/// What a skill or character aims at: a character, a point, or both.
/// </summary>
public struct TargetInfo
{
	public GameCharacter target;
	public Vector3 targetPos;
}
