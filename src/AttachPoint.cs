/*
 * Named attachment keys for points on a character model, plus a helper that maps a body part type
 * to its key. A component on a point carries its key in pointName. GameCharacter passes these keys
 * to its GameObjectPoints lookup, for example to find the arrow point when a weapon is added. The
 * None part type maps to an empty key. Any unlisted part type trips a debug assertion and also
 * yields an empty key.
 */
using UnityEngine;

public class AttachPoint : MonoBehaviour {
	
	public static readonly string origin		= "origin";
	public static readonly string character		= "character";
	public static readonly string hud			= "hud";
	public static readonly string head			= "head";
	public static readonly string chest			= "chest";
	public static readonly string horse_head	= "horse_head";
	public static readonly string horse_chest	= "horse_chest";
	public static readonly string arrow			= "arrow";
	public static readonly string bow			= "bow";
	public static readonly string health_point	= "health_point";
	public string pointName;
	
	public static string GetAttachNameWithPartType(CharacterPartsType partsType)
	{
		switch (partsType) {
		case CharacterPartsType.Head:
			return AttachPoint.head;
			
		case CharacterPartsType.Body:
			return AttachPoint.chest;
			
		case CharacterPartsType.HorseHead:
			return AttachPoint.horse_head;
			
		case CharacterPartsType.HorseBody:
			return AttachPoint.horse_chest;
			
		case CharacterPartsType.None:
			return string.Empty;
			
		default:
			CDebug.Assert(false);
			return string.Empty;
		}
	}
}
