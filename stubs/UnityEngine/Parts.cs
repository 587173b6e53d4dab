// A stand-in for the Unity engine, not Unity: camera, lights, renderers, materials, textures and
// particles. Nothing is drawn: each part keeps the state that the host shows.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Read by the host: what the last render went through.
		/// </summary>
		public RenderTexture lastRender;

		public static Camera main
		{
			get { return (Camera)Engine.components.Find(c => c is Camera && c.gameObject.tag == "MainCamera" && Engine.Live(c)); }
		}

		/// <summary>
		/// Orthographic, one world unit per screen unit.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position + transform.right * position.x + transform.up * position.y, transform.forward);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Renderer : Component
	{
		Material own;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public Material material
		{
			get { return own ?? (own = new Material()); }
			set { own = value; }
		}
	}

	public class Shader : Object
	{
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture2D mainTexture;
		public Dictionary<string, object> values = new Dictionary<string, object>();

		public Material()
		{
			name = "Default";
		}

		public Material(Shader shader)
		{
			name = shader.name;
		}

		public void SetFloat(string propertyName, float value)
		{
			values[propertyName] = value;
		}

		public void SetVector(string propertyName, Vector4 value)
		{
			values[propertyName] = value;
		}

		internal Material Copy()
		{
			Material copy = (Material)MemberwiseClone();
			copy.values = new Dictionary<string, object>(values);
			return copy;
		}
	}

	/// <summary>
	/// An image: the materials that it was drawn through, in turn.
	/// </summary>
	public class RenderTexture : Object
	{
		public List<Material> passes = new List<Material>();
	}

	public static class Graphics
	{
		/// <summary>
		/// Draws nothing: the destination keeps the source and the material.
		/// </summary>
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
		{
			dest.passes = new List<Material>(source.passes) { mat };
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying = true;

		public void Stop(bool withChildren)
		{
			isPlaying = false;
			if (!withChildren)
				return;
			foreach (Transform child in transform.children)
				child.GetComponent<ParticleSystem>()?.Stop(true);
		}
	}
}
