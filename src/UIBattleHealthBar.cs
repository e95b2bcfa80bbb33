/*
 * Keeps a character's health and shield sliders in step with CharacterStats notifications. The
 * slider components are found by child name on first use and then cached. The health slider is
 * reset to full on start and on each pool spawn, and the bar returns itself to the pool on death
 * unless told not to.
 */
using UnityEngine;

public class UIBattleHealthBar : MonoBehaviour
{
	// プールから新規に生成された時はStart()が呼ばれず、デスポーンもおきないため、
	// ItemHealthBarを使いまわすオブジェクトに対してはdontDestroyOnDieをtrueにしておく
	[HideInInspector]
	public bool dontDestroyOnDie;
	
	
	private UIHealthBar _healthBar;
	private UIHealthBar _shieldBar;
	public UIHealthBar healthBar {
		get {
			// The lookup repeats on every access until a child named HealthBar exists, and then
			// the component is cached.
			if(_healthBar == null
			   && gameObject.transform.Find("HealthBar")) {
				_healthBar = gameObject.transform.Find("HealthBar").GetComponent<UIHealthBar>();
			}
			return _healthBar;
		}
	}
	public UIHealthBar shieldBar {
		get {
			if(_shieldBar == null
			   && gameObject.transform.Find("ShieldBar")) {
				_shieldBar = gameObject.transform.Find("ShieldBar").GetComponent<UIHealthBar>();
			}
			return _shieldBar;
		}
	}
	
	void Start()
	{
		Init();
	}
	
	void OnSpawned()
	{
		Init();
	}
	
	private void Init()
	{
		// Only the health slider is reset here; the shield slider keeps its value until the next
		// health change.
		if(healthBar != null)
			healthBar.sliderValue = 1f;
	}
	
	public void OnDie(Notification notification)
	{
		if(!dontDestroyOnDie)
			UnitySingletonPersistent<Pools>.Instance.Despawn(transform);
	}

	private void OnHealthChanged(Notification notification)
	{
		CharacterStats stats = notification.data as CharacterStats;
		if(stats == null) { return; }
		
		if(healthBar != null) {
			// Each slider shows current over max: 250 of 1000 health gives 0.25, and a max of 0
			// gives an empty bar instead of dividing by zero.
			healthBar.sliderValue = stats.maxHealth > 0 ? (float)stats.curHealth / (float)stats.maxHealth : 0;
		}
		if(shieldBar != null) {
			shieldBar.sliderValue = stats.maxShield > 0 ? (float)stats.curShield / (float)stats.maxShield : 0;
		}
	}
}
