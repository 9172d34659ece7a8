// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle): OnGUI runs once a frame to draw and once
// more in a frame in which the host clicks. Buttons answer the click, repeat buttons and sliders the
// held mouse; labels, textures and buttons are recorded for the host to show (Host.Shown).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold }

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
	}

	public static class GUI
	{
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		static bool clickPass;

		/// <summary>One pass over every OnGUI: the click pass answers buttons, the other draws.</summary>
		internal static void Pass(bool click)
		{
			clickPass = click;
			groups.Clear();
			offset = new Vector2(0, 0);
			if (!click) Host.Shown.Clear();
			foreach (var b in Host.Behaviours()) Host.Call(b, "OnGUI");
		}

		static Rect OnScreen(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }
		static bool Held(Rect r) { return Host.mouseHeld && OnScreen(r).Contains(Host.mouse); }

		static void Record(string kind, string what, Rect r)
		{
			if (!clickPass) Host.Shown.Add(new Drawn { Kind = kind, What = what, Rect = OnScreen(r) });
		}

		static string Face(string text, GUIStyle style)
		{
			return style.normal.background != null ? style.normal.background.name : text;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", Face(text, style), position);
			return clickPass && Held(position);
		}

		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			Record("button", Face(text, style), position);
			return Held(position);
		}

		public static void Label(Rect position, string text) { Record("label", text, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", text, position); }

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null) { if (!clickPass) Debug.LogWarning("DrawTexture: no texture"); }
			else Record("texture", image.name, position);
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup() { offset = groups.Pop(); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Rect r = OnScreen(position);
			if (Held(position)) value = leftValue + (Host.mouse.x - r.x) / r.width * (rightValue - leftValue);
			Record("slider", value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), position);
			return value;
		}

		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			Rect r = OnScreen(position);
			if (Held(position)) value = topValue + (Host.mouse.y - r.y) / r.height * (bottomValue - topValue);
			Record("slider", value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), position);
			return value;
		}
	}
}
