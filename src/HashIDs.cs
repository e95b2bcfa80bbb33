/*
 * Precomputes Animator hashes once, in the constructor, for the state paths and parameter names
 * used by character animators, so animator calls can pass ints instead of strings.
 */
using UnityEngine;

public class HashIDs : ZalroRio.Singleton<HashIDs> {

	/// <summary>
	/// State hashes are built from layer-qualified names such as "Base Layer.Idle". They only equal
	/// state hashes that include the layer name.
	/// </summary>
	public int idleState;
	public int deathState;
	public int hitState;
	public int aimState;
	public int shootState;
	public int reloadState;
	public int castState;
	public int castingState;
	public int dodgeState;

	
	/// <summary>
	/// Parameter hashes use bare parameter names, with no layer prefix.
	/// </summary>
	public int shootBool;
	public int hitBool;
	
	public int pullingTimeScale;
	public int aimingTimeScale;
	public int arrowLoadedBool;
	
	public int deadSignalBool;
	public int deadBool;

	public int castSignal;
	public int castDuration;
	
	public int state;
	
	public int pullBow;
	
	public int dodge;
	
	public HashIDs ()
	{
		idleState = Animator.StringToHash ("Base Layer.Idle");
		deathState = Animator.StringToHash ("Base Layer.Death");
		// The hit state lives on "Hit Layer", not the base layer.
		hitState = Animator.StringToHash ("Hit Layer.Hit");
		
		aimState = Animator.StringToHash ("Base Layer.Aim");
		shootState = Animator.StringToHash ("Base Layer.Shoot");
		reloadState = Animator.StringToHash ("Base Layer.Reload");
		
		castState = Animator.StringToHash ("Base Layer.Cast");
		castingState = Animator.StringToHash ("Base Layer.Casting");
		
		dodgeState = Animator.StringToHash ("Base Layer.Dodge");
		
		shootBool = Animator.StringToHash ("Shoot");
		hitBool = Animator.StringToHash ("Hit");
		
		deadSignalBool = Animator.StringToHash ("DeadSignal");
		deadBool = Animator.StringToHash ("Dead");
		
		pullingTimeScale = Animator.StringToHash ("PullingTimeScale");
		aimingTimeScale = Animator.StringToHash ("AimingTimeScale");
		
		arrowLoadedBool = Animator.StringToHash ("ArrowLoaded");
		
		castSignal = Animator.StringToHash ("CastSignal");
		castDuration = Animator.StringToHash ("CastDuration");
		
		// "State", "PullBow" and "Dodge" are hashed as plain parameter names.
		state = Animator.StringToHash ("State");
		
		pullBow = Animator.StringToHash ("PullBow");
		
		dodge = Animator.StringToHash ("Dodge");
		
	}
}
