/*
 * Damage-over-time magic: Init plays a cast sound for non-physical damage, and each ApplyEffect
 * sends a body hit of repeatDamage to the target if it is still alive.
 */
using UnityEngine;

public class DamageBuff : Magic
{
	protected override void OnSpawned ()
	{
		base.OnSpawned ();
	}
	
	public override void Init ()
	{
		base.Init ();
		//施放音效
		if(baseSkill.damageInfo.damageType != DamageType.Physical)
			UnitySingletonPersistent<SoundManager>.Instance.damage[(int)baseSkill.damageInfo.damageType].Play();
	}
	
	protected override void ApplyEffect ()
	{
		if(target == null || target.IsAlive() == false) return;
		
		BattleShootInfo damageInfo = new BattleShootInfo();
		damageInfo.damageType = baseSkill.damageInfo.damageType;
		damageInfo.damageAmount = repeatDamage;
		damageInfo.hitType = CharacterPartsType.Body;
		
		target.SendMessage(GameMonoMessage.TakeDamage.ToString(), damageInfo);
	}
	
	protected override void EndEffect ()
	{
		base.EndEffect ();
	}
	
	/// <summary>
	/// Splits the percent over the number of ticks; for example, percent 30, duration 6 and
	/// repeatTime 2 give 30 / 3 = 10. A repeatTime of 0 or less counts as 1, and the result is
	/// truncated to int.
	/// </summary>
	protected int repeatDamage{
		get {
			return (int)(	
					baseSkill.BaseData.repeatDamagePercent 
						/ 
					(duration / (repeatTime > 0 ? repeatTime: 1)));
		}
	}
	
}
