/*
 * Camera image effect that passes its angle, center and radius to a shared distortion routine with
 * the base class material.
 */
using UnityEngine;

/// <summary>
/// ExecuteInEditMode lets the effect render in the editor outside Play mode.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Displacement/Twirl")]
public class TwirlEffect : ImageEffectBase
{
	public Vector2 radius = new Vector2(.3f, .3f);
	public float angle = 50f;
	public Vector2 center = new Vector2(.5f, .5f);

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination){
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
