// Stand-in for Unity's NavMeshAgent, inspector attributes, KeyCode and UnityException: values only.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's NavMeshAgent, this stub only holds these settings and never moves its object.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float angularSpeed = 120f;
		public int avoidancePriority = 50;
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Menu = 319
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}
