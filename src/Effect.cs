/*
 * Spawns pooled visual effects, attaches them to named points on a target or to the HUD transform,
 * and returns them to the pool when their particles, duration or motion chain end. The static
 * AttachHitFx and AttachEffect overloads work out where an effect goes, then call Spawn, which
 * takes an instance from the Pools singleton and calls Init on its Effect component. Init stops
 * every child particle system, records the start time and caster id, collects the EffectMotion
 * children and plays them if playOnAwake is set. FixedUpdate then either waits out the particles
 * or the duration when no motion is current, or steps through motions via GetNextMotion until none
 * is left.
 */
using UnityEngine;

public class Effect : MonoBehaviour
{
	[HideInInspector]
	public int casterId = 0;
	[HideInInspector]
	public bool autoDestroy = true;
	public bool playOnAwake = true;
	/// <summary>
	/// When set and no motion is current, the effect is despawned once mainParticle is no longer
	/// alive.
	/// </summary>
	public bool syncParticleLife = false;
	/// <summary>
	/// Seconds after Init before despawn when no motion is current; zero or less turns the limit
	/// off. With 2, despawn happens on the first FixedUpdate where Time.time - startTime exceeds 2.
	/// </summary>
	public float duration = 0;
	
	/// <summary>
	/// First ParticleSystem found by Init, which can be the root's own system; it is not set when
	/// none exist.
	/// </summary>
	protected ParticleSystem mainParticle;
	protected ParticleSystem[] pss;
	
	[HideInInspector]
	public EffectMotion[] motions;
	private EffectMotion curMotion;
	[HideInInspector]
	public float startTime;
	
	public static readonly string battleFxAssetBundle = "BattleFXs.assetBundle";
	public static readonly string headshotEffect = "FX_Hit_Headshot";
	public static readonly string hudHeadshotEffect = "FX_HUD_Hit_Headshot";
	public static readonly string bodyshotEffect = "FX_Hit01";
	public static readonly string hudBodyshotEffect = "FX_HUD_Hit01";
	public static readonly string horseHeadshotEffect = "FX_Hit_Horsehead";
	public static readonly string hudHorseHeadshotEffect = "FX_HUD_Hit01";
	public static readonly string horseBodyshotEffect = "FX_Hit_Horsebody";
	public static readonly string hudHorseBodyshotEffect = "FX_HUD_Hit01";

	public static readonly string horseStunEffect = "FX_Hit_Horsestun";

	/// <summary>
	/// Picks a hit effect by body part and by whether the HUD point was requested. It attaches the
	/// effect to the named point, or, with no point name, spawns it at targetPos with no parent.
	/// HorseHead also attaches the stun effect at the horse_head point. Any other part type leaves
	/// fxName empty, and nothing is spawned.
	/// </summary>
	public static void AttachHitFx (Transform target, string pointNames, CharacterPartsType partType, Vector3 targetPos)
	{
		string fxName = string.Empty;
		switch (partType) {
		case CharacterPartsType.Head:
			fxName = (pointNames == AttachPoint.hud) ? hudHeadshotEffect : headshotEffect;
			break;
		case CharacterPartsType.Body:
			fxName = (pointNames == AttachPoint.hud) ? hudBodyshotEffect : bodyshotEffect;
			break;
		case CharacterPartsType.HorseHead:
			fxName = (pointNames == AttachPoint.hud) ? hudHorseHeadshotEffect : horseHeadshotEffect;
			AttachEffect (horseStunEffect, battleFxAssetBundle, target, AttachPoint.horse_head, 0);
			break;
		case CharacterPartsType.HorseBody:
			fxName = (pointNames == AttachPoint.hud) ? hudHorseBodyshotEffect : horseBodyshotEffect;
			break;

		}
		if (!string.IsNullOrEmpty (fxName)) {
			if (!string.IsNullOrEmpty (pointNames)) {
				AttachEffect (fxName, battleFxAssetBundle, target, pointNames, 0);
			} else {
				Effect.Spawn (fxName, battleFxAssetBundle, targetPos, Quaternion.identity, null, 0);
			}
		}
	}
	
