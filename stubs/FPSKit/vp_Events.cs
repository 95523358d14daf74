// Stand-in for the FPS kit's event types: vp_Value (Get/Set), vp_Message (Send), vp_Attempt (Try)
// and vp_Activity (Start/Stop), heard by registered objects through OnValue_, OnMessage_,
// OnAttempt_, OnStart_ and OnStop_ members.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// Register records, per prefix, the first member named prefix plus event name, searched from the
/// object's own type up through its bases.
/// </summary>
public abstract class vp_Event
{
	protected class Listener
	{
		public object Target;
		public string Prefix;
		public MemberInfo Member;
	}

	protected readonly List<Listener> listeners = new List<Listener>();
	protected abstract string[] Prefixes { get; }

	internal void Register(object target, string eventName)
	{
		foreach (string prefix in Prefixes)
			for (System.Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MemberInfo m = t.GetMember(prefix + eventName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).FirstOrDefault();
				if (m != null)
				{
					listeners.Add(new Listener { Target = target, Prefix = prefix, Member = m });
					break;
				}
			}
	}

	internal void Unregister(object target)
	{
		listeners.RemoveAll(l => l.Target == target);
	}

	// Calls every listener with that prefix and returns the last result (null when none answered).
	protected object Call(string prefix, object[] args)
	{
		object result = null;
		foreach (Listener l in listeners.Where(l => l.Prefix == prefix).ToArray())
		{
			MethodInfo m = (MethodInfo)l.Member;
			ParameterInfo[] ps = m.GetParameters();
			object[] a = ps.Length == 0 ? null : ps.Length == 1 && ps[0].ParameterType == typeof(object[]) ? new object[] { args } : args;
			result = m.Invoke(l.Target, a);
		}
		return result;
	}
}

public class vp_Value<V> : vp_Event
{
	V value;
	protected override string[] Prefixes { get { return new[] { "OnValue_" }; } }

	public V Get()
	{
		Listener l = listeners.FirstOrDefault();
		return l == null ? value : (V)((PropertyInfo)l.Member).GetValue(l.Target);
	}

	public void Set(V v)
	{
		value = v;
		foreach (Listener l in listeners.ToArray())
			((PropertyInfo)l.Member).SetValue(l.Target, v);
	}
}

public class vp_Message : vp_Event
{
	protected override string[] Prefixes { get { return new[] { "OnMessage_" }; } }

	public void Send(params object[] args)
	{
		Call("OnMessage_", args);
	}
}

public class vp_Attempt : vp_Event
{
	protected override string[] Prefixes { get { return new[] { "OnAttempt_" }; } }

	// With no listener nobody did it, so the attempt fails.
	public bool Try(params object[] args)
	{
		object r = Call("OnAttempt_", args);
		return r is bool && (bool)r;
	}
}

public class vp_Activity : vp_Event
{
	public bool Active;
	public object Argument;
	protected override string[] Prefixes { get { return new[] { "OnStart_", "OnStop_" }; } }

	public void Start(object argument = null)
	{
		Argument = argument;
		Active = true;
		Call("OnStart_", null);
	}

	public void Stop()
	{
		Active = false;
		Call("OnStop_", null);
	}

	/// <summary>
	/// Only Active is checked. The FPS kit's own TryStart also consults CanStart_ conditions that
	/// can refuse a start, but these are ignored here.
	/// </summary>
	public bool TryStart(object argument = null)
	{
		if (Active)
			return false;
		Start(argument);
		return true;
	}

	public bool TryStop(bool stopIfAllowed = true)
	{
		if (!Active)
			return false;
		if (stopIfAllowed)
			Stop();
		return true;
	}
}
