/*
 * Magic with no per-tick effect; it only uses the base spawn and end behaviour.
 */
using UnityEngine;

public class HealingBuff : Magic
{
	protected override void OnSpawned ()
	{
		base.OnSpawned ();
	}
	
	protected override void ApplyEffect ()
	{
		//本次治疗效果buff不叠加，只能由healingbomb来执行
	}
	
	protected override void EndEffect ()
	{
		base.EndEffect ();
	}
	
}
