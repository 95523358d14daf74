// Stand-in for Unity's immediate-mode GUI and Handheld: they keep their settings and draw nothing.
// Event.current tells which of a frame's GUI events (layout, then repaint) OnGUI runs for.
namespace UnityEngine
{
	public enum AndroidActivityIndicatorStyle
	{
		DontShow = -1,
		Large = 0,
		InversedLarge = 1,
		Small = 2,
		InversedSmall = 3
	}

	public enum EventType
	{
		Repaint = 7,
		Layout = 8
	}

	public sealed class Event
	{
		public static readonly Event current = new Event();
		public EventType type;
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static void Label(string text) { }

		public static bool Button(string text)
		{
			return false;
		}
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}
}
