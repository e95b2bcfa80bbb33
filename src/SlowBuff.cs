/*
 * Slow magic where only the strongest, meaning lowest, buff value applies to the target's speed
 * factor.
 */
using UnityEngine;

public class SlowBuff : Magic
{
	protected override void OnSpawned ()
	{
		base.OnSpawned ();
	}
	
	public override void Init ()
	{
		base.Init();
		// Keeps the lower value; for example, current -20 with new -30 gives -30, while new -10
		// leaves -20.
		if(buffValue < target.stats.speedFactor.BuffValue)
			target.stats.speedFactor.BuffValue = buffValue;
		Debug.Log("Start Slow : " + target.stats.speedFactorFloat);
	}
	
	protected override void EndEffect ()
	{
		if(container != null){
			SlowBuff [] slows = container.GetMagics<SlowBuff>();
			// Picks the lowest value below 0 among the other slows, or 0 if there is none; for
			// example, others at -10 and -25 restore -25.
			int maxValue = 0;
			foreach(SlowBuff b in slows){
				if(this != b && b.buffValue < maxValue){
					maxValue = b.buffValue;
				}
			}
			target.stats.speedFactor.BuffValue = maxValue;
			Debug.Log("End Slow : " + target.stats.speedFactorFloat);
		}
		base.EndEffect ();
	}
	
	public int buffValue{
		get {
			return baseSkill.BaseData.dataList[0];
		}
	}
	
}
