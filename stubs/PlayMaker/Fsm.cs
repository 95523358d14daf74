// Stand-in for PlayMaker's Fsm, FsmStateAction and ActionHelpers: an action runs against an Fsm
// whose Event records the event name and raises EventSent.
using System;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		public string Name = "FSM";
		public GameObject Owner;
		public string LastEvent;
		public event Action<string> EventSent;

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			if (ownerDefault == null)
				return null;
			return ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? Owner : ownerDefault.GameObject.Value;
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null)
				Event(fsmEvent.Name);
		}

		public void Event(string eventName)
		{
			LastEvent = eventName;
			if (EventSent != null)
				EventSent(eventName);
		}
	}

	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; set; }
		public GameObject Owner { get { return Fsm == null ? null : Fsm.Owner; } }
		public bool Finished { get; set; }

		// Like PlayMaker's inspector, every variable field starts as an instance (None aside).
		protected FsmStateAction()
		{
			foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (typeof(NamedVariable).IsAssignableFrom(f.FieldType) && f.GetValue(this) == null)
					f.SetValue(this, Activator.CreateInstance(f.FieldType));
		}

		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public virtual void OnUpdate() { }

		public void Finish()
		{
			Finished = true;
		}
	}

	public static class ActionHelpers
	{
		public static PlayMakerFSM GetGameObjectFsm(GameObject go, string fsmName)
		{
			if (go == null)
				return null;
			foreach (PlayMakerFSM fsm in go.GetComponents<PlayMakerFSM>())
				if (fsm.FsmName == fsmName)
					return fsm;
			return null;
		}
	}
}
