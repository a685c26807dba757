// Stand-in for the Unity engine's UI: Text, Image, Slider, Button, Dropdown, InputField and the
// events the host wires to them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}

	public class UnityEvent<T>
	{
		readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
		public void AddListener(UnityAction<T> call) => listeners.Add(call);
		public void Invoke(T arg) { foreach (var l in listeners.ToArray()) l(arg); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = new Color(1, 1, 1);
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Slider : Behaviour
	{
		float current;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		public float value
		{
			get => current;
			set
			{
				// This stub always clamps to 0..1; Unity's Slider clamps to its minValue and
				// maxValue, which default to 0 and 1.
				float v = Mathf.Clamp(value, 0, 1);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Dropdown : Behaviour
	{
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}

		int current;
		public List<OptionData> options = new List<OptionData>();
		public UnityEvent<int> onValueChanged = new UnityEvent<int>();
		public int value
		{
			get => current;
			set
			{
				int v = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}
