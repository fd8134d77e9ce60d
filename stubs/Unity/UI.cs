// Stand-in for Unity's UI (UnityEngine.UI), its events and scene manager.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private readonly List<Action> listeners = new List<Action>();

		public void AddListener(Action listener) => listeners.Add(listener);

		public void Invoke() => listeners.ToList().ForEach(l => l());
	}

	public class UnityEvent<T>
	{
		private readonly List<Action<T>> listeners = new List<Action<T>>();

		public void AddListener(Action<T> listener) => listeners.Add(listener);

		public void Invoke(T value) => listeners.ToList().ForEach(l => l(value));
	}
}

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public readonly UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Component
	{
		public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		private bool value;

		// As Unity's, onValueChanged fires only when the value changes.
		public bool isOn
		{
			get { return value; }
			set
			{
				if (this.value == value)
					return;
				this.value = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Text : Component
	{
		public string text = "";
		public Color color;
	}

	public class Image : Component
	{
		public Sprite sprite;

		// Placeholders have no pixel size to take.
		public void SetNativeSize()
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	// Scenes are registered by the player in build order; a load takes effect when the next frame begins.
	public static class SceneManager
	{
		private static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
		private static int active = -1;
		internal static int pending = -1;

		public static void Add(string name, Action build) => scenes.Add((name, build));

		public static void LoadScene(int index) => pending = index;

		/// <summary>
		/// An unregistered name sets pending to -1, so the next Build throws here; Unity logs an
		/// error and loads nothing instead.
		/// </summary>
		public static void LoadScene(string name) => pending = scenes.FindIndex(s => s.name == name);

		public static Scene GetActiveScene() => new Scene { name = scenes[active].name };

		internal static void Build()
		{
			active = pending;
			pending = -1;
			scenes[active].build();
		}
	}
}
