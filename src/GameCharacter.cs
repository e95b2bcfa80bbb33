/*
 * Drives one pooled battle character. It wires its stats, motor, controller, skills and model at
 * Init, and registers itself with CharacterManager. Behaviour runs as coroutines named after a
 * State value with an _EnterState suffix. Most of them end by setting currentState, which moves
 * between Idle, Walk, Cast, Hit and Dead. Damage and death arrive as notifications from
 * CharacterStats. Skills spend mana in CastSkill and are queued when they need an animation, then
 * cast at the animation's casting point. Targets are looked up nearest-first through
 * CharacterManager and cached in targetInfo.
 */
using UnityEngine;
using System; //for Enum
using System.Collections;
using System.Collections.Generic;
using ZalroRio;

[RequireComponent (typeof (WeaponManager))]
[RequireComponent (typeof (GameObjectPoints))]
[RequireComponent (typeof (CharacterStats))]
public class GameCharacter : WorldObject, ITeamable, ISkillCaster
{
	// 캐릭터 현재 스테이트
	public enum State
	{
		/// <summary>
		/// The numbers are not contiguous, so code must use the names rather than assume
		/// consecutive values.
		/// </summary>
		Spawn		= 0,
		
		Dead		= 2,
		Hit			= 3,
		Attack		= 4,
		Cast		= 5,
		
		Dodge		= 10,
		Idle		= 11,
		Walk		= 14,
		KnockBack		= 15,
	}
	
	[HideInInspector]
	public CharacterBaseData _baseData;
	[HideInInspector]
	public Magics magics;
	[HideInInspector]
	private Skills _skills;
	[HideInInspector]
	public GameItem loadedBulletItem;
	
	public WeaponManager weaponManager;
	public LayerMask hitLayer;
	
	private Transform characterSpine;
	
	public Vector3 facingDirection;
	
	HashIDs hashIds;
	
	/// <summary>
	/// A FIFO of skills waiting for their animation, filled by CastSkill and drained by
	/// Cast_EnterState.
	/// </summary>
	private List<Skill> pendingSkills;
	
	[HideInInspector]
	public CharacterStats stats;
	[HideInInspector]
	public bool isPlayer;

	private bool isFullZoom;
	public AudioSource fullZoomSound;
	public AudioSource hitSound;		// 캐릭터가 맞는 사운드.
	public AudioSource dieSound;		// 캐릭터 죽을 때 사운드.
	public AudioSource cardSound;		// 마법 카드 사운드.
	public AudioSource runSound;		// 달릴 때 사운드.
	
	private TriggerEventListener triggerListener;
	
	private GameCharacterController _charController;
	
	AnimationState vehicleHitheadAniState;
	AnimationState charHitHeadAniState;

	AnimationState charHitBodyAniState;
	AnimationState vehicleHitBodyAniState;
	
	BattleShootInfo lastShootInfo;
	
	[HideInInspector]
	public float sight = 30;
	
	/// <summary>
	/// One target slot is shared by the enemy and alliance getters, so calling one can replace the
	/// other's cached target.
	/// </summary>
	[HideInInspector]
	public TargetInfo targetInfo;
	[HideInInspector]
	public float tempDistance;		// 유닛마다 랜덤으로 잡은 거리  temp값임
	
	[HideInInspector]
	public CMotor motor;
	
	private NotificationCenter _notifier;
	public NotificationCenter notifier {
		get {
			if(_notifier == null) {
				_notifier = GetComponent<NotificationCenter>();
				if(_notifier == null) {
					_notifier = gameObject.AddComponent<NotificationCenter>();
				}
			}
			return _notifier;
		}
	}
	
	private AnimationController _animController;
	public AnimationController animController {
		get { 
			if(_animController == null) {
				_animController = GetComponentInChildren<AnimationController>();
			}
			return _animController; 
		}
	}
	
