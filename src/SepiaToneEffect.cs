using UnityEngine;

[AddComponentMenu("Image Effects/Color Adjustments/Sepia Tone")]
[ExecuteInEditMode]
public class SepiaToneEffect : ImageEffectBase
{
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// ExecuteInEditMode means this also runs in the editor's camera view.
		Graphics.Blit (source, destination, material);
	}
}
