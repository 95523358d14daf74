// Stand-in for the community "Messenger" event hub: listeners added per message name are called by
// Broadcast with the same argument types; Cleanup drops them all.
using System;
using System.Collections.Generic;

/// <summary>
/// A Broadcast whose argument types differ from the listeners' finds no matching delegate and
/// silently does nothing.
/// </summary>
public static class Messenger
{
	static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	static void Add(string eventType, Delegate handler)
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		eventTable[eventType] = Delegate.Combine(d, handler);
	}

	static void Remove(string eventType, Delegate handler)
	{
		Delegate d;
		if (!eventTable.TryGetValue(eventType, out d))
			return;
		d = Delegate.Remove(d, handler);
		if (d == null)
			eventTable.Remove(eventType);
		else
			eventTable[eventType] = d;
	}

	static T Get<T>(string eventType) where T : class
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		return d as T;
	}

	public static void Cleanup() { eventTable.Clear(); }

	public static void AddListener(string eventType, Action handler) { Add(eventType, handler); }
	public static void AddListener<T>(string eventType, Action<T> handler) { Add(eventType, handler); }
	public static void AddListener<T, U, V>(string eventType, Action<T, U, V> handler) { Add(eventType, handler); }

	public static void RemoveListener(string eventType, Action handler) { Remove(eventType, handler); }

	public static void Broadcast(string eventType)
	{
		Action a = Get<Action>(eventType);
		if (a != null)
			a();
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		Action<T> a = Get<Action<T>>(eventType);
		if (a != null)
			a(arg1);
	}

	public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3)
	{
		Action<T, U, V> a = Get<Action<T, U, V>>(eventType);
		if (a != null)
			a(arg1, arg2, arg3);
	}
}
