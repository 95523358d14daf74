// Stand-in for Unity's player loop: the frame loop with its messages, coroutines, delayed
// destruction and scene loading. The host (or a test) calls Engine.Step to run a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingScene;
		static AsyncOperation pendingOperation;

		// What the host places for a scene name once the old scene is gone.
		public static Action<string> SceneLoader;
		public const float FrameTime = 0.02f;

		public static void Step()
		{
			// Once the game has quit no frame runs, as in Unity.
			if (Application.isQuitting) return;
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
				// progress goes from its start straight to 1, with no values in between, unlike
				// Unity's gradual progress.
				if (pendingOperation != null) { pendingOperation.isDone = true; pendingOperation.progress = 1f; }
			}
			Time.Advance(FrameTime);
			foreach (Behaviour b in LiveBehaviours())
				if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed) { b.started = true; Call(b, "Start", null); }
			// Step never calls FixedUpdate, which Unity calls on its fixed timestep before Update.
			foreach (Behaviour b in LiveBehaviours()) if (b.isActiveAndEnabled && !b.destroyed) Call(b, "Update", null);
			foreach (MonoBehaviour b in LiveBehaviours().OfType<MonoBehaviour>())
				foreach (Coroutine co in b.coroutines.ToArray())
					if (!b.destroyed && b.gameObject.activeInHierarchy && b.coroutines.Contains(co) && Ready(co.waitingOn)) Resume(co);
			foreach (Behaviour b in LiveBehaviours()) if (b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate", null);
			// Only Layout and Repaint are sent, so input events such as MouseDown or KeyDown never
			// reach OnGUI here, unlike in Unity.
			foreach (EventType guiEvent in new[] { EventType.Layout, EventType.Repaint })
			{
				Event.current.type = guiEvent;
				foreach (Behaviour b in LiveBehaviours()) if (b.isActiveAndEnabled && !b.destroyed) Call(b, "OnGUI", null);
			}
			foreach (var d in delayedDestroys.Where(d => d.Key <= Time.time).ToArray())
			{
				delayedDestroys.Remove(d);
				destroyQueue.Add(d.Value);
			}
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
		}

		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - FrameTime / 2; t += FrameTime) Step();
		}

		// Sends a message to every live behaviour, as Unity does for OnApplicationPause and OnApplicationQuit.
		public static void Broadcast(string message, object value)
		{
			foreach (Behaviour b in LiveBehaviours()) if (!b.destroyed) Call(b, message, value);
		}

		// Destroys every object, kept ones too, and clears the saved-state caches: a fresh start for a test.
		public static void Reset()
		{
			foreach (GameObject go in gameObjects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			gameObjects.Clear();
			destroyQueue.Clear();
			delayedDestroys.Clear();
			pendingScene = null;
			Time.Reset();
			Application.isQuitting = false;
			PlayerPrefs.loadedPath = null;
			Resources.cache.Clear();
			Input.keysUp.Clear();
		}

		static IEnumerable<Behaviour> LiveBehaviours()
		{
			return gameObjects.ToArray().Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.ToArray()).OfType<Behaviour>();
		}

		internal static void RequestScene(string name, AsyncOperation op)
		{
			pendingScene = name;
			pendingOperation = op;
		}

		static void LoadScene(string name)
		{
			foreach (GameObject go in gameObjects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevelName = name;
			if (SceneLoader != null) SceneLoader(name);
			// Every OnLevelWasLoaded gets level index 0 here, while Unity passes the build index
			// of the scene that was loaded.
			Broadcast("OnLevelWasLoaded", 0);
		}

		internal static void Awaken(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (active && !b.awoken) Awaken(b);
				else if (b.enabled && b.awoken) Call(b, active ? "OnEnable" : "OnDisable", null);
				if (!active && b is MonoBehaviour) ((MonoBehaviour)b).coroutines.Clear();
			}
			foreach (Transform child in go.transform) if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
		}

		// Makes a prefab's copy live: every object joins the scene and its behaviours wake.
		internal static void Enliven(GameObject go)
		{
			go.live = true;
			gameObjects.Add(go);
			foreach (Transform child in go.transform) Enliven(child.gameObject);
			if (go.transform.parent == null || go.transform.parent.gameObject.live && go.transform.parent.gameObject.activeInHierarchy)
				if (go.activeInHierarchy) WakeTree(go);
		}
		static void WakeTree(GameObject go)
		{
			if (!go.activeSelf) return;
			foreach (Component c in go.components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform) WakeTree(child.gameObject);
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.destroyed = true;
				go.transform.destroyed = true;
				if (go.transform.parent != null && !go.transform.parent.destroyed) go.transform.parent.children.Remove(go.transform);
				gameObjects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp == null) { obj.destroyed = true; return; }
			Behaviour b = comp as Behaviour;
			if (b != null && b.awoken && comp.gameObject.live)
			{
				if (b.enabled && comp.gameObject.activeInHierarchy) Call(b, "OnDisable", null);
				Call(b, "OnDestroy", null);
			}
			if (comp is MonoBehaviour) ((MonoBehaviour)comp).coroutines.Clear();
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			return m;
		}

		// Calls a message method by name, as Unity does; returns whether the component has one.
		internal static bool Call(Component c, string name, object value)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && value == null && ps[0].ParameterType.IsValueType) value = Activator.CreateInstance(ps[0].ParameterType);
			try
			{
				object result = m.Invoke(c, ps.Length == 0 ? null : new[] { value });
				if (result is IEnumerator && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		static bool Ready(object wait)
		{
			if (wait == null) return true;
			if (wait is WaitForSeconds) return ((WaitForSeconds)wait).until <= Time.time;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			// Any other yield, WaitForEndOfFrame included, resumes on the next coroutine pass
			// after Update, while Unity resumes WaitForEndOfFrame only after the frame has
			// rendered.
			return true;
		}

		internal static void Resume(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); more = false; co.stack.Clear(); }
				if (!co.owner.coroutines.Contains(co)) return;
				if (!more) { co.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) ((WaitForSeconds)y).until = Time.time + ((WaitForSeconds)y).seconds;
				co.waitingOn = y;
				return;
			}
			co.done = true;
			co.owner.coroutines.Remove(co);
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
