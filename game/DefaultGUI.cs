using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every menu screen: design scale, shared skin and back/next buttons, background and
/// title, key/stick/fire navigation through buttons, and the flag strip scrolling.
/// </summary>
public class DefaultGUI : MonoBehaviour
{
	// Every screen is laid out on a 960x640 design; xp and yp scale it to the real screen.
	public static float xp = 1;
	public static float yp = 1;
	public static GUISkin default_skin;
	public static Texture textoverlay;
	public static GUIObject botPrev;
	public static GUIObject botNext;
	public static bool joysticks_available;

	// Fire pressed this frame, and the button it presses.
	public static bool fire;
	public static GUIObject selected;

	public string title;
	public bool has_bg;
	public bool title_anim;
	public string back_button = "main_menu";
	public List<GUIObject> buttons = new List<GUIObject>();
	public int button_selected;
	public string anim_button_name = "";
	public bool jumpingScene;
	public float diffTime;
	public Rect fullWindowRect;
	public float ouya_offset;
	public float finalh;

	public bool has_scrolling;
	public float scrollWidth;
	public int scrollCount;
	public Rect scrollRect;
	public float scrollDest;
	public int scrollCurrentSelection;

	private float start_time;
	private Texture bgtex;
	private bool stick_held;
	// Fire held on arrival must be released before it presses anything.
	private bool fire_held = true;
	private float scroll_pos;
	private float drag_x;
	private bool dragging;
	private Rect anim_rect;

	public void Start()
	{
		xp = Screen.width / 960f;
		yp = Screen.height / 640f;
		finalh = Screen.height / yp;
		fullWindowRect = new Rect(0, 0, Screen.width, Screen.height);
		if (GlobalData.isOUYA) ouya_offset = 20;
		default_skin = (GUISkin)Resources.Load("newGUI/default_skin", typeof(GUISkin));
		textoverlay = (Texture)Resources.Load("newGUI/blackBackGround", typeof(Texture2D));
		bgtex = (Texture)Resources.Load("newGUI/fons", typeof(Texture2D));
		botPrev = new GUIObject("newGUI/boton_previous", TextAnchor.LowerLeft, 20, 20);
		botNext = new GUIObject("newGUI/boton_next", TextAnchor.LowerRight, 20, 20);
		fire = false;
		selected = null;
		start_time = Time.time;
		CustomStart();
	}

	public void Update()
	{
		diffTime = Time.time - start_time;
		CustomUpdate();
		// One step per key press or per push of the stick past half way.
		int d = 0;
		if (Input.GetKeyDown(KeyCode.LeftArrow)) d = -1;
		if (Input.GetKeyDown(KeyCode.RightArrow)) d = 1;
		float ax = CustomInputManager.GetAxis("X", 0);
		bool st = Mathf.Abs(ax) > 0.5f;
		if (st && !stick_held && d == 0) d = ax > 0 ? 1 : -1;
		stick_held = st || d != 0;
		if (d != 0 && buttons.Count > 0)
		{
			button_selected = Mathf.Clamp(button_selected + d, 0, buttons.Count - 1);
			CustomNavigation();
		}
		bool f = navigateSelect();
		fire = f && !fire_held;
		fire_held = f;
		selected = button_selected >= 0 && button_selected < buttons.Count ? buttons[button_selected] : null;
		if (Input.GetKeyDown(KeyCode.Escape)) goBack();
		if (has_scrolling) updateScroll();
	}

	public void OnGUI()
	{
		GUI.skin = default_skin;
		GUI.color = Color.white;
		if (has_bg) GUI.DrawTexture(fullWindowRect, bgtex);
		if (title != null && title != "")
		{
			// The title slides in from the left during the first half second.
			float t = title_anim && diffTime < 0.5f ? diffTime * 2 : 1;
			GUI.Label(new Rect(20 * xp - (1 - t) * 620 * xp, 16 * yp, 600 * xp, 50 * yp), title, "leftlabelwhite");
		}
		CustomGUI();
	}

	private void updateScroll()
	{
		// The strip follows a drag inside scrollRect (mouse coordinates) and snaps to the nearest
		// flag on release; otherwise it eases towards scrollDest.
		float w = scrollWidth * xp;
		Vector3 m = Input.mousePosition;
		if (Input.GetMouseButtonDown(0) && m.x >= scrollRect.xMin && m.x <= scrollRect.xMax && m.y >= scrollRect.yMin && m.y <= scrollRect.yMax)
		{
			dragging = true;
			drag_x = m.x - scroll_pos;
		}
		if (dragging)
		{
			scroll_pos = m.x - drag_x;
			int n = Mathf.Clamp((int)Mathf.Floor(0.5f - scroll_pos / w), 0, scrollCount - 1);
			scrollCurrentSelection = -n;
			if (!Input.GetMouseButton(0))
			{
				dragging = false;
				snap(n);
			}
		}
		else scroll_pos += (scrollDest - scroll_pos) * 0.25f;
	}

