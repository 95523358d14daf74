// Stand-in for NGUI's EventDelegate: a callback, or a method named on a target, kept in lists and run in order.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Execute(list) runs entries in order and drops one-shot entries after they run. Add returns the
/// existing entry when the callback is already present.
/// </summary>
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	public bool oneShot;
	Callback mCallback;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			// A method with parameters gets their defaults, as NGUI passes parameters left unset.
			MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
				.Where(x => x.Name == methodName).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			if (m != null)
			{
				m.Invoke(target, m.GetParameters().Select(p => p.ParameterType.IsValueType ? System.Activator.CreateInstance(p.ParameterType) : null).ToArray());
				return true;
			}
		}
		Debug.LogWarning("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
		return false;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, callback, false);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		foreach (EventDelegate d in list)
			if (d != null && d.mCallback != null && d.mCallback == callback) return d;
		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		return Add(list, callback);
	}
}
