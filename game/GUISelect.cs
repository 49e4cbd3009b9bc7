using UnityEngine;

/// <summary>
/// A labelled choice stepped with prev/next arrows; draw() is true when the choice changed.
/// </summary>
public class GUISelect
{
	public GUIObject bprev;
	public GUIObject bnext;
	public int selectval;
	private string[] options;
	private string label;
	private Rect rlabel;
	private Rect rvalue;

	public GUISelect(Rect r, string[] options, int selected, string label)
	{
		this.options = options;
		this.label = label;
		selectval = selected;
		// Label on the left 40% of the row, then the arrows around the chosen value.
		bprev = new GUIObject("newGUI/boton_previous_petit", TextAnchor.UpperLeft, (r.x + r.width * 0.4f) / DefaultGUI.xp, r.y / DefaultGUI.yp);
		bnext = new GUIObject("newGUI/boton_next_petit", TextAnchor.UpperLeft, 0, r.y / DefaultGUI.yp);
		bnext.moveToTop(r.xMax - bnext.rect.width, r.y);
		rlabel = new Rect(r.x, r.y, r.width * 0.4f, bprev.rect.height);
		rvalue = new Rect(bprev.rect.xMax, r.y, bnext.rect.xMin - bprev.rect.xMax, bprev.rect.height);
	}

	public bool draw()
	{
		int old = selectval;
		GUI.Label(rlabel, label, "leftlabelblack");
		if (bprev.button()) selectval = (selectval + options.Length - 1) % options.Length;
		if (bnext.button()) selectval = (selectval + 1) % options.Length;
		GUI.Label(rvalue, options[selectval], "centeredlabel");
		return selectval != old;
	}
}
