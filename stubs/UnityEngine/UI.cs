// Plain stand-in for the Unity engine's UI, not Unity: with only the members that the game's scripts and the start call.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// The scene's event system: the last one made is current.
	/// </summary>
	public class EventSystem : Component
	{
		public static EventSystem current;

		public EventSystem()
		{
			current = this;
		}

		public GameObject currentSelectedGameObject { get; private set; }

		/// <summary>
		/// Selects the object, as a click does before the button's onClick runs.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			// Only stores it; Unity also sends select events.
			currentSelectedGameObject = selected;
		}
	}
}
