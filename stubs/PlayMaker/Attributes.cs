// Stand-in for PlayMaker's inspector attributes (ActionCategory, Tooltip, UIHint ...).
using System;

namespace HutongGames.PlayMaker
{
	public enum ActionCategory { Animator, Audio, GameObject }

	public enum UIHint { None, Tag, Layer, Variable }

	public class ActionCategoryAttribute : Attribute
	{
		public string Category;
		public ActionCategoryAttribute(string category) { Category = category; }
		public ActionCategoryAttribute(ActionCategory category) { Category = category.ToString(); }
	}

	public class TooltipAttribute : Attribute
	{
		public string Text;
		public TooltipAttribute(string text) { Text = text; }
	}

	public class UIHintAttribute : Attribute
	{
		public UIHint Hint;
		public UIHintAttribute(UIHint hint) { Hint = hint; }
	}

	public class RequiredFieldAttribute : Attribute { }

	public class CheckForComponentAttribute : Attribute
	{
		public Type Type;
		public CheckForComponentAttribute(Type type) { Type = type; }
	}

	public class ObjectTypeAttribute : Attribute
	{
		public Type ObjectType;
		public ObjectTypeAttribute(Type objectType) { ObjectType = objectType; }
	}
}
