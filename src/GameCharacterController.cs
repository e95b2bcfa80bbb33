/*
 * Base for behaviours that steer a GameCharacter. GameCharacter's charController setter fills
 * character and stats, then sends OnCharacterAttached so subclasses can start from them.
 */
using UnityEngine;

[RequireComponent (typeof (GameCharacter))]
[RequireComponent (typeof (CharacterStats))]
public class GameCharacterController : MonoBehaviour
{
	[HideInInspector]
	public GameCharacter character;
	[HideInInspector]
	public CharacterStats stats;
	
	protected virtual void Awake()
	{
	}
	
	protected virtual void OnSpawned()
	{
	}
	
	protected virtual void OnCharacterAttached()
	{
	}
	
	override public string ToString()
	{
		return string.Format("[GameCharacterController] {0}", character);
	}
}
