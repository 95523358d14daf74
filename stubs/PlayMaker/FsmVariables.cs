// Stand-in for PlayMaker's variable types (FsmFloat, FsmInt ...), FsmEvent and FsmOwnerDefault.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class NamedVariable
	{
		public bool IsNone;
	}

	public class FsmFloat : NamedVariable
	{
		public float Value;
		public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
	}

	/// <summary>
	/// Unlike PlayMaker's FsmInt, this one has no implicit conversion from int, so an int has to be
	/// wrapped by hand.
	/// </summary>
	public class FsmInt : NamedVariable
	{
		public int Value;
	}

	public class FsmBool : NamedVariable
	{
		public bool Value;
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}

	public class FsmString : NamedVariable
	{
		public string Value = "";
		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}

	public class FsmVector2 : NamedVariable
	{
		public Vector2 Value;
		public static implicit operator FsmVector2(Vector2 value) { return new FsmVector2 { Value = value }; }
	}

	public class FsmVector3 : NamedVariable
	{
		public Vector3 Value;
		public static implicit operator FsmVector3(Vector3 value) { return new FsmVector3 { Value = value }; }
	}

	public class FsmGameObject : NamedVariable
	{
		public GameObject Value;
		public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
	}

	public class FsmObject : NamedVariable
	{
		public Object Value;
		public static implicit operator FsmObject(Object value) { return new FsmObject { Value = value }; }
	}

	public class FsmEvent
	{
		public string Name;
		public FsmEvent(string name) { Name = name; }
	}

	public enum OwnerDefaultOption { UseOwner, SpecifyGameObject }

	public class FsmOwnerDefault : NamedVariable
	{
		public OwnerDefaultOption OwnerOption;
		public FsmGameObject GameObject = new FsmGameObject();
	}
}
