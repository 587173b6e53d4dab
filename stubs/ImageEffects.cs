// A small replacement for the two Standard Assets image-effect helpers that the effects in src/
// derive from and call; not the Standard Assets code. Compiled with the game's scripts.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material madeMaterial;

	/// <summary>
	/// Made once from the shader.
	/// </summary>
	protected Material material
	{
		get
		{
			if (madeMaterial == null)
				madeMaterial = new Material(shader);
			return madeMaterial;
		}
	}
}

public class ImageEffects
{
	/// <summary>
	/// Hands angle, center and radius to the material and draws through it.
	/// </summary>
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetFloat("_Angle", angle);
		material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
		Graphics.Blit(source, destination, material);
	}
}
