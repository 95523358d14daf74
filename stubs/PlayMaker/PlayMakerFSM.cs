// Stand-in for PlayMaker's PlayMakerFSM component: holds an Fsm and runs actions given to RunAction,
// OnEnter at once and OnUpdate each frame until they finish.
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	Fsm fsm;
	readonly List<FsmStateAction> running = new List<FsmStateAction>();

	public Fsm Fsm
	{
		get
		{
			if (fsm == null)
				fsm = new Fsm { Owner = gameObject };
			return fsm;
		}
	}

	public string FsmName
	{
		get { return Fsm.Name; }
		set { Fsm.Name = value; }
	}

	public void RunAction(FsmStateAction action)
	{
		action.Fsm = Fsm;
		action.Finished = false;
		action.OnEnter();
		if (!action.Finished)
			running.Add(action);
	}

	void Update()
	{
		foreach (FsmStateAction action in running.ToArray())
			if (!action.Finished)
				action.OnUpdate();
		running.RemoveAll(a => a.Finished);
	}
}
