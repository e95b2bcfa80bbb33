/*
 * A pooled skill instance built from GameSkillData. It counts down its cooldown, decides
 * castability, and on Cast plays the caster effect and then either applies at once or fires a
 * bullet carrying itself. Apply picks targets, attaches effects, adds magics, and sends damage or
 * healing. Callers must set caster and targetInfo and call SetData before casting, because Apply
 * sends the damageInfo built there.
 */
using UnityEngine;
using LitJson;
using ZalroRio;
using System;

public class Skill : MonoBehaviour, ICastable
{
	public long uid;
	GameSkillData baseData;
	
	[HideInInspector]
	public GameCharacter caster;

	[HideInInspector]
	public TargetInfo targetInfo;
	
	public GameSkillData BaseData {
		get {
			return baseData;
		}
		set {
			baseData = value;
		}
	}

	[HideInInspector]
	public float coolTime;

	[HideInInspector]
	public BattleShootInfo damageInfo;

	/// <summary>
	/// Returns null when the item's main skill id is 0 or less.
	/// </summary>
	public static Skill CreateWithItem (GameItem item)
	{
		if (item.GetData().MainSkillDataId <= 0)
			return null;
		return Skill.Spawn (item.GetData().MainSkillDataId);

	}

	public static Skill Spawn(int skillId)
	{		
		GameSkillData data = UnitySingletonPersistent<GameDatabase>.Instance.GetData<GameSkillData > (skillId);	
		// Every skill spawns the same "Skill" container prefab; only the assigned data
		// distinguishes them.
		Transform inst = UnitySingletonPersistent<Pools>.Instance.Spawn ("Skill", AssetDownloadManager.GetResouresUrl ("Prefabs/Containers"));	
		Skill skill = inst.GetComponent<Skill > ();	
		skill.BaseData = data;	
		
		skill.Init ();
		return skill;
	}

	void Init ()
	{
		uid = GameIdGenerator.GetInt64New ();
		// A new skill starts on full cooldown, so with coolTime 5 it becomes castable only after 5
		// seconds.
		coolTime = BaseData.coolTime;
	}

	void Update ()
	{
		// Clamping at 0 lets IsCastable's exact zero test succeed.
		coolTime = Mathf.Max (0, coolTime - Time.deltaTime);
	}

	/// <summary>
	/// Needs the cooldown finished and enough mana: with cost 30, mana 29 returns false.
	/// </summary>
	public bool IsCastable (int mana)
	{
		if (coolTime == 0 && mana >= BaseData.manaCost)
			return true;
		return false;
	}

	bool CheckConditions ()
	{
		bool satisfied = true;
		foreach (GameCondition condition in baseData.conditions) {
			switch (condition.type) {
			case GameConditionType.Dice:
				satisfied = true;
				break;
			case GameConditionType.HealthLow:
				satisfied = true;
				break;
			}
		}
		return satisfied;
	}
	
	public void Cast ()
	{
		// Restarts the cooldown on every cast.
		coolTime = BaseData.coolTime;
		Effect.AttachEffect (baseData.casterAssetName, baseData.casterAssetUrl, 
		                    caster.transform,baseData.casterAPoints,0);
		// None, Normal and Directly apply immediately; Missile and Cannon spawn a bullet and hand
		// it this skill.
		switch (baseData.weaponType) {
		case WeaponType.None:
		case WeaponType.Normal:
		case WeaponType.Directly:
			Apply ();
			break;
		case WeaponType.Missile:
		case WeaponType.Cannon:
			Transform tr = caster.attachedPoints.GetPoint(baseData.bulletAPoints);
			// The bullet aims at the chosen target's current position, or at targetInfo.targetPos
			// when there is no target.
			bool isCannon = baseData.weaponType == WeaponType.Cannon;
			//Bullet
			Bullet bullet = Bullet.Shoot(caster,tr,baseData.bulletAssetName,baseData.bulletAssetUrl,isCannon,targetInfo.target != null ? targetInfo.target.transform.position : targetInfo.targetPos);
			bullet.skill = this;
			bullet.motor.speed = bullet.skill.baseData.speed;
			break;
		}
	}
	
	
	