	private void snap(int n)
	{
		button_selected = n;
		scrollDest = -n * scrollWidth * xp;
		scrollCurrentSelection = -n;
		CustomNavigation();
	}

	public void startScroll()
	{
		// The selected flag sits in the middle of the screen.
		GUIObject.scrollx = (Screen.width - scrollWidth * xp) / 2 + scroll_pos;
		GUIObject.clicked = null;
	}

	public void endScroll()
	{
		GUIObject.scrollx = 0;
		// A flag tapped in the strip becomes the selection.
		if (GUIObject.clicked != null && buttons.IndexOf(GUIObject.clicked) >= 0) snap(buttons.IndexOf(GUIObject.clicked));
	}

	public void jumpScene(string scene)
	{
		jumpingScene = true;
		Application.LoadLevel(scene);
	}

	public void fireButtonAnim(string name, Rect r)
	{
		anim_button_name = name;
		anim_rect = r;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "onupdate", "buttonAnim", "time", 0.3f, "easetype", "easeOutCubic"));
	}

	private void buttonAnim(float size)
	{
		// The pressed button grows back from 80% of its size; buttonUpdate receives each step.
		Rect r = anim_rect;
		float k = (1 - size) * 0.1f;
		buttonUpdate(new Rect(r.x + r.width * k, r.y + r.height * k, r.width * (1 - 2 * k), r.height * (1 - 2 * k)));
	}

	public virtual void buttonUpdate(Rect r)
	{
		if (anim_button_name == "prev") botPrev.rect = r;
		else if (anim_button_name == "next") botNext.rect = r;
	}

	public bool navigateSelect()
	{
		return Input.GetKey(KeyCode.Return) || CustomInputManager.GetButton("O", 0) || CustomInputManager.GetButton("O", 1);
	}

	public bool navigateAny()
	{
		return navigateSelect() || CustomInputManager.GetButton("U", 0) || CustomInputManager.GetButton("Y", 0) || CustomInputManager.GetButton("A", 0);
	}

	public static void showOUYAButton(float x, float y, string button)
	{
		GUI.DrawTexture(new Rect(x, y, 40 * xp, 40 * yp), (Texture)Resources.Load("newGUI/ouya_" + button, typeof(Texture2D)));
	}

	public bool esAS()
	{
		return false;
	}

	public virtual void goBack()
	{
		fireButtonAnim("prev", botPrev.rect);
		jumpScene(back_button);
	}

	public virtual void drawText(float x, float y, float w, float h, string t, Color c, TextAnchor a)
	{
		GUIStyle s = new GUIStyle();
		s.normal.textColor = c;
		s.alignment = a;
		GUI.Label(new Rect(x, y, w, h), t, s);
	}

	public virtual void drawText(float x, float y, float w, float h, int t, Color c, TextAnchor a)
	{
		drawText(x, y, w, h, "" + t, c, a);
	}

	public virtual string cleanText(string str, int max)
	{
		return str.Length > max ? str.Substring(0, max) : str;
	}

	public virtual int findColorIndex(string col)
	{
		return 0;
	}

	public virtual IEnumerator downloadTexture() { yield break; }
	public virtual IEnumerator downloadTeams(string count) { yield break; }
	public virtual IEnumerator downloadList() { yield break; }
	public virtual IEnumerator uploadTeams() { yield break; }
	public virtual void CustomStart() {}
	public virtual void CustomUpdate() {}
	public virtual void CustomGUI() {}
	public virtual void CustomNavigation() {}
	public virtual void startAnimUpdate(float size) {}
	public virtual void startAnimUpdate2(float size) {}
	public virtual void startAnimAlpha(float size) {}
	public virtual void start2AnimAlpha() {}
	public virtual void startAnimComplete() {}
	public virtual void startSkipUpdate(float size) {}
	public virtual void DoMyWindow(int wid) {}
	public virtual void showPartido(Partido p, Rect r, float extra) {}
	public virtual void showControlText(string t1, string t2, string t3) {}
	public virtual void saveTeams() {}
	public virtual void saveState() {}
	public virtual void saveTeamChanges() {}
}
