// Stand-in for Unity's engine (UnityEngine, UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): canvases, UI graphics and buttons as plain state.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Components only hold state, so nothing here renders or routes input: onClick runs only
	/// through Invoke, and SetSelectedGameObject sends no select or deselect events, unlike Unity.
	/// </summary>
	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		float alphaValue = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;

		public float alpha
		{
			get { return alphaValue; }
			set { alphaValue = Mathf.Clamp01(value); }
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class GraphicRaycaster : Behaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		GameObject selected;

		public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
	}

	public class StandaloneInputModule : Behaviour
	{
		public bool allowActivationOnMobileDevice;
	}

	public class TouchInputModule : Behaviour
	{
		public bool allowActivationOnStandalone;
	}
}
