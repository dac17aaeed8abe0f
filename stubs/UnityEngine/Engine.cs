// Stand-in for the Unity engine: the part the host (the player or a test) drives. It sends the messages
// by name as Unity does, runs the frame loop at a fixed frame time, loads the scenes the host registers,
// keeps prefabs out of the scene, instantiates and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FRAME_TIME = 1f / 60f;

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<KeyValuePair<string, bool>> s_LoadQueue = new List<KeyValuePair<string, bool>>();
		static readonly List<AsyncOperation> s_LoadOperations = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
		static List<GameObject> s_Built;
		static int s_Building;

		internal static bool quitRequested;
		public static bool isQuitRequested { get { return quitRequested; } }

		static Engine()
		{
			// Unity leaves the thread culture as the device's. This stub forces the invariant
			// culture, so float parsing and formatting always use a dot as the decimal separator.
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		// ---- the host's part ----

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		// Builds objects as a scene does: no messages until the build is over, then Awake and OnEnable
		// to each new active root, in order. Objects made under a prefab root stay out of the scene.
		public static void Build(Action build)
		{
			List<GameObject> outer = s_Built;
			s_Built = new List<GameObject>();
			s_Building++;
			try
			{
				build();
			}
			finally
			{
				s_Building--;
			}
			List<GameObject> built = s_Built;
			s_Built = outer;
			if (outer != null)
			{
				outer.AddRange(built);
				return;
			}
			foreach (GameObject go in built)
			{
				if (!go.m_Destroyed && go.transform.parent == null && go.inScene && go.activeInHierarchy)
				{
					Activate(go);
				}
			}
		}

		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_Prefab = true;
			return go;
		}

		public static void PressKey(KeyCode key) { Input.s_KeysDown.Add(key); }

		public static void Step()
		{
			Time.s_FrameCount++;
			Time.s_Time += FRAME_TIME;
			Time.s_DeltaTime = FRAME_TIME;
			Starts();
			while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-5f)
			{
				Time.s_FixedTime += Time.fixedDeltaTime;
				Time.s_InFixed = true;
				Send("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.s_InFixed = false;
				Starts();
			}
			Send("Update");
			ResumeCoroutines(false);
			Send("LateUpdate");
			Send("OnGUI");
			ResumeCoroutines(true);
			DestroyQueued();
			LoadQueued();
			Input.s_KeysDown.Clear();
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds / FRAME_TIME);
			for (int i = 0; i < frames && !quitRequested; i++)
			{
				Step();
			}
		}

		// Quits as Unity does: OnApplicationQuit to every behaviour, then the prefs saved.
		public static void Quit()
		{
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
			{
				if (!behaviour.m_Destroyed && behaviour.m_Awoken)
				{
					Call(behaviour, message, args);
				}
			}
		}

		// Destroys every object, DontDestroyOnLoad too, and starts the clock again: a fresh start.
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_DestroyQueue.Clear();
			s_LoadQueue.Clear();
			s_LoadOperations.Clear();
			Input.s_KeysDown.Clear();
			Time.s_Time = Time.s_FixedTime = 0f;
			Time.s_FrameCount = 0;
			Application.s_LoadedLevelName = string.Empty;
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
			quitRequested = false;
		}

		public static List<GameObject> SceneObjects()
		{
			return s_Objects.FindAll(go => !go.m_Destroyed && go.inScene);
		}

		// ---- scenes ----

		internal static AsyncOperation QueueLoad(string name, bool additive)
		{
			AsyncOperation operation = new AsyncOperation();
			s_LoadQueue.Add(new KeyValuePair<string, bool>(name, additive));
			s_LoadOperations.Add(operation);
			return operation;
		}

		static void LoadQueued()
		{
			while (s_LoadQueue.Count > 0)
			{
				KeyValuePair<string, bool> load = s_LoadQueue[0];
				AsyncOperation operation = s_LoadOperations[0];
				s_LoadQueue.RemoveAt(0);
				s_LoadOperations.RemoveAt(0);
				LoadScene(load.Key, load.Value);
				operation.m_Done = true;
			}
		}

		public static void LoadScene(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in s_Objects.ToArray())
				{
					if (!go.m_Destroyed && go.inScene && go.transform.parent == null && !go.m_DontDestroyOnLoad)
					{
						DestroyNow(go);
					}
				}
				Application.s_LoadedLevelName = name;
			}
			Action build;
			if (s_Scenes.TryGetValue(name, out build))
			{
				Build(build);
			}
		}

		// ---- objects ----

		internal static void Created(GameObject go)
		{
			s_Objects.Add(go);
			if (s_Built != null)
			{
				s_Built.Add(go);
			}
		}

		internal static void Added(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null)
			{
				return;
			}
			s_Behaviours.Add(behaviour);
			GameObject go = component.gameObject;
			if (s_Building == 0 && go.inScene && go.activeInHierarchy)
			{
				Wake(behaviour);
			}
		}

		static void Wake(MonoBehaviour behaviour)
		{
			if (!behaviour.m_Awoken)
			{
				behaviour.m_Awoken = true;
				Call(behaviour, "Awake");
			}
			if (!behaviour.m_Destroyed && behaviour.enabled && !behaviour.m_EnableSent && behaviour.gameObject.activeInHierarchy)
			{
				behaviour.m_EnableSent = true;
				Call(behaviour, "OnEnable");
			}
		}

		internal static void Activate(GameObject go)
		{
			if (s_Building > 0 || !go.inScene || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go.m_Components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && !behaviour.m_Destroyed && go.activeInHierarchy)
				{
					Wake(behaviour);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (child.gameObject.activeInHierarchy)
				{
					Activate(child.gameObject);
				}
			}
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component component in go.m_Components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null)
				{
					s_Coroutines.RemoveAll(c => c.m_Owner == behaviour);
					if (behaviour.m_EnableSent)
					{
						behaviour.m_EnableSent = false;
						Call(behaviour, "OnDisable");
					}
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (child.gameObject.m_Active)
				{
					Deactivate(child.gameObject);
				}
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			MonoBehaviour mono = behaviour as MonoBehaviour;
			if (mono == null || !mono.m_Awoken || !mono.gameObject.activeInHierarchy)
			{
				return;
			}
			if (mono.enabled && !mono.m_EnableSent)
			{
				mono.m_EnableSent = true;
				Call(mono, "OnEnable");
			}
			else if (!mono.enabled && mono.m_EnableSent)
			{
				mono.m_EnableSent = false;
				Call(mono, "OnDisable");
			}
		}

		internal static void Destroy(Object obj, bool immediate)
		{
			if (obj == null)
			{
				return;
			}
			if (!immediate)
			{
				if (!s_DestroyQueue.Contains(obj))
				{
					s_DestroyQueue.Add(obj);
				}
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyNow(go);
			}
			else if (obj is Component)
			{
				// A Transform also comes through here and is removed like any other component.
				// Unity refuses to destroy a Transform, logs an error and leaves it on its object.
				RemoveComponent((Component)obj);
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		static void DestroyQueued()
		{
			while (s_DestroyQueue.Count > 0)
			{
				Object obj = s_DestroyQueue[0];
				s_DestroyQueue.RemoveAt(0);
				Destroy(obj, true);
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.m_Destroyed)
			{
				return;
			}
			if (go.activeInHierarchy && go.inScene)
			{
				Deactivate(go);
			}
			SendDestroy(go);
			if (go.transform.m_Parent != null)
			{
				go.transform.m_Parent.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
			}
			MarkDestroyed(go);
		}

		static void SendDestroy(GameObject go)
		{
			foreach (Component component in go.m_Components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.m_Awoken && !behaviour.m_Destroyed)
				{
					Call(behaviour, "OnDestroy");
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				SendDestroy(child.gameObject);
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			s_Objects.Remove(go);
			foreach (Component component in go.m_Components)
			{
				component.m_Destroyed = true;
				Forget(component);
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				MarkDestroyed(child.gameObject);
			}
		}

		static void RemoveComponent(Component component)
		{
			if (component.m_Destroyed)
			{
				return;
			}
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && behaviour.m_EnableSent)
			{
				behaviour.m_EnableSent = false;
				Call(behaviour, "OnDisable");
			}
			if (behaviour != null && behaviour.m_Awoken)
			{
				Call(behaviour, "OnDestroy");
			}
			component.m_Destroyed = true;
			component.gameObject.m_Components.Remove(component);
			Forget(component);
		}

		static void Forget(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				s_Behaviours.Remove(behaviour);
				s_Coroutines.RemoveAll(c => c.m_Owner == behaviour);
			}
		}

		internal static List<Object> FindObjectsOfType(Type type)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed || !go.inScene || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					result.Add(go);
				}
				foreach (Component component in go.m_Components)
				{
					if (type.IsInstanceOfType(component) && !component.m_Destroyed)
					{
						result.Add(component);
					}
				}
			}
			return result;
		}

		// ---- Instantiate: copies the hierarchy and its components; references into the original point into the copy ----

		internal static Object Instantiate(Object original)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (source == null)
			{
				return CopyAsset(original);
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = null;
			Build(() =>
			{
				copy = CopyObject(source, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				{
					if (pair.Key is Component)
					{
						CopyFields(pair.Key, pair.Value, map);
					}
				}
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
				copy.name = source.name + "(Clone)";
			});
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CopyObject(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.m_Active = source.m_Active;
			map[source] = copy;
			foreach (Component component in source.m_Components)
			{
				Component target = component is RectTransform ? copy.AddComponent(typeof(RectTransform)) : component is Transform ? copy.transform : CreateComponent(copy, component.GetType());
				map[component] = target;
			}
			foreach (Transform child in source.transform.m_Children)
			{
				GameObject childCopy = CopyObject(child.gameObject, map);
				childCopy.transform.m_Parent = copy.transform;
				copy.transform.m_Children.Add(childCopy.transform);
			}
			return copy;
		}

		static Component CreateComponent(GameObject go, Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.m_GameObject = go;
			go.m_Components.Add(component);
			Added(component);
			return component;
		}

		static Object CopyAsset(Object original)
		{
			Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
			CopyFields(original, copy, new Dictionary<object, object>());
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType)
			{
				bool engine = type.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized || field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType))
					{
						continue;
					}
					if (!engine && !field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
					{
						continue;
					}
					field.SetValue(target, CopyValue(field.GetValue(source), map, 0));
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType || depth > 8)
			{
				return value;
			}
			object mapped;
			if (map.TryGetValue(value, out mapped))
			{
				return mapped;
			}
			if (value is Object)
			{
				return value;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, map, depth + 1));
				}
				return copy;
			}
			if (value.GetType().IsSerializable)
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		// ---- messages ----

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo method;
			if (s_Methods.TryGetValue(key, out method))
			{
				return method;
			}
			for (Type t = type; t != null && method == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name)
					{
						method = m;
						break;
					}
				}
			}
			s_Methods[key] = method;
			return method;
		}

		internal static object Call(MonoBehaviour behaviour, string name, params object[] args)
		{
			MethodInfo method = FindMethod(behaviour.GetType(), name);
			if (method == null)
			{
				return null;
			}
			object[] parameters = method.GetParameters().Length == args.Length ? args : new object[method.GetParameters().Length];
			object result;
			try
			{
				result = method.Invoke(behaviour, parameters);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity: the exception is logged and the frame goes on.
				Debug.LogError(e.InnerException);
				return null;
			}
			IEnumerator routine = result as IEnumerator;
			// Only the IEnumerator returned by Start runs as a coroutine here. Unity also runs the
			// coroutine form of collision and trigger messages, but this stub drops that iterator
			// without running it.
			if (routine != null && name == "Start")
			{
				StartCoroutine(behaviour, routine);
			}
			return result;
		}

		// Sends a message to the behaviours on the object, as Unity's physics does for OnTriggerEnter.
		internal static void SendTo(GameObject go, string name, params object[] args)
		{
			foreach (Component component in go.m_Components.ToArray())
			{
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.isActiveAndEnabled)
				{
					Call(behaviour, name, args);
				}
			}
		}

		static void Starts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour behaviour in s_Behaviours.ToArray())
				{
					if (!behaviour.m_Started && behaviour.m_Awoken && behaviour.isActiveAndEnabled && behaviour.gameObject.inScene)
					{
						behaviour.m_Started = true;
						any = true;
						Call(behaviour, "Start");
					}
				}
			}
		}

		// To the behaviours running when the pass begins; one enabled during it starts with the next frame.
		static void Send(string name)
		{
			foreach (MonoBehaviour behaviour in s_Behaviours.FindAll(b => b.m_Started && b.isActiveAndEnabled))
			{
				if (behaviour.isActiveAndEnabled)
				{
					Call(behaviour, name);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.m_Owner = owner;
			coroutine.m_Routine = routine;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				coroutine.m_Done = true;
				return coroutine;
			}
			Advance(coroutine);
			if (!coroutine.m_Done)
			{
				s_Coroutines.Add(coroutine);
			}
			return coroutine;
		}

		static void Advance(Coroutine coroutine)
		{
			if (!coroutine.m_Routine.MoveNext())
			{
				coroutine.m_Done = true;
				return;
			}
			coroutine.m_Wait = coroutine.m_Routine.Current;
			coroutine.m_Frame = Time.frameCount;
			WaitForSeconds seconds = coroutine.m_Wait as WaitForSeconds;
			if (seconds != null)
			{
				coroutine.m_WaitUntil = Time.time + seconds.m_Seconds;
			}
		}

		static bool Ready(Coroutine coroutine, bool endOfFrame)
		{
			object wait = coroutine.m_Wait;
			if (wait is WaitForEndOfFrame)
			{
				return endOfFrame;
			}
			if (endOfFrame)
			{
				return false;
			}
			if (wait is WaitForSeconds)
			{
				return Time.time >= coroutine.m_WaitUntil - 1e-5f;
			}
			if (wait is AsyncOperation)
			{
				return ((AsyncOperation)wait).isDone;
			}
			if (wait is Coroutine)
			{
				return ((Coroutine)wait).m_Done;
			}
			return Time.frameCount > coroutine.m_Frame;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine coroutine in s_Coroutines.ToArray())
			{
				if (!s_Coroutines.Contains(coroutine) || !Ready(coroutine, endOfFrame))
				{
					continue;
				}
				Advance(coroutine);
				if (coroutine.m_Done)
				{
					s_Coroutines.Remove(coroutine);
				}
			}
		}
	}
}