	public static GameCharacter Spawn(string assetName, string assetUrl)
	{
		Transform trans = UnitySingletonPersistent<Pools>.Instance.Spawn(assetName, assetUrl);
		// The pooled transform is detached from any pool parent so it lives at the scene root.
		trans.parent = null;
		GameCharacter character = trans.GetComponent<GameCharacter>();
		
		return character;
	}
	
	public static void Despawn(GameCharacter character)
	{
		UnitySingletonPersistent<Pools>.Instance.Despawn(character.transform);
	}

	public static bool IsDead(GameCharacter character)
	{
		// A null or destroyed reference counts as dead, so callers can test stale targets without
		// a separate null check.
		return character == null || character.IsDead();
	}

	public static bool IsRange(GameCharacter a, GameCharacter b, float distance)
	{
		// Comparing squared values avoids a square root: with distance 3, any squared separation
		// up to 9 is in range.
		return (b.transform.position - a.transform.position).sqrMagnitude <= distance * distance; // 제곱근 대신에 가까운 최적화
	}

	public static float SqrDistance(GameCharacter a, GameCharacter b)
	{ 
		return (b.transform.position - a.transform.position).sqrMagnitude;
	}
	
	public static GameCharacter GetOwnerUpwards(Transform my)
	{
		// The search starts at the parent, so a character on `my` itself is not returned; null
		// comes back when no ancestor has one.
		Transform parent = my.parent;
		GameCharacter character = null;
		while(parent) {
			character = parent.GetComponent<GameCharacter>();	
			if(character != null)
				return character;
			parent = parent.parent;
		}
		
		return null;
	}
	
	protected override void Init()
	{
		base.Init();
		
		// 컴포넌트 관련
		hashIds = Singleton<HashIDs>.Instance;
		attachedPoints = GetComponent<GameObjectPoints>();
		
		stats = GetComponent<CharacterStats>();
		magics = gameObject.GetComponentInChildren<Magics>();
		
		weaponManager = gameObject.GetComponentInChildren<WeaponManager>();
		
		triggerListener = TriggerEventListener.Get(gameObject);
		
		pendingSkills = new List<Skill>();
		
		motor = GetComponent<CMotor>();
		
		// stats must be assigned before this, because the charController setter copies stats into
		// the controller.
		charController = GetComponent<GameCharacterController>();
		
		currentState = State.Idle;
		
		// Every Init registers the character, and Destroy removes it, which keeps the
		// CharacterManager list in step with spawns.
		UnitySingletonPersistent<CharacterManager>.Instance.Add(this);
	}
	
	protected override void Destroy()
	{
		UnitySingletonPersistent<CharacterManager>.Instance.Remove(this);
		CDebug.Log("[GameCharacter] {0} Despawned", baseData.Name);
		
		magics.RemoveAll();
		
		// The model is parented under this character by the Shape setter, so it is detached first
		// and then returned to the pool on its own.
		charShape.transform.parent = null;
		UnitySingletonPersistent<Pools>.Instance.Despawn(Shape);
		
		base.Destroy();
	}
	
