/*
 * PlayMaker action that passes a 2D delta to a MobileFPSInput's CameraMove on entry and, when
 * everyFrame is set, on each update.
 */
using UnityEngine;


using HutongGames.PlayMaker;
[ActionCategory ("FPS")]
public class SetCameraMove : FsmStateAction {

	[ObjectType (typeof(MobileFPSInput))]
	public FsmObject input ;
	public FsmVector2 Delta ;
	[Tooltip ("Repeat every frame. Typically this would be set to True.")]
	public bool  everyFrame ;
	public SetCameraMove ()
	{
	}
	public override void Reset ()
	{
		Delta = null;
		everyFrame = true;
		
	}
	public override void OnEnter ()
	{
		DoSetValue ();
		if (!everyFrame) {
			Finish ();
		}
	}
	
	public override void OnUpdate ()
	{
		DoSetValue ();
	}
	void DoSetValue ()
	{
		// If either variable is set to None, the action skips this frame without touching the
		// camera.
		if (input.IsNone || Delta.IsNone) {
			return;
		}
		
		var obj =input.Value as MobileFPSInput ;
		obj.CameraMove(Delta.Value);
	}
}
