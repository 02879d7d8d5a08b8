// Stand-in for the Unity engine's object model and player loop, not the engine: GameObjects with
// components, the Awake/OnEnable/Start/Update/OnDisable/OnDestroy messages found by reflection,
// coroutines in scaled time, and scene loading through the builders that the host registers.
// Written for this project from what its scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static void Destroy (Object obj)
		{
			if (obj is GameObject gameObject) {
				gameObject.destroy ();
			} else {
				((Component)obj).destroy ();
			}
		}

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.transform.root.gameObject.kept = true;
		}

		/// <summary>
		/// The objects of type T, or the components of type T, on active objects, oldest first.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return GameObject.all.Where (o => o.activeInHierarchy).SelectMany (o => o.components.Prepend<Object> (o)).OfType<T> ().ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal virtual void destroy ()
		{
			destroyed = true;
			gameObject.components.Remove (this);
		}
	}

	public class Behaviour : Component
	{
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();
		bool enabledValue = true;
		bool awoken;
		// OnEnable was sent and OnDisable not yet.
		bool live;
		internal bool started;

		public bool enabled {
			get => enabledValue;
			set {
				enabledValue = value;
				if (value && gameObject.activeInHierarchy) {
					activate ();
				} else if (!value) {
					deactivate ();
				}
			}
		}

		public bool isActiveAndEnabled => live;

		internal void activate ()
		{
			if (!awoken) {
				awoken = true;
				send ("Awake");
			}
			if (!destroyed && enabledValue && !live) {
				live = true;
				send ("OnEnable");
			}
		}

		internal void deactivate ()
		{
			if (live) {
				live = false;
				send ("OnDisable");
			}
		}

		internal override void destroy ()
		{
			if (destroyed) {
				return;
			}
			if (awoken) {
				deactivate ();
				send ("OnDestroy");
			}
			base.destroy ();
		}

		internal void send (string message)
		{
			Type type = GetType ();
			if (!messages.TryGetValue ((type, message), out MethodInfo method)) {
				method = type.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages [(type, message)] = method;
			}
			if (method != null) {
				Engine.safely (() => method.Invoke (this, null), type.Name + "." + message);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine
		{
			public IEnumerator steps;
			public float wait;
		}

		readonly List<Routine> routines = new List<Routine> ();

		/// <summary>
		/// Runs the routine up to its first yield now, and on after each frame's Updates.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Routine r = new Routine { steps = routine };
			if (advance (r)) {
				routines.Add (r);
			}
		}

		bool advance (Routine r)
		{
			bool more = false;
			Engine.safely (() => more = r.steps.MoveNext (), GetType ().Name + " coroutine");
			r.wait = more && r.steps.Current is WaitForSeconds w ? w.seconds : 0;
			return more;
		}

		internal void stepCoroutines ()
		{
			if (destroyed || !gameObject.activeInHierarchy) {
				return;
			}
			foreach (Routine r in routines.ToArray ()) {
				r.wait -= Time.deltaTime;
				if (r.wait <= 0 && !advance (r)) {
					routines.Remove (r);
				}
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class GameObject : Object
	{
		// Every live object, oldest first.
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			all.Add (this);
		}

		public Transform transform { get; }

		public GameObject gameObject => this;

		public bool activeSelf => active;

		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find (string name) => all.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (component is Behaviour behaviour && activeInHierarchy) {
				behaviour.activate ();
			}
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value)
		{
			GameObject[] objects = tree ().ToArray ();
			bool[] before = objects.Select (o => o.activeInHierarchy).ToArray ();
			active = value;
			for (int i = 0; i < objects.Length; i++) {
				if (objects [i].activeInHierarchy != before [i]) {
					foreach (Behaviour b in objects [i].components.OfType<Behaviour> ().ToArray ()) {
						if (value) {
							b.activate ();
						} else {
							b.deactivate ();
						}
					}
				}
			}
		}

		IEnumerable<GameObject> tree ()
		{
			return transform.children.SelectMany (t => t.gameObject.tree ()).Prepend (this);
		}

		internal void destroy ()
		{
			foreach (GameObject o in tree ().Reverse ().ToArray ()) {
				foreach (Component c in o.components.ToArray ()) {
					c.destroy ();
				}
				o.destroyed = true;
				all.Remove (o);
			}
			transform.SetParent (null);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;

		public Transform parent { get; private set; }

		public Transform root => parent == null ? this : parent.root;

		public void SetParent (Transform newParent)
		{
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
		}
	}

	/// <summary>
	/// The host's side of the stand-in: the scene builders, the frame loop, the Back key and a log of
	/// what the stand-ins did (sounds, ads, addresses, quit, Debug.Log).
	/// </summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		public static readonly List<string> log = new List<string> ();
		public static int scene = -1;
		public static bool quit;
		internal static int levelToLoad = -1;
		internal static bool backPressed;
		internal static float realTime;

		public static void pressBack () => backPressed = true;

		/// <summary>
		/// Updates, then coroutines, then the scene load asked for, then Start for what has not started.
		/// </summary>
		public static void frame ()
		{
			realTime += frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			foreach (Behaviour b in behaviours ()) {
				if (b.isActiveAndEnabled && b.started) {
					b.send ("Update");
				}
			}
			foreach (MonoBehaviour m in behaviours ().OfType<MonoBehaviour> ()) {
				m.stepCoroutines ();
			}
			backPressed = false;
			if (levelToLoad >= 0) {
				scene = levelToLoad;
				levelToLoad = -1;
				foreach (GameObject o in GameObject.all.ToArray ()) {
					if (o.transform.parent == null && !o.kept) {
						o.destroy ();
					}
				}
				scenes [scene] ();
			}
			foreach (Behaviour b in behaviours ()) {
				if (b.isActiveAndEnabled && !b.started) {
					b.started = true;
					b.send ("Start");
				}
			}
		}

		/// <summary>
		/// Destroys every object, kept ones too, and clears the state of a run.
		/// </summary>
		public static void reset ()
		{
			foreach (GameObject o in GameObject.all.ToArray ()) {
				if (o.transform.parent == null) {
					o.destroy ();
				}
			}
			scenes.Clear ();
			log.Clear ();
			AdCache.ready.Clear ();
			scene = levelToLoad = -1;
			quit = backPressed = false;
			Time.timeScale = 1;
			RenderSettings.skybox = null;
		}

		static Behaviour[] behaviours () => GameObject.all.SelectMany (o => o.components).OfType<Behaviour> ().ToArray ();

		/// <summary>
		/// As the engine does, an exception in a script is logged and the run goes on.
		/// </summary>
		internal static void safely (Action action, string where)
		{
			try {
				action ();
			} catch (Exception e) {
				Exception cause = e is TargetInvocationException t ? t.InnerException : e;
				log.Add (cause.GetType ().Name + " in " + where + ": " + cause.Message);
			}
		}
	}
}
