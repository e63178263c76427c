// Stand-in for the Unity engine (UnityEngine): the part of the engine that runs the game. The host
// (the example or a test) gives the build list, loads the first scene, feeds input and runs frames;
// this class calls the scripts in the engine's order and keeps what they print and draw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal struct PendingDestroy
		{
			public Object target;
			public double at;

			public PendingDestroy(Object target, double at)
			{
				this.target = target;
				this.at = at;
			}
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public double at;

			public Invocation(MonoBehaviour owner, string methodName, double at)
			{
				this.owner = owner;
				this.methodName = methodName;
				this.at = at;
			}
		}

		/// <summary>A label that OnGUI drew in the last frame.</summary>
		public class DrawnLabel
		{
			public Rect position;
			public string text;
			public int fontSize;
		}

		const double Epsilon = 1e-6;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		internal static bool laying;
		internal static double time;
		internal static int frameCount;

		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();
		static int loadedScene = -1;
		static int sceneToLoad = -1;
		static GameObject mouseTarget;
		static bool pointerDown;
		static Vector2 pointerPosition;

		/// <summary>Everything Debug.Log and Debug.LogError printed, in order.</summary>
		public static readonly List<string> log = new List<string>();
		/// <summary>What Debug.LogError printed and what the engine refused.</summary>
		public static readonly List<string> errors = new List<string>();
		/// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();
		/// <summary>What OnGUI drew in the last frame.</summary>
		public static readonly List<DrawnLabel> labels = new List<DrawnLabel>();
		/// <summary>Whether the log is printed to the console as well.</summary>
		public static bool echo = true;
		public static Vector3 acceleration;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		internal static string prefsPath;

		internal static int sceneIndex { get { return loadedScene; } }

		internal static string sceneName
		{
			get { return loadedScene < 0 ? string.Empty : scenes[loadedScene].Key; }
		}

		/// <summary>
		/// Drops every object, scene and timer, puts time, input and screen back to their start, and
		/// reads PlayerPrefs from the file at prefsFile, as a new start of the game would.
		/// </summary>
		public static void Reset(string prefsFile)
		{
			foreach (GameObject root in roots.ToArray()) {
				MarkDestroyed(root);
			}
			roots.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			scenes.Clear();
			touching.Clear();
			log.Clear();
			errors.Clear();
			exceptions.Clear();
			labels.Clear();
			laying = false;
			time = 0;
			frameCount = 0;
			loadedScene = -1;
			sceneToLoad = -1;
			mouseTarget = null;
			pointerDown = false;
			pointerPosition = new Vector2();
			Input.Clear();
			acceleration = Vector3.zero;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Screen.width = 720;
			Screen.height = 1280;
			AudioListener.volume = 1;
			Cursor.visible = true;
			prefsPath = prefsFile;
			PlayerPrefs.Load(prefsFile);
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// <summary>Adds a scene to the build list; its index is its place in the list.</summary>
		public static int AddScene(string name, Action layout)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, layout));
			return scenes.Count - 1;
		}

		/// <summary>Loads a scene of the build list at once, as the player does at start.</summary>
		public static void Start(int index)
		{
			LoadNow(index);
		}

		/// <summary>
		/// Runs build, then wakes what it made: fields set in build are in place before any Awake, as
		/// scene data is.
		/// </summary>
		public static void Layout(Action build)
		{
			laying = true;
			try {
				build();
			} finally {
				laying = false;
			}
			foreach (GameObject root in roots.ToArray()) {
				if (root.activeInHierarchy) {
					ActivationChanged(root, true, true);
				}
			}
		}

		/// <summary>Takes a root object out of the scene as a prefab: not updated, not found, not awake.</summary>
		public static GameObject Prefab(GameObject go)
		{
			roots.Remove(go);
			go.rootInScene = false;
			return go;
		}

		public static void Press(Vector2 screenPosition)
		{
			pointerDown = true;
			pointerPosition = screenPosition;
		}

		public static void Move(Vector2 screenPosition)
		{
			pointerPosition = screenPosition;
		}

		public static void Release()
		{
			pointerDown = false;
		}

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) {
				Input.keys.Add(key);
			} else {
				Input.keys.Remove(key);
			}
		}

		/// <summary>Runs frames of deltaTime until seconds of unscaled time have passed.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			int frames = (int)Math.Round(seconds / deltaTime);
			for (int i = 0; i < frames; i++) {
				Frame(deltaTime);
			}
		}

		/// <summary>
		/// One frame of deltaTime seconds, in the engine's order; game time is the time at the frame's
		/// start and moves on at its end.
		/// </summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Input.Latch(pointerDown, pointerPosition);
			RunStarts();
			Broadcast("FixedUpdate");
			Physics();
			MouseEvents();
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			labels.Clear();
			Broadcast("OnGUI");
			EndOfFrame();
			time += Time.deltaTime;
		}

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) {
				Debug.LogError("Scene " + index + " is not in the build list");
				return;
			}
			sceneToLoad = index;
		}

		internal static void RequestLoad(string name)
		{
			for (int i = 0; i < scenes.Count; i++) {
				if (scenes[i].Key == name) {
					sceneToLoad = i;
					return;
				}
			}
			Debug.LogError("Scene '" + name + "' is not in the build list");
		}

		static void LoadNow(int index)
		{
			foreach (GameObject root in roots.ToArray()) {
				if (!root.keepOnLoad) {
					DestroyNow(root);
				}
			}
			mouseTarget = null;
			loadedScene = index;
			Debug.Log("Loaded scene " + index + " (" + scenes[index].Key + ") at " + time.ToString("0.00") + " s");
			Layout(scenes[index].Value);
		}

		static void EndOfFrame()
		{
			foreach (PendingDestroy pending in destroys.ToArray()) {
				if (time >= pending.at - Epsilon) {
					destroys.Remove(pending);
					DestroyNow(pending.target);
				}
			}
			if (sceneToLoad >= 0) {
				int index = sceneToLoad;
				sceneToLoad = -1;
				LoadNow(index);
			}
		}

		static void DestroyNow(Object target)
		{
			if (target.destroyed) {
				return;
			}
			GameObject go = target as GameObject;
			if (go != null) {
				if (go.activeInHierarchy) {
					ActivationChanged(go, false);
				}
				if (go.transform.parent == null) {
					roots.Remove(go);
				} else {
					go.transform.Detach();
				}
				MarkDestroyed(go);
				return;
			}
			Component component = target as Component;
			if (component is Transform) {
				Debug.LogError("A Transform can't be destroyed");
				return;
			}
			if (component != null) {
				MonoBehaviour script = component as MonoBehaviour;
				if (script != null && script.awoken && script.enabled && script.gameObject.activeInHierarchy) {
					SendEvent(script, "OnDisable", null);
				}
				component.gameObject.components.Remove(component);
			}
			target.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) {
				c.destroyed = true;
			}
			foreach (Transform child in go.transform.children) {
				MarkDestroyed(child.gameObject);
			}
		}

		/// <summary>
		/// Calls Awake (first time only) and OnEnable, or OnDisable, on the scripts of go and of the
		/// descendants that took part in the change; going inactive stops their coroutines. With
		/// onlyNew, only scripts that never woke are woken, as after a scene's layout.
		/// </summary>
		internal static void ActivationChanged(GameObject go, bool nowActive, bool onlyNew = false)
		{
			if (laying) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (script == null || script.destroyed || (onlyNew && script.awoken)) {
					continue;
				}
				if (nowActive) {
					Wake(script);
				} else {
					if (script.awoken && script.enabled) {
						SendEvent(script, "OnDisable", null);
					}
					foreach (Coroutine co in coroutines) {
						if (co.owner == script) {
							co.done = true;
						}
					}
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf && !child.gameObject.destroyed) {
					ActivationChanged(child.gameObject, nowActive, onlyNew);
				}
			}
		}

		/// <summary>Awake the first time, then OnEnable while enabled.</summary>
		internal static void Wake(MonoBehaviour script)
		{
			if (!script.awoken) {
				script.awoken = true;
				SendEvent(script, "Awake", null);
			}
			if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy) {
				SendEvent(script, "OnEnable", null);
			}
		}

		static List<MonoBehaviour> LiveScripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray()) {
				CollectScripts(root, scripts);
			}
			return scripts;
		}

		static void CollectScripts(GameObject go, List<MonoBehaviour> scripts)
		{
			if (!go.activeSelf || go.destroyed) {
				return;
			}
			foreach (Component c in go.components) {
				if (c is MonoBehaviour) {
					scripts.Add((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.children) {
				CollectScripts(child.gameObject, scripts);
			}
		}

		static bool Live(MonoBehaviour script)
		{
			return !script.destroyed && script.awoken && script.enabled && script.gameObject.activeInHierarchy;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour script in LiveScripts()) {
				if (!script.started && Live(script)) {
					script.started = true;
					SendEvent(script, "Start", null);
				}
			}
		}

		static void Broadcast(string methodName)
		{
			foreach (MonoBehaviour script in LiveScripts()) {
				if (script.started && Live(script)) {
					SendEvent(script, methodName, null);
				}
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation invocation in invokes.ToArray()) {
				if (time < invocation.at - Epsilon) {
					continue;
				}
				invokes.Remove(invocation);
				if (invocation.owner.destroyed) {
					continue;
				}
				MethodInfo method = FindMethod(invocation.owner.GetType(), invocation.methodName, 0);
				if (method == null) {
					Debug.LogError("Invoke: " + invocation.owner.GetType().Name + "." + invocation.methodName + " couldn't be called");
				} else {
					Call(invocation.owner, method, null);
				}
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done || frameCount < c.resumeFrame || time < c.resumeAt - Epsilon) {
					continue;
				}
				if (c.waitingOn is WWW && !((WWW)c.waitingOn).isDone) {
					continue;
				}
				if (c.waitingOn is Coroutine && !((Coroutine)c.waitingOn).done) {
					continue;
				}
				Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>Runs a coroutine to its next yield and notes what it waits on.</summary>
		internal static void Advance(Coroutine c)
		{
			if (c.owner.destroyed) {
				c.done = true;
				return;
			}
			try {
				if (!c.routine.MoveNext()) {
					c.done = true;
					return;
				}
			} catch (Exception e) {
				LogException(e);
				c.done = true;
				return;
			}
			object current = c.routine.Current;
			c.waitingOn = current;
			c.resumeFrame = frameCount + 1;
			c.resumeAt = current is WaitForSeconds ? time + ((WaitForSeconds)current).seconds : 0;
		}

		static void Physics()
		{
			List<Collider2D> flat = new List<Collider2D>();
			List<Collider> solid = new List<Collider>();
			foreach (GameObject root in roots.ToArray()) {
				CollectBodies(root, flat, solid);
			}
			HashSet<(Component, Component)> now = new HashSet<(Component, Component)>();
			for (int i = 0; i < flat.Count; i++) {
				for (int j = i + 1; j < flat.Count; j++) {
					Meet(flat[i], flat[j], flat[i].Overlaps(flat[j]), "OnTriggerEnter2D", now);
				}
			}
			for (int i = 0; i < solid.Count; i++) {
				for (int j = i + 1; j < solid.Count; j++) {
					Meet(solid[i], solid[j], solid[i].Overlaps(solid[j]), "OnTriggerEnter", now);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		static void CollectBodies(GameObject go, List<Collider2D> flat, List<Collider> solid)
		{
			if (!go.activeSelf || go.destroyed) {
				return;
			}
			foreach (Component c in go.components.ToArray()) {
				if (c is Rigidbody2D) {
					go.transform.position += (Vector3)((Rigidbody2D)c).velocity * Time.deltaTime;
				}
				if (c is Rigidbody) {
					((Rigidbody)c).Step(Time.deltaTime);
				}
				if (c is Collider2D && ((Collider2D)c).enabled) {
					flat.Add((Collider2D)c);
				}
				if (c is Collider && ((Collider)c).enabled) {
					solid.Add((Collider)c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				CollectBodies(child.gameObject, flat, solid);
			}
		}

		static void Meet(Component a, Component b, bool overlapping, string message, HashSet<(Component, Component)> now)
		{
			if (!overlapping || a.gameObject == b.gameObject) {
				return;
			}
			now.Add((a, b));
			if (!touching.Contains((a, b))) {
				SendToScripts(a.gameObject, message, b);
				SendToScripts(b.gameObject, message, a);
			}
		}

		/// <summary>OnMouseDown over the nearest 3D box, then OnMouseDrag while held, OnMouseUp on release.</summary>
		static void MouseEvents()
		{
			if (Input.GetMouseButtonDown(0)) {
				mouseTarget = null;
				Camera camera = Camera.main;
				if (camera != null) {
					Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
					float nearest = float.MaxValue;
					foreach (GameObject root in roots.ToArray()) {
						foreach (Collider box in root.GetComponentsInChildren<Collider>()) {
							if (box.enabled && box.gameObject.activeInHierarchy && box.Contains(point) && box.transform.position.z < nearest) {
								nearest = box.transform.position.z;
								mouseTarget = box.gameObject;
							}
						}
					}
				}
				if (mouseTarget != null) {
					SendToScripts(mouseTarget, "OnMouseDown", null);
				}
			} else if (Input.GetMouseButton(0) && mouseTarget != null) {
				SendToScripts(mouseTarget, "OnMouseDrag", null);
			}
			if (Input.GetMouseButtonUp(0) && mouseTarget != null) {
				GameObject target = mouseTarget;
				mouseTarget = null;
				SendToScripts(target, "OnMouseUp", null);
			}
		}

		static void SendToScripts(GameObject go, string methodName, object value)
		{
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour && !c.destroyed) {
					SendEvent((MonoBehaviour)c, methodName, value);
				}
			}
		}

		/// <summary>Calls an engine message where the script has it, as a coroutine where it returns one.</summary>
		internal static void SendEvent(MonoBehaviour script, string methodName, object value)
		{
			MethodInfo method = FindMethod(script.GetType(), methodName, value == null ? 0 : 1);
			if (method != null) {
				Dispatch(script, method, value);
			}
		}

		internal static void Dispatch(MonoBehaviour script, MethodInfo method, object value)
		{
			object result = Call(script, method, value);
			if (result is IEnumerator) {
				script.StartCoroutine((IEnumerator)result, method.Name);
			}
		}

		/// <summary>Calls the method with the value where it takes one; an exception is logged.</summary>
		internal static object Call(MonoBehaviour script, MethodInfo method, object value)
		{
			object[] arguments = method.GetParameters().Length == 1 ? new object[] { value } : null;
			try {
				return method.Invoke(script, arguments);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			} catch (ArgumentException e) {
				LogException(e);
			}
			return null;
		}

		static void LogException(Exception e)
		{
			exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>
		/// An instance method of any visibility, declared on the type or a base script, with that
		/// many parameters; -1 takes one with none or one.
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string methodName, int parameters)
		{
			(Type, string, int) key = (type, methodName, parameters);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int count = m.GetParameters().Length;
					if (m.Name == methodName && (parameters < 0 ? count <= 1 : count == parameters)) {
						found = m;
						break;
					}
				}
				if (found != null) {
					break;
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>As the engine's serializer does, an unset GUIStyle, array or list field is an empty one.</summary>
		internal static void FillUnsetFields(Component script)
		{
			foreach (FieldInfo field in SerializedFields(script.GetType())) {
				if (field.GetValue(script) != null) {
					continue;
				}
				Type type = field.FieldType;
				if (type == typeof(GUIStyle)) {
					field.SetValue(script, new GUIStyle());
				} else if (type.IsArray) {
					field.SetValue(script, Array.CreateInstance(type.GetElementType(), 0));
				} else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
					field.SetValue(script, Activator.CreateInstance(type));
				}
			}
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && Serializable(field.FieldType)) {
						yield return field;
					}
				}
			}
		}

		static bool Serializable(Type type)
		{
			if (type.IsArray) {
				return Serializable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				return Serializable(type.GetGenericArguments()[0]);
			}
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(GUIStyle)
				|| typeof(Object).IsAssignableFrom(type) || (type.IsValueType && type.Namespace == "UnityEngine");
		}

		/// <summary>
		/// Copies the object of original with its children and components; references into the copied
		/// tree point at the copy. The copy is woken unless it is inactive.
		/// </summary>
		internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			if (parent == null) {
				copy.rootInScene = true;
				roots.Add(copy);
			} else {
				copy.transform.Attach(parent);
			}
			if (place) {
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			}
			foreach (Object made in map.Values) {
				if (made is MonoBehaviour) {
					Remap((MonoBehaviour)made, map);
				}
			}
			if (copy.activeInHierarchy) {
				ActivationChanged(copy, true);
			}
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			copy.transform.CopyPose(source.transform);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component made;
				if (c is MonoBehaviour) {
					MonoBehaviour script = (MonoBehaviour)Activator.CreateInstance(c.GetType());
					foreach (FieldInfo field in SerializedFields(c.GetType())) {
						field.SetValue(script, field.GetValue(c));
					}
					script.enabled = ((MonoBehaviour)c).enabled;
					made = script;
				} else {
					made = c.Copy();
				}
				made.owner = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) {
				CopyTree(child.gameObject, map).transform.Attach(copy.transform);
			}
			return copy;
		}

		static void Remap(MonoBehaviour script, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo field in SerializedFields(script.GetType())) {
				object value = field.GetValue(script);
				if (value is Object) {
					Object mapped;
					if (map.TryGetValue((Object)value, out mapped)) {
						field.SetValue(script, mapped);
					}
				} else if (value is GUIStyle) {
					field.SetValue(script, ((GUIStyle)value).Copy());
				} else if (value is Array) {
					Array array = (Array)((Array)value).Clone();
					for (int i = 0; i < array.Length; i++) {
						Object item = array.GetValue(i) as Object;
						if (!ReferenceEquals(item, null) && map.ContainsKey(item)) {
							array.SetValue(map[item], i);
						}
					}
					field.SetValue(script, array);
				} else if (value is IList) {
					IList list = (IList)Activator.CreateInstance(field.FieldType);
					foreach (object item in (IList)value) {
						list.Add(item is Object && map.ContainsKey((Object)item) ? map[(Object)item] : item);
					}
					field.SetValue(script, list);
				}
			}
		}
	}
}
