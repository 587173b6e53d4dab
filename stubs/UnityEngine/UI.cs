// A stand-in for Unity's UI, not Unity: images, texts, buttons and canvas groups keep their state.
using System;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		float fill = 1;
		public bool fillClockwise = true;

		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp(value, 0, 1); }
		}
	}

	public class Text : Graphic
	{
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class Button : Behaviour
	{
		public Graphic targetGraphic;
		/// <summary>
		/// Set by the host, as the scene wires it.
		/// </summary>
		public Action onClick;

		/// <summary>
		/// A click runs onClick only while no canvas group on or above it blocks it.
		/// </summary>
		void OnMouseUp()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !(group.interactable && group.blocksRaycasts))
					return;
			}
			onClick?.Invoke();
		}
	}
}
