using UnityEngine;

[ExecuteInEditMode()]
[AddComponentMenu("Image Effects/Color Adjustments/Sepia Tone")]
public class SepiaToneEffect : ImageEffectBase
{
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// Passes source to destination through the base class material in one blit.
		Graphics.Blit (source, destination, material);
	}
}
