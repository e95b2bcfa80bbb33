using UnityEngine;

/// <summary>
/// One step of an effect's motion chain: it plays for its duration, then the effect moves on to
/// nextMotion.
/// </summary>
public class EffectMotion : MonoBehaviour
{
	public bool firstMotion;
	public float duration = 1f;
	public EffectMotion nextMotion;

	private bool playing;
	private float startTime;

	public void Init()
	{
		playing = false;
	}

	public void Play()
	{
		playing = true;
		startTime = Time.time;
	}

	public void Stop()
	{
		playing = false;
	}

	public bool IsAlive()
	{
		return playing && Time.time - startTime < duration;
	}

	public EffectMotion GetNextMotion()
	{
		return nextMotion;
	}
}
