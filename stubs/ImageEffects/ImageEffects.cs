// Stand-in for Unity's standard-assets image effects (ImageEffectBase, ImageEffects): a renderer
// stand-in that sets the material's values and blits. Written from the game's calls; see README.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_Material;

	protected virtual void Start()
	{
		if (shader == null || !shader.isSupported) enabled = false;
	}

	protected Material material
	{
		get
		{
			if (m_Material == null) m_Material = new Material(shader);
			return m_Material;
		}
	}

	protected virtual void OnDisable()
	{
		if (m_Material) DestroyImmediate(m_Material);
	}
}

public static class ImageEffects
{
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
		material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
		Graphics.Blit(source, destination, material);
	}
}
