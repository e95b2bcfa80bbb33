/*
 * Shows health with two sliders. Setting sliderValue moves the main bar at once and restarts a
 * coroutine that, after startDelay, drains the trailing AnimationBar down to it.
 */
using UnityEngine;
using System.Collections;


public class UIHealthBar : MonoBehaviour {
	UISlider _healthSlider;
	UISlider _animationSlider;
	
	float oldValue;
	
	public float startDelay = 0.05f;
	/// <summary>
	/// Drain rate in slider units per second. At 2, a drop from 1 to 0.2 takes 0.4 seconds after
	/// the delay.
	/// </summary>
	float backDecSpeed = 2f;
	public UISlider healthSlider {
		get {
			if (_healthSlider == null) {
				// Found lazily by child name and cached after the first lookup.
				_healthSlider = transform.Find("Bar").GetComponent<UISlider>();
			}
			return _healthSlider;
		}
	}
	
	public UISlider animationSlider {
		get {
			if (_animationSlider == null) {
				_animationSlider = transform.Find("AnimationBar").GetComponent<UISlider>();
			}
			return _animationSlider;
		}
	}

	void Start()
	{
		Init ();
	}
	
	void OnSpawned()
	{
		Init ();
	}
	
	void Init()
	{
		
	}


	public float sliderValue
	{		
		get
		{
			return healthSlider.value;

		}
		set
		{
			healthSlider.value = value;
			if (animationSlider) {
				// Restarting by name cancels any drain in progress, so the delay starts again from
				// the latest change.
				StopCoroutine("animationUpdate");
				StartCoroutine("animationUpdate");
			}
			
			//start coroutine
		}
	}
	
	IEnumerator animationUpdate () {
		yield return new WaitForSeconds(startDelay);

		while (true) {
			// On a heal, the trailing bar snaps up after the delay instead of animating.
			if (animationSlider.value <= healthSlider.value)
			{
				animationSlider.value = healthSlider.value;
				break;
			}
			else
			{
				animationSlider.value -= Time.deltaTime * backDecSpeed;
			}
				
			yield return null;
		}
	}	
	
}
