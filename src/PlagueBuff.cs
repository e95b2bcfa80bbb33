/*
 * Magic that registers its GameObject for OnTakeDamage notifications while it is active. On the
 * first one, it casts skill 20600 from the enemy nearest the target, passing on the damage amount,
 * and then despawns itself.
 */
using UnityEngine;

public class PlagueBuff : Magic
{
	protected override void OnSpawned ()
	{
		base.OnSpawned ();
		// Registered on spawn and removed in EndEffect; the two calls must stay paired.
		NotificationCenter.DefaultCenter().AddObserver(this.gameObject,
				GameMonoMessage.OnTakeDamage.ToString());
	}
	
	protected override void ApplyEffect ()
	{
		//交换由 背刺 或者 崩溃 执行
	}
	
	protected override void EndEffect ()
	{
		NotificationCenter.DefaultCenter().RemoveObserver(this.gameObject,
				GameMonoMessage.OnTakeDamage.ToString());
		base.EndEffect ();
	}
	
	private void OnTakeDamage(Notification notification){
		BattleShootInfo info = notification.data as BattleShootInfo;
		//交换
		GameCharacter nstar = UnitySingletonPersistent<CharacterManager>.Instance.FindNearestCharacter(target, TargetType.Enemy);	
		if(nstar != null && nstar.IsAlive()){
			Skill s2 = Skill.Spawn(20600);
			s2.caster = nstar;
			// The received damage amount is passed as the skill's second value, and the nearest
			// enemy is both caster and target.
			s2.SetData(0, info.damageAmount, false, DamageType.None);
			s2.targetInfo.target = nstar;
			s2.caster.CastSkill(s2);
		}
		// Despawns whether or not a cast happened, so it acts at most once.
		Magic.Despawn(transform);
	}
}
