/*
 * A pooled timed effect for one magic definition, linked to the skill that applied it. Spawn fills
 * data and timing and leaves ready false. Init attaches the visual effect to the target under this
 * magic's caster id and sets ready. Despawning detaches that same effect. When the effect ends, it
 * sends OnMagicEnded upward, which Magics handles by removing and despawning it.
 */
using UnityEngine;
using LitJson;
using ZalroRio;

public class Magic :TimedEffect
{
	[HideInInspector]
	public MagicData data;
	
	[HideInInspector]
	public Skill baseSkill;
	
	int _effectCasterId;
	public Magic ()
	{
	}
	
	public Magics container {
		get {
			return 	this.GetComponentInParent<Magics >();
		}
	}
	
	/// <summary>
	/// Lazily assigned unique id used to attach and later detach the same effect instance. The
	/// setter ignores assigned values.
	/// </summary>
	public int EffectCasterID {
		get {
			// 0 means unassigned; GetIntNew never returns 0 on its first calls since it starts at
			// 1.
			if(_effectCasterId == 0)
				_effectCasterId = GameIdGenerator.GetIntNew ();
			return _effectCasterId;
		}
		set {
		}
	}
	

	public int id
	{
		get{
			return data.Id;
		}
	}


	public static Magic Spawn(int magicId, Skill baseSkill)
	{
		MagicData data = UnitySingletonPersistent<GameDatabase>.Instance.GetData<MagicData > (magicId);
		Transform inst = UnitySingletonPersistent<Pools>.Instance.Spawn (data.assetName, data.assetUrl);
		Magic magic = inst.GetComponent<Magic > ();
		magic.ready = false;
		magic.data = data;
		magic.baseSkill = baseSkill;
		// Duration and repeat interval come from the skill's data, not the magic's.
		magic.duration = baseSkill.BaseData.duration;
		magic.startTime = 0;
		magic.repeatTime = baseSkill.BaseData.repeatTime;
		return magic;
	}

	public static void Despawn(Transform inst)
	{
		UnitySingletonPersistent<Pools>.Instance.Despawn (inst);
	}
	
	override protected void OnSpawned()
	{
		base.OnSpawned ();
	}
	
	override protected void OnDespawned()
	{		
		if (target != null) {
			Effect.DetachEffect (target.Shape, EffectCasterID);
		}
		ready = false;
		base.OnDespawned ();
	}
	
	public override void Init()
	{
		base.Init ();
		// Requires target to be set already, which Magics.Add does.
		Effect.AttachEffect (data.fxAssetName, data.fxAssetUrl, 
		                    target.transform, data.fxPointNames, EffectCasterID);
		ready = true;
	}
	
	override protected void ApplyEffect()
	{
		base.ApplyEffect ();
	}
	
	override protected void EndEffect()
	{
		base.EndEffect ();
		SendMessageUpwards(GameMonoMessage.OnMagicEnded.ToString(),this,SendMessageOptions.DontRequireReceiver);
	}


}