	public static void AttachHeadShot (Transform target, string pointNames)
	{
		string effectName = pointNames == AttachPoint.hud ? hudHeadshotEffect : headshotEffect;
		AttachEffect (effectName, battleFxAssetBundle, target, pointNames, 0);
	}
	
	/// <summary>
	/// Resolves either the HUD transform or the target's GameObjectPoints entries for pointNames.
	/// If the target is missing or has no GameObjectPoints, nothing is spawned.
	/// </summary>
	public static void AttachEffect (string assetName, string assetUrl, Transform target, string pointNames, int casterId)
	{
		Transform[] rs = null;
		if (pointNames == AttachPoint.hud) {
			rs = new [] { UnitySingletonPersistent<HUDManager>.Instance.hudTransform };
			AttachEffect (assetName, assetUrl, rs, casterId);
		} else if (target) {
			var gop = target.GetComponent<GameObjectPoints> ();
			if (gop) {
				rs = gop.GetPoints (pointNames);
				AttachEffect (assetName, assetUrl, rs, casterId);
			}
		}
	}
	
	public static void AttachEffect (Transform prefab, Transform target, string pointNames, int casterId)
	{
		Transform[] rs = null;
		if (pointNames == AttachPoint.hud) {
			rs = new [] { UnitySingletonPersistent<HUDManager>.Instance.hudTransform };
			AttachEffect (prefab, rs, casterId);
		} else if (target) {
			var gop = target.GetComponent<GameObjectPoints> ();
			if (gop) {
				rs = gop.GetPoints (pointNames);
				AttachEffect (prefab, rs, casterId);
			}
		}
	}
	/// <summary>
	/// Spawns one effect for each non-null point, parented to that point and placed at its
	/// position.
	/// </summary>
	public static void AttachEffect (string assetName, string assetUrl, Transform[] aPoints, int casterId)
	{
		if (aPoints == null)
			return;
		foreach (Transform point in aPoints) {
			if (point != null) {
				Spawn (assetName, assetUrl, point, casterId);
			}
		}
		
	}
	
	public static void AttachEffect (string assetName, string assetUrl, Transform point, int casterId)
	{
		if (point != null) {
			Spawn (assetName, assetUrl, point, casterId);
		}
		
	}

	public static void AttachEffect (Transform prefab, Transform[] aPoints, int casterId)
	{
		if (aPoints == null)
			return;
		foreach (Transform point in aPoints) {
			if (point != null) {
				Spawn (prefab, point, casterId);
			}
		}

	}

	public static void AttachEffect (Transform prefab, Transform target, int casterId)
	{
		if (target == null)
			return;
		Spawn (prefab, target, casterId);
	}
	
	public static void DetachEffect (Transform target, int casterId)
	{
		if (target == null)
			return;
		// GetComponentsInChildren includes an Effect on target itself and skips inactive children,
		// so the target too is despawned if it carries a matching Effect.
		Effect[] child = target.GetComponentsInChildren<Effect> ();
		foreach (var e in child) {
			if (e.casterId == casterId)
				Despawn (e.transform);
		}
	}
	
	public static void DetachEffectAll (Transform target)
	{
		if (target == null)
			return;
		Effect[] child = target.GetComponentsInChildren<Effect> ();
		foreach (var e in child) {
			Despawn (e.transform);
		}
	}

	public static Effect Spawn (string assetName, string assetUrl, Transform parent, int casterId)
	{
		// A null parent places the effect at the world origin.
		return Spawn (assetName, assetUrl, parent ? parent.position : Vector3.zero, Quaternion.identity, parent, casterId);
	}

