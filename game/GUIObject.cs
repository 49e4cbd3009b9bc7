using UnityEngine;

/// <summary>
/// A picture, a text or an empty area placed by anchor and design offsets (scaled by xp/yp); drawn
/// or pressed as a button. State 1 is the first texture, state 2 the one given to loadTexture2.
/// </summary>
public class GUIObject
{
	public Rect rect;
	public Texture2D tx;
	public GUIStyle st;
	public float alpha = 1;
	public int state = 1;
	private string text;
	private Texture2D tx1;
	private Texture2D tx2;
	private float x0;
	private float y0;

	// Horizontal offset of the scrolling strip (DefaultGUI.startScroll) and the last button clicked.
	public static float scrollx;
	public static GUIObject clicked;

	public GUIObject(string s, TextAnchor a, float x, float y, GUIStyle style = null)
	{
		if (style == null)
		{
			tx = (Texture2D)Resources.Load(s, typeof(Texture2D));
			st = new GUIStyle();
			st.normal.background = tx;
		}
		else
		{
			text = s;
			st = style;
			tx = style.normal.background;
		}
		place(a, x, y);
	}

	public GUIObject(Texture2D t, TextAnchor a, float x, float y, GUIStyle style = null)
	{
		tx = t;
		st = style;
		if (st == null)
		{
			st = new GUIStyle();
			st.normal.background = tx;
		}
		place(a, x, y);
	}

	public GUIObject(TextAnchor a, float x, float y, float w, float h, bool flag)
	{
		place(a, x, y, w * DefaultGUI.xp, h * DefaultGUI.yp);
	}

	private void place(TextAnchor a, float x, float y)
	{
		// A text without a background gets the size of a menu button.
		if (tx == null) place(a, x, y, 180 * DefaultGUI.xp, 50 * DefaultGUI.yp);
		else place(a, x, y, tx.width * DefaultGUI.xp, tx.height * DefaultGUI.yp);
	}

	private void place(TextAnchor a, float x, float y, float w, float h)
	{
		// Offsets count inwards from the anchored edge, or from the centre.
		string n = a.ToString();
		x *= DefaultGUI.xp;
		y *= DefaultGUI.yp;
		if (n.EndsWith("Center")) x += (Screen.width - w) / 2;
		else if (n.EndsWith("Right")) x = Screen.width - w - x;
		if (n.StartsWith("Middle")) y += (Screen.height - h) / 2;
		else if (n.StartsWith("Lower")) y = Screen.height - h - y;
		rect = new Rect(x, y, w, h);
		x0 = x;
		y0 = y;
	}

	private Rect shrunk(float s)
	{
		return new Rect(rect.x + scrollx + s * DefaultGUI.xp, rect.y + s * DefaultGUI.yp, rect.width - 2 * s * DefaultGUI.xp, rect.height - 2 * s * DefaultGUI.yp);
	}

	private Color fade()
	{
		Color c = GUI.color;
		GUI.color = new Color(c.r, c.g, c.b, c.a * alpha);
		return c;
	}

	public void draw()
	{
		drawShrink(0);
	}

	public void drawShrink(float shrink)
	{
		if (text == null && tx == null) return;
		Color c = fade();
		if (text != null) GUI.Label(shrunk(shrink), text, st);
		else GUI.DrawTexture(shrunk(shrink), tx);
		GUI.color = c;
	}

	public void drawlabel()
	{
		Color c = fade();
		GUI.Label(shrunk(0), text, st);
		GUI.color = c;
	}

	public bool button()
	{
		return buttonShrink(0);
	}

	public bool buttonShrink(float shrink)
	{
		// The style shows the current texture only while the button is drawn (a skin style is shared).
		Texture2D old = st.normal.background;
		if (text == null || tx2 != null) st.normal.background = tx;
		Color c = fade();
		bool b = GUI.Button(shrunk(shrink), text == null ? "" : text, st);
		GUI.color = c;
		st.normal.background = old;
		if (b) clicked = this;
		// One fire press presses the selected button once, however often OnGUI runs in the frame.
		if (!b && DefaultGUI.fire && DefaultGUI.selected == this && GUI.enabled)
		{
			DefaultGUI.fire = false;
			b = true;
		}
		return b;
	}

	public void moveTo(float x, float y)
	{
		moveToTop(x - rect.width / 2, y - rect.height / 2);
	}

	public void moveToTop(float x, float y)
	{
		rect.x = x0 = x;
		rect.y = y0 = y;
	}

	public void loadTexture2(string path)
	{
		tx1 = tx;
		tx2 = (Texture2D)Resources.Load(path, typeof(Texture2D));
	}

	public void setTexture(int n)
	{
		state = n;
		tx = n == 2 ? tx2 : tx1;
	}

	public void animAlpha(float size)
	{
		alpha = size;
	}

	public void animAppearLeft(float size)
	{
		rect.x = x0 - (1 - size) * (x0 + rect.width);
	}

	public void animAppearRight(float size)
	{
		rect.x = x0 + (1 - size) * (Screen.width - x0);
	}

	public void animAppearBottom(float size)
	{
		rect.y = y0 + (1 - size) * (Screen.height - y0);
	}
}
