using UnityEngine;
using System.Collections;

/// <summary>
/// The show tween of a panel: Play takes the widgets under this object from transparent to fully
/// shown over duration seconds, in real time so a paused game still shows its menus.
/// </summary>
public class UITweenAnimator : MonoBehaviour
{
	public float duration = 0.3f;

	public void Play()
	{
		StopCoroutine("Tween");
		StartCoroutine("Tween");
	}

	IEnumerator Tween()
	{
		UIRect[] widgets = GetComponentsInChildren<UIRect>();
		for (float t = 0; t < duration; t += Time.unscaledDeltaTime)
		{
			foreach (UIRect widget in widgets)
				widget.alpha = t / duration;
			yield return null;
		}
		foreach (UIRect widget in widgets)
			widget.alpha = 1;
	}
}