	public static Effect Spawn (string assetName, string assetUrl, Vector3 pos, Quaternion rot, Transform parent, int casterId)
	{
		Transform effectGo = UnitySingletonPersistent<Pools>.Instance.Spawn (assetName, assetUrl, pos, rot, parent);
		Effect effect = effectGo.GetComponent<Effect> ();
		CDebug.Assert (effect, "Effect: Component 'Effect' cannot be null.");
						
		effect.Init (casterId);
		return effect;
	}
	
	public static Effect Spawn (Transform prefab, Transform parent, int casterId)
	{
		var effectGo = UnitySingletonPersistent<Pools>.Instance.Spawn (prefab, parent);
		// Resets the local pose so the effect sits exactly on the parent point.
		effectGo.localPosition = Vector3.zero;
		effectGo.localRotation = Quaternion.identity;
		Effect effect = effectGo.GetComponent<Effect> ();
		CDebug.Assert (effect, "Effect: 'effect' cannot be null.");
		
		effect.Init (casterId);
		return effect;
	}
	
	public static void Despawn (Transform instance)
	{
		UnitySingletonPersistent<Pools>.Instance.Despawn (instance);
	}

	void OnSpawned ()
	{
		
	}
	
	public void Init (int casterId)
	{
		// Includes inactive children. All of them are stopped so that Play starts them together.
		pss = GetComponentsInChildren<ParticleSystem> (true);
		if (pss.Length > 0) {
			mainParticle = pss [0];
		}
		foreach (ParticleSystem p in pss) {
			p.Stop ();
		}
		// Reset on every Init, so on a reused pooled instance the duration limit counts from this
		// spawn.
		startTime = Time.time;
		
		this.casterId = casterId;
		motions = GetComponentsInChildren<EffectMotion> (true);
		InitMotions ();
		if (playOnAwake) {
			Play ();
		}
	}

	/// <summary>
	/// Initializes every motion. The last one flagged firstMotion becomes current; if none is
	/// flagged, curMotion keeps its previous value.
	/// </summary>
	public void InitMotions ()
	{
		foreach (EffectMotion motion in motions) {
			motion.Init ();
			if (motion.firstMotion) {
				curMotion = motion;
			}
		}
	}
	
	/// <summary>
	/// Name comparison ignores case, and only the first match is played.
	/// </summary>
	public void PlayMotion (string motionName)
	{
		foreach (EffectMotion motion in motions) {
			if (motion.name.ToLower () == motionName.ToLower ()) {
				PlayMotion (motion);

				break;
			}
		}
	}

	protected void PlayMotion (EffectMotion motion)
	{
		// Asking for the motion that is already current does nothing, so it is not restarted.
		if (motion && curMotion == motion)
			return;
		
		if (curMotion)
			curMotion.Stop ();
		
		curMotion = motion;
		curMotion.Play ();
	}
	
	public void Play ()
	{
		foreach (ParticleSystem p in pss) {
			p.Play ();
		}
		
		if (curMotion) {
			curMotion.Play ();
		}
	}
	
	void FixedUpdate ()
	{
		if (curMotion == null) {
			if (autoDestroy) {
				if (syncParticleLife && mainParticle && !mainParticle.IsAlive ()) {
					Despawn (transform);
				} else if (duration > 0 && Time.time - startTime > duration) {
					Despawn (transform);
				}
			}
			return;
		}
		
		// When a motion ends, its successor plays. At the end of the chain the effect either
		// returns to the pool or is reset through InitMotions without calling Play.
		if (!curMotion.IsAlive ()) {
			EffectMotion next = curMotion.GetNextMotion ();
			if (next) {
				PlayMotion (next);
			} else {
				if (autoDestroy)
					Despawn (transform);
				else
					InitMotions ();
			}
			return;
		}

	}		
	
	public EffectMotion CurMotion {
		get { return curMotion; }
	}

	public EffectMotion GetMotion (string motionName)
	{
		// Exact, case-sensitive name match, unlike PlayMotion(string); returns null when no motion
		// matches.
		return System.Array.Find (motions, s => s.name == motionName);
	}
	
}
