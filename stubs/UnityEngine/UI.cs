// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems): images, texts and
// scroll views keep what the scripts set; the host's event system is the host itself, which
// selects a card with SetSelectedGameObject and calls OnPointerDown.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		Sprite shownOverride;

		/// <summary>The sprite set here, or else the image's own sprite, as the engine reads it.</summary>
		public Sprite overrideSprite
		{
			get { return shownOverride != null ? shownOverride : sprite; }
			set { shownOverride = value; }
		}
		public float fillAmount = 1;
		public bool raycastTarget = true;
	}

	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class ScrollRect : Behaviour { }

	public class Selectable : Behaviour
	{
		/// <summary>The enabled selectables on active objects.</summary>
		public static List<Selectable> allSelectables
		{
			get
			{
				List<Selectable> found = new List<Selectable>();
				foreach (GameObject root in Host.roots.ToArray()) {
					foreach (Selectable selectable in root.GetComponentsInChildren<Selectable>()) {
						if (selectable.enabled && selectable.gameObject.activeInHierarchy) {
							found.Add(selectable);
						}
					}
				}
				return found;
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected)
		{
			currentSelectedGameObject = selected;
		}
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
