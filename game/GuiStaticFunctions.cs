using UnityEngine;

public class GuiStaticFunctions {

	public static Color default_color = Color.white;
	public static TextAnchor default_anchor = TextAnchor.MiddleCenter;
	static GUIStyle style;

	// size is a font size for a 640 pixel high screen; shadow draws a dark copy under the text.
	public static void showLabel(float x, float y, float w, float h, float size, string text, bool shadow){
		if(style == null){
			style = new GUIStyle();
			style.font = (Font)Resources.Load("newGUI/fontDinamic");
		}
		style.fontSize = (int)(size * Screen.height / 640f);
		style.alignment = default_anchor;
		if(shadow){
			style.normal.textColor = Color.black;
			GUI.Label(new Rect(x + 2, y + 2, w, h), text, style);
		}
		style.normal.textColor = default_color;
		GUI.Label(new Rect(x, y, w, h), text, style);
		// A colour or anchor set by the caller is for the next label only.
		default_color = Color.white;
		default_anchor = TextAnchor.MiddleCenter;
	}
}
