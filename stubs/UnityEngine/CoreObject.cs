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

	public enum HideFlags { None, HideInHierarchy, HideInInspector, DontSave, NotEditable, HideAndDontSave }

	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return id; }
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

		public static Object Instantiate(Object original) { return Prefabs.Clone(original); }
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

		public GameObject() : this("New Game Object") { }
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
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool isStatic { get; set; }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (live && was != activeInHierarchy) Engine.ActivationChanged(this, activeInHierarchy);
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in tr) t.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}
		public bool CompareTag(string t) { return tag == t; }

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
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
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
		public T GetComponentInParent<T>()
		{
			for (Transform t = tr; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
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
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = tr; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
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
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.gameObjects.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;

		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef.transform; } }
		public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public bool CompareTag(string t) { return gameObjectRef.tag == t; }
		public T GetComponent<T>() { return gameObjectRef.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectRef.GetComponent(type); }
		public Component GetComponent(string type) { return gameObjectRef.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObjectRef.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectRef.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObjectRef.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectRef.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObjectRef.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObjectRef.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectRef.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectRef.SendMessage(methodName, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObjectRef.SendMessageUpwards(methodName, value, options); }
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
		internal readonly List<KeyValuePair<string, float[]>> invokes = new List<KeyValuePair<string, float[]>>();

		public bool useGUILayout { get; set; }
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
		public void StopCoroutine(IEnumerator routine) { coroutines.RemoveAll(c => c.stack.Contains(routine)); }
		public void StopCoroutine(Coroutine routine) { coroutines.Remove(routine); }
		public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => c.methodName == methodName); }
		public void StopAllCoroutines() { coroutines.Clear(); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new KeyValuePair<string, float[]>(methodName, new[] { Time.time + time, repeatRate }));
		}
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Key == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Any(i => i.Key == methodName); }
		public bool IsInvoking() { return invokes.Count > 0; }
	}
}
