/*
 * Shows a floating damage number. SetDamage picks the normal or critical label, writes the amount,
 * moves the widget to the target's UI camera position when one is found, and plays its tween;
 * TweenPosition is a separate coroutine that drifts the widget upward.
 */
using UnityEngine;
using System.Collections;

public class DamageDisplay : MonoBehaviour {
	
	public UIWidget panel;
	public UILabel damage;
	public UILabel criticalDamage;
	public bool positionStored = false;
	
	private UITweenAnimator tweenAnimator;
	private UIFollowTarget follower;
	
	private float deltaPosY;
	
	// Use this for initialization
	void Start () {
		tweenAnimator = GetComponent<UITweenAnimator>();
		follower = GetComponent<UIFollowTarget>();
	}
	
	/// <summary>
	/// Start runs once per object, so the components are looked up again whenever the OnSpawned
	/// message arrives.
	/// </summary>
	void OnSpawned() {
		tweenAnimator = GetComponent<UITweenAnimator>();
		follower = GetComponent<UIFollowTarget>();
	}
	
	public void SetDamage( GameObject target, BattleShootInfo shootInfo )
	{
		tweenAnimator = GetComponent<UITweenAnimator>();
		
		if( shootInfo.isCritical )
		{
			damage.gameObject.SetActive(false);
			criticalDamage.gameObject.SetActive(true);
			criticalDamage.text = shootInfo.damageAmount.ToString();
		}
		else
		{
			criticalDamage.gameObject.SetActive(false);
			damage.gameObject.SetActive(true);
			damage.text = shootInfo.damageAmount.ToString();
		}
		Vector3 position;
		bool found = UnitySingletonPersistent<BattleUIManager>.Instance.GetUICameraPosition( target, out position ); 
		// If no position is found, the widget stays wherever it was before.
		if( found )
		{
			transform.position = 	position;
		}
		
        tweenAnimator.Play();
	}
	
	private IEnumerator TweenPosition()
	{
		float duration = 3.0f;
		deltaPosY = 0.0f;
		
		yield return new WaitForSeconds(0.5f);
		
		// After a half-second pause it rises for 3 seconds; with positionStored the step grows
		// each frame, so the rise speeds up, otherwise it moves at a steady 0.4 units per second.
		while( duration > 0.0f )
		{
			if( positionStored )
			{
				deltaPosY += Time.deltaTime * 0.4f;
			}
			else 
			{
				deltaPosY = Time.deltaTime * 0.4f;
			}
			
			
			transform.Translate( 0, deltaPosY, 0);
			
			duration -= Time.deltaTime;
			yield return null;
		}
	}
}
