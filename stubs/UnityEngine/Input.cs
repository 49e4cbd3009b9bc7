// Stand-in for the engine's input (UnityEngine: Input, KeyCode, Touch), fed by Engine.PressKey/HoldKey/SetAxis/
// SetButton/Touch/SetMouse. Coordinates as on the engine: pixels from the bottom-left corner.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, Home, Menu }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
	}

	public class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> buttons = new HashSet<string>();
		static Vector2?[] heldTouch = new Vector2?[2];
		static List<Vector2> taps = new List<Vector2>(), touches = new List<Vector2>();
		static bool mouseHeld, mousePending, mouseDown;
		static Vector3 mouse;

		internal static void BeginFrame()
		{
			down = pressed; pressed = new HashSet<KeyCode>();
			touches = heldTouch.Where(t => t.HasValue).Select(t => t.Value).Concat(taps).ToList(); taps.Clear();
			mouseDown = mousePending; mousePending = false;
		}
		internal static void EndFrame() { down.Clear(); mouseDown = false; }
		internal static void Reset()
		{
			pressed.Clear(); held.Clear(); down.Clear(); axes.Clear(); buttons.Clear();
			heldTouch = new Vector2?[2]; taps.Clear(); touches.Clear();
			mouseHeld = mousePending = mouseDown = false; mouse = Vector3.zero;
			Engine.JoystickNames = new string[0];
		}
		internal static void SetTouch(float x, float y, bool hold)
		{
			int half = x < Screen.width / 2f ? 0 : 1;
			heldTouch[half] = hold ? new Vector2(x, y) : null;
			if (!hold) taps.Add(new Vector2(x, y));
		}
		internal static void SetMouse(float x, float y, bool d)
		{
			mouse = new Vector3(x, y, 0);
			if (d && !mouseHeld) mousePending = true;
			mouseHeld = d;
		}

		public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => new Touch { position = touches[index] };
		/// <summary>
		/// An unknown axis gives 0 here, whereas the engine throws an ArgumentException for an axis
		/// that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
		/// <summary>
		/// Only button 0 is modelled, so any other button always reads false.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && (mouseHeld || mouseDown);
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static Vector3 mousePosition => mouse;
		public static string[] GetJoystickNames() => Engine.JoystickNames;
	}
}
