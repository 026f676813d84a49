// Stand-in for Unity's engine (UnityEngine): the player loop that Unity runs and the calls its host
// makes (scenes, frames, input). Scripts never call Engine; the example program and the tests do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int pendingLevel = -1;
		static AsyncOperation pendingOperation;
		static int frame;
		internal static bool loading;

		/// <summary>Exceptions thrown by scripts during messages and coroutines; Unity logs them and goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		class InvokeCall
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		#region Host calls
		public static void RegisterScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void SetInternetReachability(NetworkReachability reachability) { Application.reachability = reachability; }

		/// <summary>Destroys every object but those kept by DontDestroyOnLoad, builds the scene, then sends OnLevelWasLoaded.</summary>
		public static void LoadScene(int index)
		{
			KeyValuePair<string, Action> scene = scenes[index];
			foreach (GameObject root in roots.ToArray())
			{
				if (!root.dontDestroyOnLoad)
					Destroy(root);
			}
			Application.level = index;
			Application.levelName = scene.Key;
			HashSet<GameObject> before = new HashSet<GameObject>(roots);
			loading = true;
			try
			{
				scene.Value();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject root in roots.ToArray())
			{
				if (!before.Contains(root) && root.activeSelfValue)
					Enable(root);
			}
			foreach (Component c in ActiveComponents().ToArray())
			{
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabledValue)
					Send(c, "OnLevelWasLoaded", index);
			}
		}

		/// <summary>One frame of 1/60 s: Start, Update, coroutines, Invokes, triggers, then time advances.</summary>
		public static void Step()
		{
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadScene(level);
				pendingOperation.isDone = true;
			}
			// Each frame advances time by this fixed 1/60 s scaled by Time.timeScale, whereas
			// Unity measures each frame's real duration for deltaTime.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.unscaledDeltaTime = FrameTime;

			bool startedAny = true;
			while (startedAny)
			{
				startedAny = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (!b.started && b.awoken && b.isActiveAndEnabled)
					{
						b.started = true;
						startedAny = true;
						Send(b, "Start");
					}
				}
			}
			// Start and Update are the only per-frame messages here; Unity also sends FixedUpdate
			// and LateUpdate, which this stub never calls.
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started && b.isActiveAndEnabled)
					Send(b, "Update");
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.finished && frame > co.yieldFrame && Ready(co))
					Advance(co);
			}
			coroutines.RemoveAll(co => co.finished);
			foreach (InvokeCall call in invokes.ToArray())
			{
				if (invokes.Contains(call) && Time.time >= call.time)
				{
					invokes.Remove(call);
					Send(call.owner, call.method);
				}
			}
			// Only OnTriggerStay is sent, only to scripts on the trigger's own object, and for any
			// overlapping enabled colliders without needing a Rigidbody; Unity also sends
			// OnTriggerEnter and OnTriggerExit, to both objects, and only when at least one of
			// them has a Rigidbody.
			CheckTriggers();

			Time.time += Time.deltaTime;
			frame++;
			Input.keysDown.Clear();
			behaviours.RemoveAll(b => b.destroyed);
		}

		/// <summary>Runs frames for the given real seconds (game time follows Time.timeScale).</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++)
				Step();
		}

		/// <summary>Clears every object and the stand-in's state, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray())
				Destroy(root);
			roots.Clear();
			behaviours.Clear();
			colliders.Clear();
			coroutines.Clear();
			invokes.Clear();
			scenes.Clear();
			resources.Clear();
			errors.Clear();
			pendingLevel = -1;
			pendingOperation = null;
			loading = false;
			frame = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Time.unscaledDeltaTime = 0;
			Input.axes.Clear();
			Input.keysDown.Clear();
			PlayerPrefs.DeleteAll();
			Random.InitState(0);
			Application.level = -1;
			Application.levelName = "";
			Application.targetFrameRate = -1;
			Application.reachability = NetworkReachability.NotReachable;
		}
		#endregion

		#region Scene and hierarchy
		internal static void AddRoot(GameObject go)
		{
			if (!roots.Contains(go))
				roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		internal static Object LoadResource(string path)
		{
			Object asset;
			return resources.TryGetValue(path, out asset) ? asset : null;
		}

		internal static AsyncOperation LoadSceneAsync(int index)
		{
			pendingLevel = index;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		internal static IEnumerable<GameObject> ActiveObjects()
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject root in roots.ToArray())
				CollectActive(root, found);
			return found;
		}

		static void CollectActive(GameObject go, List<GameObject> found)
		{
			if (go.destroyed || !go.activeSelfValue)
				return;
			found.Add(go);
			foreach (Transform child in go.transform.children)
				CollectActive(child.gameObject, found);
		}

		internal static IEnumerable<Component> ActiveComponents()
		{
			return ActiveObjects().SelectMany(go => go.components.ToArray());
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.owner = go;
			go.components.Add(c);
			if (c is MonoBehaviour)
				behaviours.Add((MonoBehaviour)c);
			if (c is Collider)
				colliders.Add((Collider)c);
		}
		#endregion

		#region Messages
		static void Wake(Component c)
		{
			if (c.awoken || c.destroyed)
				return;
			c.awoken = true;
			Send(c, "Awake");
		}

		/// <summary>A component just added: Awake and OnEnable when its object is active.</summary>
		internal static void Awaken(Component c)
		{
			if (loading || !c.owner.activeInHierarchy)
				return;
			Wake(c);
			if (c is Behaviour && ((Behaviour)c).enabledValue && c.owner.activeInHierarchy)
				Send(c, "OnEnable");
		}

		internal static void ActivityChanged(GameObject go, bool wasActive)
		{
			if (loading)
				return;
			bool now = go.activeInHierarchy;
			if (now && !wasActive)
				Enable(go);
			else if (!now && wasActive)
				Disable(go);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (loading || b.destroyed || !b.owner.activeInHierarchy)
				return;
			if (b.enabledValue)
			{
				Wake(b);
				Send(b, "OnEnable");
			}
			else if (b.awoken)
				Send(b, "OnDisable");
		}

		static void Enable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy)
					return;
				Wake(c);
				if (c is Behaviour && ((Behaviour)c).enabledValue && !c.destroyed && go.activeInHierarchy)
					Send(c, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeInHierarchy)
					Enable(child.gameObject);
			}
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is Behaviour && ((Behaviour)c).enabledValue && c.awoken)
					Send(c, "OnDisable");
				if (c is MonoBehaviour)
				{
					StopCoroutines((MonoBehaviour)c, null);
					CancelInvokes((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelfValue)
					Disable(child.gameObject);
			}
		}

		static void Send(Component c, string message, params object[] args)
		{
			if (!(c is MonoBehaviour) || c.destroyed)
				return;
			MethodInfo method = FindMethod(c.GetType(), message, args.Length);
			if (method == null)
				return;
			try
			{
				method.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		static MethodInfo FindMethod(Type type, string name, int arguments)
		{
			string key = type.FullName + ":" + name + ":" + arguments;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
				if (found != null)
					break;
			}
			methods[key] = found;
			return found;
		}

		static void Report(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		static void CheckTriggers()
		{
			List<Collider> active = colliders.Where(c => c.enabled && !c.destroyed && c.owner.activeInHierarchy).ToList();
			foreach (Collider trigger in active.Where(c => c.isTrigger))
			{
				foreach (Collider other in active)
				{
					if (!trigger.owner.activeInHierarchy)
						break;
					if (other.owner == trigger.owner || !other.enabled || !other.owner.activeInHierarchy || !Physics.Overlap(trigger, other))
						continue;
					foreach (MonoBehaviour b in trigger.owner.GetComponents<MonoBehaviour>())
					{
						if (b.isActiveAndEnabled)
							Send(b, "OnTriggerStay", other);
					}
				}
			}
		}
		#endregion

		#region Coroutines and Invoke
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			// A destroyed or inactive owner gets back an already finished coroutine with no
			// message, whereas Unity logs an error that the coroutine could not be started.
			if (owner.destroyed || !owner.owner.activeInHierarchy)
			{
				co.finished = true;
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		/// <summary>
		/// Any yielded value other than these three, including a nested IEnumerator or a
		/// WaitForEndOfFrame, only waits one frame here; Unity runs a yielded IEnumerator as a
		/// nested coroutine and resumes WaitForEndOfFrame at the end of the same frame.
		/// </summary>
		static bool Ready(Coroutine co)
		{
			if (co.waitFor is WaitForSeconds)
				return Time.time >= co.resumeTime;
			if (co.waitFor is Coroutine)
				return ((Coroutine)co.waitFor).finished;
			if (co.waitFor is AsyncOperation)
				return ((AsyncOperation)co.waitFor).isDone;
			return true;
		}

		static void Advance(Coroutine co)
		{
			co.yieldFrame = frame;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (co.finished)
				return;
			if (!more)
			{
				co.finished = true;
				return;
			}
			co.waitFor = co.routine.Current;
			if (co.waitFor is WaitForSeconds)
				co.resumeTime = Time.time + ((WaitForSeconds)co.waitFor).seconds;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == owner && (routine == null || co.routine == routine))
					co.finished = true;
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new InvokeCall { owner = owner, method = method, time = Time.time + time });
		}

		internal static void CancelInvokes(MonoBehaviour owner) { invokes.RemoveAll(i => i.owner == owner); }
		#endregion

		#region Instantiate and Destroy
		internal static Object Clone(Object original)
		{
			if (original is Component)
			{
				Component c = (Component)original;
				Dictionary<Object, Object> componentMap = new Dictionary<Object, Object>();
				CloneGameObject(c.gameObject, componentMap);
				return componentMap[c];
			}
			return CloneGameObject((GameObject)original, new Dictionary<Object, Object>());
		}

		/// <summary>Copies a whole hierarchy to the scene root, pointing references inside it at the copies.</summary>
		static GameObject CloneGameObject(GameObject original, Dictionary<Object, Object> map)
		{
			bool wasLoading = loading;
			loading = true;
			GameObject clone;
			try
			{
				clone = CopyHierarchy(original, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				{
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields(pair.Key, pair.Value, map);
				}
				clone.name = original.name + "(Clone)";
				clone.transform.position = original.transform.position;
				clone.transform.rotation = original.transform.rotation;
			}
			finally
			{
				loading = wasLoading;
			}
			if (!loading && clone.activeInHierarchy)
				Enable(clone);
			return clone;
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.layer = source.layer;
			go.tag = source.tag;
			go.activeSelfValue = source.activeSelfValue;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null)
				go.transform.SetParent(parent, false);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			RectTransform rect = (RectTransform)go.transform;
			rect.anchoredPosition = ((RectTransform)source.transform).anchoredPosition;
			rect.sizeDelta = ((RectTransform)source.transform).sizeDelta;
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(go, copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children.ToArray())
				CopyHierarchy(child.gameObject, go.transform, map);
			return go;
		}

		// The fields Unity serializes: public or [SerializeField] ones of scripts, all of the engine's own.
		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
					if (engineType || serialized)
						f.SetValue(target, CopyValue(f.GetValue(source), map));
				}
			}
			if (source is Behaviour)
				((Behaviour)target).enabledValue = ((Behaviour)source).enabledValue;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value is Delegate || value.GetType().IsValueType)
				return value;
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (value is Array)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
					copy.SetValue(CopyValue(source.GetValue(i), map), i);
				return copy;
			}
			// Dictionaries are copied entry by entry and delegates are passed through unchanged,
			// whereas Unity's serialization skips both, so clones here carry data that Unity's
			// clones do not.
			if (value is IDictionary)
			{
				IDictionary copy = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry entry in (IDictionary)value)
					copy[entry.Key] = CopyValue(entry.Value, map);
				return copy;
			}
			if (value is IList)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly)
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		/// <summary>
		/// Destruction happens at once here, taking the object out of the scene during the call,
		/// and OnDestroy is never sent; Unity delays destruction until after the current Update
		/// loop and sends OnDestroy.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				if (go.activeInHierarchy)
					Disable(go);
				Transform parent = go.transform.parent;
				if (parent != null)
					parent.children.Remove(go.transform);
				else
					roots.Remove(go);
				Kill(go);
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				if (c is Behaviour && ((Behaviour)c).enabledValue && c.awoken && c.owner.activeInHierarchy)
					Send(c, "OnDisable");
				Forget(c);
				c.owner.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				Forget(c);
			foreach (Transform child in go.transform.children)
				Kill(child.gameObject);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour)
			{
				StopCoroutines((MonoBehaviour)c, null);
				CancelInvokes((MonoBehaviour)c);
			}
			if (c is Collider)
				colliders.Remove((Collider)c);
		}
		#endregion
	}
}