	public void OnTakeDamage(Notification notification)
	{
		// Called from CharacterStats.cs 
		BattleShootInfo shootInfo = notification.data as BattleShootInfo;
		lastShootInfo = shootInfo;
		// The hit is always stored, but only a critical hit switches to the Hit state.
		if(shootInfo.isCritical) {
			currentState = State.Hit;
		}
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	private void FixedUpdate()
	{
		if(animController != null && animController.anim != null) {
			// Animation speed follows the speed stat each fixed step, so a factor of 0 freezes the
			// animation.
			animController.anim.speed = stats.speedFactorFloat;
		}
	}
	
	private void OnDie(Notification notification)
	{
		// The sender check makes the character react only to its own death.
		if(notification.sender == gameObject) {
			CDebug.Log("[GameCharacter] {0} OnDie.", baseData.Name);
			currentState = State.Dead;
		}
	}
	
	private IEnumerator Spawn_EnterState()
	{
		yield return null;
	}
	
	private IEnumerator Idle_EnterState()
	{
		animController.Play(AnimationController.IdleAnimation);
		
		yield return null;
		
		// Idle and Walk poll the motor each frame and hand off to each other whenever motor.stop
		// changes.
		while(true) {
			if(motor && !motor.stop) {
				currentState = State.Walk;
			}
			yield return null;
		}
	}
	
	private IEnumerator Walk_EnterState()
	{
		animController.Play(AnimationController.WalkAnimation);

		yield return null;

		while(true) {
			if(motor && motor.stop) {
				CDebug.Log("[GameCharacter] {0} Idle state chagned.", baseData.Name);
				currentState = State.Idle;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// The head of the pending queue, or null when it is empty.
	/// </summary>
	public Skill curPendingSkill { get { return pendingSkills.Count > 0 ? pendingSkills[0] : null; } }
	/// <summary>
	/// Skills are handled one at a time. The coroutine plays one of the skill's animations at
	/// random, casts when the normalized time reaches aniCastingPoint (0.5 casts halfway), and
	/// waits for the animation to finish before taking the next. Skills queued meanwhile are picked
	/// up by the same loop, and an empty queue returns the character to Idle.
	/// </summary>
	IEnumerator Cast_EnterState()
	{
		while(pendingSkills.Count > 0) {
			string[] animationNames = StringUtil.ParseNames(curPendingSkill.BaseData.needAnimations);

			animController.Play(animationNames[UnityEngine.Random.Range(0, animationNames.Length)]);

			yield return null;
			 
			while(curPendingSkill != null)
			{
				if(animController.normalizedTime >= curPendingSkill.BaseData.aniCastingPoint) {
					// SECOND(TIME): 스킬 캐스팅 
					curPendingSkill.Cast();
					pendingSkills.Remove(curPendingSkill);
					break;
				}
				
				yield return null;
			}

			
			// LAST
			// 액션이 모두 끝나면 다음 차례의 스킬을 캐스팅
			while(animController.IsPlaying()) {
				yield return null;
			}
		}
		
		currentState = State.Idle;
	}
	
	
	private IEnumerator Hit_EnterState()
	{
		if(lastShootInfo == null) {
			Return();
		}
		
		animController.Play(AnimationController.HitAnimation);
		
		yield return new WaitForSeconds(0.4f);
		
		currentState = State.Idle;
	}
	
	IEnumerator Dead_EnterState()
	{
		CDebug.Log("[GameCharacter] {0} Dead_EnterState.", baseData.Name);
		// Play dead animation
		animController.Play(AnimationController.DeathAnimation);
		
		// Non-player bodies wait 2 s, sink under the gravity y rate until they are at or below y =
		// 0, and then go back to the pool; player bodies stay.
		if(!isPlayer) {
			yield return new WaitForSeconds(2);
			
			while(transform.position.y > 0) {
				transform.Translate(0, Physics.gravity.y * Time.deltaTime, 0);
				yield return null;
			}
			
			GameCharacter.Despawn(this);
		}
		yield return null;
	}
	
	IEnumerator KnockBack_EnterState()
	{
		float time = 0;
		// The character is pushed backwards at 5 units per second for about 0.2 s, which is
		// roughly one unit.
		while(time <= 0.2f) {
			transform.position += transform.forward * -5 * Time.deltaTime;
			time += Time.deltaTime;
			
			yield return null;
		}
		
		Return();
	}

	public bool IsCanSpellTarget()
	{
		return true;
	}
	
	public void UseSkill(long skillId)
	{
		CDebug.Log("GameCharacter: [UseSkill: itemId={0}]", skillId.ToString());
		// Unknown ids find no skill and are ignored.
		Skill skill = skills.Find(skillId);
		if(skill) {
			CastSkill(skill);
		}
	}

	public Skills skills {
		// 첫번째 null 검사에서 실패할 경우 명시적으로 자식에서 검색을 시도
		get {
			// The child lookup runs only while the cache is empty, and the assertion flags a
			// missing Skills component.
			if(_skills == null) {
				_skills = gameObject.GetComponentInChildren<Skills>();
				CDebug.Assert(_skills, "'skills' cannot be null.");
			}
			return _skills;
		}
	}
	
	public void CastSkill(Skill skill)
	{
		if(skill == null) {
			return;
		}
		
		skill.caster = this;
		GameSkillData skillData = skill.BaseData;
		
		// 마나부족.
		if((int)stats.curMana < skillData.manaCost) {
			return;
		}
		// 마나가 모자르지않으면 마나량 소비.
		stats.curMana -= skillData.manaCost;
		
		
		// 마법(캐스팅)이 애니메이션을 재생하지 않는 경우: 즉시 사용.
		if(skill.IsAnimationEnabled() == false) {
			skill.Cast();
		}
		// 캐스팅이 애니메이션을 재생하는 경우.
		else {
			pendingSkills.Add(skill);
			
			// The state is only set when it is not already Cast, so a running cast loop simply
			// takes the new skill from the queue.
			if((State)currentState != State.Cast) currentState = State.Cast;
		}
	}
	
	public virtual void AddWeapon(Weapon weapon)
	{
		// Each weapon takes this model's arrow attach point, so the model and its points must be
		// set before weapons are added.
		weapon.arrowTransformReference = attachedPoints.GetPoint(AttachPoint.arrow);
		weaponManager.Add(weapon);
	}
	
	public bool IsAlive()
	{
		return stats.IsAlive(); 
	}
	
	public bool IsDead()
	{
		return !stats.IsAlive();
	}

	override public string ToString()
	{
		return string.Format("[GameCharacter: name={0}, stats={1}]", baseData.Name, stats != null ? stats.ToString() : string.Empty);
	}
	
	public GameCharacter GetMainTarget()
	{
		// Both target getters share targetInfo.target, which is replaced when null, dead or on the
		// other getter's side, so an earlier living target of the right side is kept.
		if(targetInfo.target == null || targetInfo.target.IsDead() || targetInfo.target.GetTeamFlag() == GetTeamFlag()) {
			targetInfo.target = UnitySingletonPersistent<CharacterManager>.Instance.FindNearestCharacter(this, TargetType.Enemy);
		}
		
		return targetInfo.target;
	}
	
	public GameCharacter GetAllianceTarget()
	{
		if(targetInfo.target == null || targetInfo.target.IsDead() || targetInfo.target.GetTeamFlag() != GetTeamFlag()) {
			targetInfo.target = UnitySingletonPersistent<CharacterManager>.Instance.FindNearestCharacter(this, TargetType.Alliance);
		}
		
		return targetInfo.target;
	}

	public Transform Shape { 
		get {
			return charShape;
		}
		set {
			charShape = value;
			// Assigning null only clears the reference. A real model is snapped to this transform,
			// and the attach points are rebuilt from it.
			if(charShape) {
				charShape.parent = transform;
				charShape.localPosition = Vector3.zero;
				charShape.localRotation = Quaternion.identity;

				attachedPoints.UpdateData();
			}
		}
	}
	
	public GameCharacterController charController
	{
		get {
			return _charController;
		}
		set {
			_charController = value;
			// The controller gets its character and stats references before OnCharacterAttached is
			// sent, so that hook can use them; the message is optional for receivers.
			if(_charController != null) {
				_charController.character = this;
				_charController.stats = stats;
				_charController.SendMessage("OnCharacterAttached", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public CharacterBaseData baseData { 
		get { return _baseData; } 
		set { 
			_baseData = value;
			// motor must already be set by Init, since the setter copies moveSpeed into it or
			// zeroes its speed when the data is null.
			if(_baseData != null) {
				motor.baseSpeed = _baseData.moveSpeed;
			}
			else {
				motor.speed = 0;
			}
		}
	}
}
