// Stand-in for the Unity engine: objects, components, the frame loop and coroutines.
// It holds what the game's scripts call, and what the player (player/) needs to step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		public string name;

		// A deep copy of the original's object and its children; fields that pointed inside the original point inside the copy.
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			Copy(original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
			foreach (var copy in map.Values.OfType<Component>())
				for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (var field in type.GetFields(Fields))
					{
						object value = field.GetValue(copy);
						if (value is Object o && map.ContainsKey(o))
							field.SetValue(copy, map[o]);
					}
			return (T)map[original];
		}

		private static void Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			copy.SetActive(source.activeSelf);
			copy.transform.SetParent(parent, false);
			copy.transform.position = source.transform.position;
			copy.transform.eulerAngles = source.transform.eulerAngles;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var component in source.components.Where(c => !(c is Transform)))
			{
				var clone = (Component)component.MemberwiseClone();
				if (clone is MonoBehaviour behaviour)
					behaviour.started = false;
				copy.components.Add(clone);
				map[component] = clone;
			}
			for (int i = 0; i < source.transform.childCount; i++)
				Copy(source.transform.GetChild(i).gameObject, copy.transform, map);
		}

		// As in Unity, the object goes at the end of the frame.
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component
	{
		public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);
		private readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		// Positions here are world positions only, so worldPositionStays changes nothing.
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			parent?.children.Remove(this);
			parent = newParent;
			parent?.children.Add(this);
		}

		public void SetAsLastSibling()
		{
			parent?.children.Remove(this);
			parent?.children.Add(this);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });

		public static void print(object message) => Debug.Log(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	// The frame loop: a scene that was asked for, Start, Update, coroutines, tweens, then the end of the frame.
	// Time moves only when a frame is stepped.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static double time;
		internal static int frame;
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<string> log = new List<string>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double until;
			public int frame;
		}

		// What the game logged and what the browser, device and audio were asked to do since the last call.
		public static List<string> TakeLog()
		{
			var lines = log.ToList();
			log.Clear();
			return lines;
		}

		internal static void Log(string line) => log.Add(line);

		internal static void Resume(Routine routine)
		{
			if (!routine.body.MoveNext())
				return;
			routine.until = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0) - 1e-6;
			routine.frame = frame;
			routines.Add(routine);
		}

		// Runs one frame; true when a scene waits to load in the next.
		public static bool Step(float deltaTime)
		{
			if (SceneManager.pending >= 0)
			{
				objects.ToList().ForEach(Remove);
				routines.Clear();
				DOTween.tweens.Clear();
				SceneManager.Build();
			}
			frame++;
			time += deltaTime;
			Time.deltaTime = deltaTime;
			var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			// Only Start and Update are called; Awake, OnEnable, OnDisable and LateUpdate never
			// run here, unlike Unity.
			foreach (var behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				if (Call(behaviour, "Start") is IEnumerator routine)
					behaviour.StartCoroutine(routine);
			}
			foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
				Call(behaviour, "Update");
			foreach (var routine in routines.ToList().Where(r => r.owner.gameObject.destroyed || (r.frame < frame && time >= r.until)))
			{
				// The frame waits until the request ends; Unity keeps running frames and resumes
				// the coroutine once the download finishes.
				routines.Remove(routine);
				(routine.body.Current as WWW)?.Wait();
				if (!routine.owner.gameObject.destroyed)
					Resume(routine);
			}
			DOTween.Update(deltaTime);
			doomed.ForEach(Remove);
			doomed.Clear();
			return SceneManager.pending >= 0;
		}

		private static object Call(MonoBehaviour behaviour, string method) =>
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);

		private static void Remove(GameObject gameObject)
		{
			gameObject.destroyed = true;
			gameObject.transform.SetParent(null, false);
			objects.Remove(gameObject);
			while (gameObject.transform.childCount > 0)
				Remove(gameObject.transform.GetChild(0).gameObject);
		}
	}
}