	public void Apply ()
	{
		GameCharacter[] targets = null;

		// Multi-unit skills ignore targetInfo.target. They take up to maxUnits matching characters
		// within range of the caster, nearest first.
		if (BaseData.maxUnits > 1) {
			targets = UnitySingletonPersistent<CharacterManager>.Instance.FindCharacters (caster, baseData.validTargets, 
			                                  caster.transform.position, baseData.range, true, BaseData.maxUnits).ToArray ();
		} else {
		if (targetInfo.target != null) {
				//dist
				float dist = (targetInfo.target.transform.position - caster.transform.position).sqrMagnitude;
				
				// Compares squared values to avoid a square root. With range 5, a target at
				// distance 4 gives 16 < 25 and is hit; one out of range leaves targets null and
				// Apply returns.
				if (dist < baseData.range * baseData.range)
					targets = new GameCharacter[]{targetInfo.target};
			}
		}

		if (targets == null)
			return;

		
		foreach (GameCharacter target in targets) {	
			if(target != null && ((!String.IsNullOrEmpty (baseData.targetAPoints)) )){
				Effect.AttachEffect (baseData.targetAssetName, baseData.targetAssetUrl, 
				                     target.transform, baseData.targetAPoints,0);
			}
		}

		// An area search that found nobody still shows the target effect at targetPos.
		if (targets.Length == 0) {
			Effect.Spawn (baseData.targetAssetName, baseData.targetAssetUrl, targetInfo.targetPos,Quaternion.identity,null,0);
		}

		// Magics go to every selected target, alive or not; only null is skipped.
		if (baseData.magics.Count > 0) {			
			foreach (GameCharacter target in targets) {
				ApplyMagic (target);
			}			
		}
		
		// Damage takes precedence over healing, and only living targets receive either.
		if (baseData.damageAmount > 0) {
			foreach (GameCharacter target in targets) {
				if (target != null && target.IsAlive ())
					ApplyDamage (target, damageInfo);
			}
		}
		else if(baseData.healAmount > 0) {
			foreach (GameCharacter target in targets) {
				if (target != null && target.IsAlive ())
					ApplyHealAmount (target, damageInfo);
			}
			
		}
		// Clears the chosen target so the next cast does not reuse it.
		targetInfo.target = null;
	}

	void ApplyMagic(GameCharacter target)
	{
		if (target == null)
			return;
		foreach (int magicId in baseData.magics) {
			if(magicId > 0)
			{
				Magic magic = Magic.Spawn(magicId, this);					
				target.magics.Add(magic);		
			}
		}
	}
	
	/// <summary>
	/// Damage is delivered by SendMessage. Non-physical types also play the sound indexed by the
	/// damage type's value.
	/// </summary>
	void ApplyDamage(GameCharacter target, BattleShootInfo damageInfo)
	{		
		target.SendMessage(GameMonoMessage.TakeDamage.ToString(), damageInfo);
		if(damageInfo.damageType != DamageType.Physical)
			UnitySingletonPersistent<SoundManager>.Instance.damage[(int)damageInfo.damageType].Play ();
	}
	
	void ApplyHealAmount(GameCharacter target, BattleShootInfo damageInfo)
	{		
		target.SendMessage(GameMonoMessage.AddHealth.ToString(), damageInfo);
		UnitySingletonPersistent<SoundManager>.Instance.heal.Play ();
	}
	
	
	/// <summary>
	/// Builds damageInfo from the base amount plus the skill's own amount, scaled by the caster's
	/// stat. For example, base 0 with skill damage 20 and a critical gives attack.AdjustedValue(20,
	/// CriticalWeight). Healing is stored in damageAmount too; when neither sum is positive, the
	/// amount is left unset.
	/// </summary>
	public void SetData (int baseDamageAmount, int baseHealAmount, bool isCritical, DamageType damageType)
	{
		if (caster == null) {
			Debug.LogError ("caster cannot be null.");
		}
		
		damageInfo = new BattleShootInfo ();
		damageInfo.damageType = damageType;
		
		damageInfo.hitType = CharacterPartsType.Body;
		damageInfo.isCritical = isCritical;
		
		if (baseDamageAmount + BaseData.damageAmount > 0) {
			damageInfo.damageAmount = caster.stats.attack.AdjustedValue (baseDamageAmount + BaseData.damageAmount, isCritical ? BaseStat.CriticalWeight : 1);
		} else if (baseHealAmount + BaseData.healAmount > 0) {
			damageInfo.damageAmount = caster.stats.heal.AdjustedValue (baseHealAmount + BaseData.healAmount, isCritical ? BaseStat.CriticalWeight : 1);
		}
	}
	
	public bool IsAnimationEnabled ()
	{
		// Animation is enabled exactly when needAnimations is non-empty.
		return !String.IsNullOrEmpty (baseData.needAnimations);
	}
}
