// Stand-in for the Unity engine's UI and event system, not the engine: texts, images, sliders and
// buttons that hold what they show, and the pointer handler interfaces. Written for this project
// from what its scripts call.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Button : Behaviour
	{
		public Action onClick;

		/// <summary>
		/// Runs onClick, only while the Button is enabled and its object active.
		/// </summary>
		public void OnPointerClick (EventSystems.PointerEventData eventData)
		{
			if (isActiveAndEnabled && onClick != null) {
				Engine.safely (onClick, name + " click");
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}
}
