/*
 * Drives a non-player character with a coroutine started on spawn. After a one-second pause it
 * loops once per frame until the character dies. Each pass steers the motor toward the main
 * target; when their collider bounds overlap it stops and tries to cast a skill. With no target it
 * stops and waits a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NPCController : GameCharacterController {

	private Transform facingTarget;

	protected override void Awake ()
	{
		base.Awake ();
	}


	protected override void OnSpawned ()
	{
		base.OnSpawned ();
		StartCoroutine (AI());
		
	}
	
	IEnumerator AI()
	{
		character.motor.stop = true;
		yield return new WaitForSeconds(1.0f);
		while (!character.IsDead()) {
			GameCharacter target = null;
			target = character.GetMainTarget ();
			if (target) {
				character.motor.target = target.transform;
			} else {
				character.motor.stop = true;
				yield return new WaitForSeconds(1.0f);
				continue;
			}
			if (character.IsDead()) {
				break;
			}
			// Contact is tested by collider bounds overlap, not by skill range.
			if (character.Shape.collider.bounds.Intersects (target.Shape.collider.bounds)) {
				character.motor.stop = true;
				//skill
				Skill skill = FindSkillCastable(target);
				
				if(skill != null)
				{
					skill.caster = character;
					skill.targetInfo.target = target;
					
					// Zero base amounts and no critical, so damage or heal comes only from the
					// skill's own data.
					skill.SetData(0,0,false,skill.BaseData.damageType);
					character.CastSkill (skill);
				}
				
			} else {
				
				character.motor.stop = false;
				
			}
			
			yield return null;
		}
		
		
		Debug.Log("AI Ended" + character.ToString());
		
	}
	
	Skill FindSkillCastable(GameCharacter mainTarget)
	{
		// Uses the skill at the difficulty mode's index, so mode 2 casts the third skill. The list
		// must hold at least that many skills.
		Skill skill = character.skills.Components[(int)UnitySingletonPersistent<PlayerInfoManager>.Instance.difficultyMode];
		if (skill.IsCastable ((int)stats.curMana)) {
			return skill;
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first skill in list order whose cooldown is over and whose mana cost fits.
	/// </summary>
	Skill __FindSkillCastable(GameCharacter mainTarget)
	{
		//action
		foreach (Skill skill in character.skills.Components) {	
			if (skill.IsCastable ((int)stats.curMana)) {
				return skill;
			}
		}
		return null;
	}
	
	protected override void OnCharacterAttached ()
	{
		base.OnCharacterAttached ();
	}


}
