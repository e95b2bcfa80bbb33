/*
 * Holds a character's health, shield and mana pools and its level-scaled stats. It applies damage
 * and healing and announces each change through notifications. The pooling spawn callback resets
 * every pool to full and creates fresh stats. FixedUpdate then refills mana over time, scaled by
 * the speed stat. TakeDamage and AddHealth post their events both to the shared default center and
 * to this object's own NotificationCenter; the health-changed event carries this component so
 * health bars can read its ratios.
 */
using UnityEngine;

public class CharacterStats : MonoBehaviour
{
	/// <summary>
	/// 로그인한 플레이어의 고유 인덱스.
	/// </summary>
	[HideInInspector]
	public long playerIdx;
	/// <summary>
	/// 유저 데이터의 인덱스.
	/// </summary>
	[HideInInspector]
	public int userIndex;

	[HideInInspector]
	public string nickName;
	[HideInInspector]
	public int level;
	[HideInInspector]
	public int gold;
	
	[HideInInspector]
	public BodyType bodyType;
	
	[HideInInspector]
	public int maxHealth;
	[HideInInspector]
	public int curHealth;
	
	[HideInInspector]
	public int maxShield;
	[HideInInspector]
	public int curShield;
	
	[HideInInspector]
	public float maxMana;
	[HideInInspector]
	public float curMana;
	[HideInInspector]
	public float incMana;
	
	[HideInInspector]
	public BaseStat attack;
	[HideInInspector]
	public BaseStat heal;
	[HideInInspector]
	public BaseStat criticalHitRate;
	[HideInInspector]
	public BaseStat speedFactor;
	
	/// <summary>
	/// Negative values clamp to zero, and 100 maps to 1.0. The fresh BaseStat made at spawn gives 0
	/// until its values are raised, which also scales mana refill and GameCharacter's animation
	/// speed.
	/// </summary>
	public float speedFactorFloat { get { return speedFactor.AdjustedValue() < 0 ? 0f : speedFactor.AdjustedValue() * 0.01f; } } 
	
	private NotificationCenter _notifier;
	/// <summary>
	/// The component is created on first use, which keeps OnSpawned's observer registration from
	/// needing a prebuilt NotificationCenter.
	/// </summary>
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
	
	// For the Pooling System
	void OnSpawned()
	{
		// Pooled objects come back with old values, so every pool is reset to 1000 and the stats
		// are rebuilt on each spawn.
		curHealth = maxHealth = 1000;
		curShield = maxShield = 1000;
		curMana = maxMana = 1000;
		incMana = 100;
		criticalHitRate = new BaseStat();
		attack = new BaseStat();
		heal = new BaseStat();
		speedFactor = new BaseStat();
		
		// The names match the Notification handlers on this object, such as GameCharacter's
		// OnTakeDamage and OnDie.
		notifier.AddObserver(gameObject, GameMonoMessage.OnDie.ToString());
		notifier.AddObserver(gameObject, GameMonoMessage.OnTakeDamage.ToString());
		notifier.AddObserver(gameObject, GameMonoMessage.OnHealthRecovered.ToString());
	}
	
	void FixedUpdate()
	{
		if(maxMana > 0 && IsAlive()) {
			// With incMana 100, a fixed step of 0.02 s and a speed factor of 1, mana rises by 2
			// per step, or 100 per second, and stops at maxMana.
			curMana = Mathf.Clamp(curMana + (incMana * Time.fixedDeltaTime * speedFactorFloat), 0, maxMana);
		}
	}
	
	private void Kill()
	{
		// Health and shield are zeroed directly, without the clamping or notifications that
		// TakeDamage performs.
		curHealth = 0;
		curShield = 0;
		
		// 이펙트가 즉각 삭제되는 것에 대한 대처로 추가 !
		SendMessage(GameMonoMessage.OnDie.ToString());
	}
	
	void TakeDamage(BattleShootInfo damageInfo)
	{
		// Health
		if(curHealth > 0) {
			// Damage only lands while health is above zero, and the clamp keeps the result between
			// 0 and maxHealth: 300 damage on 200 health leaves 0.
			curHealth -= damageInfo.damageAmount;
			curHealth = Mathf.Clamp(curHealth, 0, maxHealth);
		}
		// Shield
		if(curShield > 0) {
			curShield -= damageInfo.subDamageShield;
			curShield = Mathf.Clamp(curShield, 0, maxShield);	
		}
		
		// 정적으로 호출.
		NotificationCenter.DefaultCenter().PostNotification(gameObject, GameMonoMessage.OnTakeDamage.ToString(), damageInfo);
		// The damage info goes to observers of this character's own notifier, while the
		// health-changed event passes this component so listeners can compute bar ratios.
		notifier.PostNotification(gameObject, GameMonoMessage.OnTakeDamage.ToString(), damageInfo);
		notifier.PostNotification(gameObject, GameMonoMessage.OnHealthChanged.ToString(), this);
		
		// Death is reported on both the character's notifier and the default center once health
		// reaches zero.
		if(curHealth <= 0) {
			notifier.PostNotification(gameObject, GameMonoMessage.OnDie.ToString());
			NotificationCenter.DefaultCenter().PostNotification(gameObject, GameMonoMessage.OnDie.ToString());
		}
	}
	
	void AddHealth(BattleShootInfo damageInfo)
	{
		// Health
		if(curHealth > 0) {
			// Healing only applies while health is above zero, so a character at 0 health is not
			// revived here; shield refills likewise need some shield left.
			curHealth += damageInfo.damageAmount;
			curHealth = Mathf.Clamp(curHealth, 0, maxHealth);
		}
		// Shield
		if(curShield > 0) {
			curShield += damageInfo.subDamageShield;
			curShield = Mathf.Clamp(curShield, 0, maxShield);	
		}
		
		// 정적으로 호출.
		NotificationCenter.DefaultCenter().PostNotification(gameObject, GameMonoMessage.OnHealthRecovered.ToString(), damageInfo);
		notifier.PostNotification(gameObject, GameMonoMessage.OnHealthRecovered.ToString(), damageInfo);
		notifier.PostNotification(gameObject, GameMonoMessage.OnHealthChanged.ToString(), this);
	}

	public bool IsAlive()
	{
		return curHealth > 0;
	}

	override public string ToString()
	{
		// The format indices are out of order on purpose, so nick and userIndex come first, then
		// health as current/max.
		return string.Format("[PlayerStats] nick={2}, userIndex={3}, health={0}/{1}", curHealth, maxHealth, nickName, userIndex);
	}
}
