// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour and MonoBehaviour,
// with the messages (Awake, OnEnable, Start, OnDisable, OnDestroy) that Unity sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		/// <summary>
		/// The type is written by its short name, as "Player (GameObject)", where Unity writes the
		/// full type name with its namespace.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Prefabs.Clone(original);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Prefabs.Clone(original); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t <= 0f) Engine.destroyQueue.Add(obj);
			else Engine.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			// For an object that has a parent, this marks its root to be kept. Unity instead keeps
			// only root objects, or components on them, and logs a warning for any other.
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			if (typeof(GameObject).IsAssignableFrom(type))
				return Engine.gameObjects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray();
			return Engine.gameObjects.Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;
		internal bool live;
		Transform tr;

		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] types) : this(name, true)
		{
			foreach (Type t in types) AddComponent(t);
		}
		internal GameObject(string name, bool live)
		{
			this.name = name;
			this.live = live;
			tr = new Transform();
			tr.gameObjectRef = this;
			components.Add(tr);
			if (live) Engine.gameObjects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (live && was != activeInHierarchy) Engine.ActivationChanged(this, activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = this;
			components.Add(c);
			if (live && activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Collect(this, type, includeInactive, list);
			return list.ToArray();
		}
		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents(type));
			foreach (Transform child in go.tr) Collect(child.gameObject, type, includeInactive, list);
		}

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (!c.destroyed && Engine.Call(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is passed down but never acted on, because every object is sent
			// the message with DontRequireReceiver. So no error is logged even when nothing in the
			// hierarchy receives the message, unlike Unity, which logs one under RequireReceiver.
			SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in tr) child.gameObject.BroadcastMessage(methodName, value, options);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.gameObjects)
				if (!go.destroyed && go.activeInHierarchy && (go.name == name || go.tr.Path().EndsWith("/" + name.TrimStart('/'))))
					return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws for a tag missing from its tag list.
			return Engine.gameObjects.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;

		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef.transform; } }
		public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public bool CompareTag(string t) { return gameObjectRef.tag == t; }
		public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value) { gameObjectRef.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectRef.BroadcastMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && gameObject.activeInHierarchy; } }
	}

	public class Coroutine : YieldInstruction
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal object waitingOn;
		internal string methodName;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this };
			co.stack.Push(routine);
			coroutines.Add(co);
			Engine.Resume(co);
			return co;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.Method(GetType(), methodName);
			Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
			co.methodName = methodName;
			return co;
		}
		public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => c.methodName == methodName); }
	}
}
