/*
 * Buff that raises the target's attack and critical-hit rates and speeds up the background music.
 * Before applying itself, it ends the FrenzyBuffs already on the target, so only one bonus is
 * active at a time. EndEffect removes exactly what Init added, so each must run once to leave the
 * stats balanced.
 */
using UnityEngine;

public class FrenzyBuff : Magic
{
	
	protected override void OnSpawned ()
	{
		base.OnSpawned ();
	}
	
	public override void Init ()
	{
		FrenzyBuff [] frenzyBuffs = target.magics.GetMagics<FrenzyBuff>();
		foreach(FrenzyBuff b in frenzyBuffs){
			//先关闭其他buff
			b.EndEffect();
		}
		base.Init ();
		// dataList[0] is a percent scaled to a rate (50 becomes +0.5), while dataList[1] is added
		// unscaled.
		target.stats.attack.IncRate += baseSkill.BaseData.dataList[0] * 0.01f;
		target.stats.criticalHitRate.IncRate += baseSkill.BaseData.dataList[1];
		Debug.LogWarning(string.Format("Start StatBuff: attack={0}, criticalRate={1}",
			target.stats.attack.IncRate, target.stats.criticalHitRate.IncRate));
		//音效
		UnitySingletonPersistent<SoundManager>.Instance.bgLevel.pitch = 1.3f;
	}
	protected override void EndEffect ()
	{
		// Resets the music pitch raised in Init.
		UnitySingletonPersistent<SoundManager>.Instance.bgLevel.pitch = 1;
		target.stats.attack.IncRate -= baseSkill.BaseData.dataList[0] * 0.01f;
		target.stats.criticalHitRate.IncRate -= baseSkill.BaseData.dataList[1];
		Debug.LogWarning(string.Format("End StatBuff: attack={0}, criticalRate={1}",
			target.stats.attack.IncRate, target.stats.criticalHitRate.IncRate));
		base.EndEffect ();
	}
	protected override void ApplyEffect ()
	{
		//本次buff无持续效果
	}
	 
}
