// Stand-in for the FPS kit's vp_Timer: callbacks run after a delay of game time, ticked by a hidden
// object; a Handle follows one timer (Active, Paused, Cancel).
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
	public delegate void Callback();

	public class Handle
	{
		internal float remaining;
		internal Callback callback;
		internal bool active;

		public bool Active { get { return active; } }
		public bool Paused { get; set; }

		public void Cancel()
		{
			active = false;
			Paused = false;
			timers.Remove(this);
		}
	}

	static vp_Timer instance;
	static readonly List<Handle> timers = new List<Handle>();

	public static void In(float delay, Callback callback, Handle timerHandle = null)
	{
		if (instance == null)
		{
			foreach (Handle old in timers.ToArray())
				old.Cancel();
			GameObject go = new GameObject("Timers");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<vp_Timer>();
		}
		Handle h = timerHandle ?? new Handle();
		h.Cancel();
		h.remaining = delay;
		h.callback = callback;
		h.active = true;
		timers.Add(h);
	}

	void Update()
	{
		foreach (Handle h in timers.ToArray())
		{
			if (!h.active || h.Paused)
				continue;
			h.remaining -= Time.deltaTime;
			if (h.remaining > 0)
				continue;
			h.Cancel();
			if (h.callback != null)
				h.callback();
		}
	}
}
