using UnityEngine;

/// <summary>
/// Plays a character's animator states by name and tells how far the playing one has gone.
/// </summary>
public class AnimationController : MonoBehaviour
{
	public static readonly string IdleAnimation = "Idle";
	public static readonly string WalkAnimation = "Walk";
	public static readonly string HitAnimation = "Hit";
	public static readonly string DeathAnimation = "Death";

	public Animator anim;

	void Awake()
	{
		if (anim == null)
			anim = GetComponent<Animator>();
	}

	public void Play(string animationName)
	{
		anim.Play(animationName);
	}

	/// <summary>
	/// 0 when the playing state starts, 1 at its end.
	/// </summary>
	public float normalizedTime
	{
		get { return anim.GetCurrentAnimatorStateInfo(0).normalizedTime; }
	}

	public bool IsPlaying()
	{
		return normalizedTime < 1f;
	}
}
