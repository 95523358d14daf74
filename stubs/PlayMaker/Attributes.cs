// Stand-in for PlayMaker's inspector attributes (ActionCategory, Tooltip, UIHint ...).
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// Only three of PlayMaker's many action categories exist here.
	/// </summary>
	public enum ActionCategory { Animator, Audio, GameObject }

	public enum UIHint { None, Tag, Layer, Variable }

	public class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(string category) { }
		public ActionCategoryAttribute(ActionCategory category) { }
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text) { }
	}

	public class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint) { }
	}

	public class RequiredFieldAttribute : Attribute { }

	public class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type) { }
	}

	public class ObjectTypeAttribute : Attribute
	{
		public ObjectTypeAttribute(Type objectType) { }
	}
}
