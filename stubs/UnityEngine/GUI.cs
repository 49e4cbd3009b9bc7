// Stand-in for the engine's immediate-mode GUI (UnityEngine: GUI, GUIStyle, GUIStyleState, GUISkin, RectOffset,
// TextAnchor, ScaleMode): nothing is drawn; every call is recorded for the frame, clicks and typing come from Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class DrawnItem
	{
		public string kind, text, texture, style;
		public Rect rect;
		public override string ToString() => kind + " " + rect + " '" + text + "' " + texture + " " + style;
	}

	public class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		/// <summary>
		/// Recorded rects and mouse hits ignore matrix here, whereas the engine transforms every
		/// control's drawing and input by it.
		/// </summary>
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static GUISkin skin { get; set; }
		internal static readonly GUISkin plain = new GUISkin();
		internal static string pendingClick, click;
		internal static Dictionary<int, string> pendingTyped = new Dictionary<int, string>(), typed = new Dictionary<int, string>();
		static List<DrawnItem> drawn = new List<DrawnItem>();
		static int fields;

		internal static void BeginFrame()
		{
			click = pendingClick; pendingClick = null;
			typed = pendingTyped; pendingTyped = new Dictionary<int, string>();
			drawn = new List<DrawnItem>();
			fields = 0;
		}
		internal static List<DrawnItem> EndFrame() { click = null; return drawn; }
		internal static void Reset()
		{
			color = Color.white; enabled = true; matrix = Matrix4x4.identity; skin = null;
			pendingClick = click = null; pendingTyped.Clear(); typed.Clear(); drawn = new List<DrawnItem>();
		}

		internal static void RecordPanels(IEnumerable<GameObject> active)
		{
			foreach (GameObject g in active)
				foreach (Component c in g.comps)
					if (c is UI.Image im) Record("image", new Rect(), g.name, im.sprite?.texture, null);
					else if (c is UI.Button bt && ((MonoBehaviour)bt).enabled)
					{
						Record("button", new Rect(), g.name, null, null);
						if (click is not null && string.Equals(g.name, click, StringComparison.OrdinalIgnoreCase)) { click = null; bt.onClick?.Invoke(); }
					}
		}

		// Inside a scroll view, rects are relative to its origin less the scroll position.
		static Vector2 scroll;
		static Rect Shift(Rect r) => new Rect(r.x + scroll.x, r.y + scroll.y, r.width, r.height);
		static void Record(string kind, Rect r, string text, Texture tex, GUIStyle style) =>
			drawn.Add(new DrawnItem { kind = kind, rect = Shift(r), text = text, texture = Name(tex) ?? Name(style?.normal.background), style = style?.name });
		// A texture without a name (rendered by the game) is told by its size.
		static string Name(Texture t) => t is null ? null : t.name != "" ? t.name : "generated " + t.width + "x" + t.height;

		public static void Label(Rect position, string text) => Record("label", position, text, null, null);
		public static void Label(Rect position, string text, GUIStyle style) => Record("label", position, text, null, style);

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("button", position, text, null, style);
			// A mouse press (a touch works it) inside the button presses it too, as on the engine.
			Vector3 m = Input.mousePosition;
			position = Shift(position);
			// This returns true in the frame the press begins, while the engine's button reports a
			// click only when the mouse is released over it after being pressed there.
			if (enabled && Input.GetMouseButtonDown(0) && m.x >= position.x && m.x < position.xMax && Screen.height - m.y >= position.y && Screen.height - m.y < position.yMax) return true;
			if (click is null || !enabled) return false;
			string bg = style?.normal.background?.name;
			bool hit = string.Equals(text?.Trim(), click, StringComparison.OrdinalIgnoreCase)
				|| bg is not null && (bg == click || bg.EndsWith("/" + click))
				|| string.IsNullOrEmpty(text) && bg is null && string.Equals(style?.name, click, StringComparison.OrdinalIgnoreCase);
			if (hit) click = null;
			return hit;
		}

		public static void DrawTexture(Rect position, Texture image) => Record("texture", position, null, image, null);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => Record("texture", position, null, image, null);

		public static string TextField(Rect position, string text, GUIStyle style)
		{
			if (typed.Remove(fields++, out string t)) text = t;
			Record("textfield", position, text, null, style);
			return text;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			// The scroll position comes back unchanged because no wheel or drag input reaches it,
			// whereas the engine returns the position as moved by the user.
			scroll = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y);
			return scrollPosition;
		}
		public static void EndScrollView() => scroll = new Vector2(0, 0);
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; } = Color.black;
	}

	public class RectOffset
	{
		public int left { get; set; }
		public int top { get; set; }
	}

	public class GUIStyle
	{
		public string name { get; set; } = "";
		public GUIStyleState normal { get; } = new GUIStyleState();
		public RectOffset padding { get; } = new RectOffset();
		public Font font { get; set; }
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public bool wordWrap { get; set; }
		public static implicit operator GUIStyle(string str) => str is null ? null : (GUI.skin ?? GUI.plain).GetStyle(str);
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);
		public Font font { get; set; }
		public GUIStyle label => GetStyle("label");
		public GUIStyle GetStyle(string styleName)
		{
			// An unknown name makes and keeps a new style here, whereas the engine's GetStyle
			// warns and returns its error style.
			if (!styles.TryGetValue(styleName, out GUIStyle s)) styles[styleName] = s = new GUIStyle { name = styleName, font = font };
			return s;
		}
	}
}
