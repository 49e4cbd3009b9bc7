/*
 * Lets the player restyle the team in the static teamedit field, which must be set before this
 * screen starts because CustomStart reads its stored style and colors. CustomStart builds five
 * GUISelect pickers seeded from those values. CustomGUI copies the picks back into teamedit,
 * regenerates the crest and kit textures through TextureGen, saves all teams and puts the kit on
 * the preview mesh. A redraw flag links the two: any picker change sets it, and the next GUI pass
 * regenerates once and clears it.
 */
using System;
using UnityEngine;

[Serializable]
public class TeamEdit : DefaultGUI
{
	
	private GUIObject player;
	
	private GUIObject escudo;
	
	private GUIObject bg;
	
	private Rect input_rect;
	
	public GUISelect shirt_type;
	
	public GUISelect col_base;
	
	public GUISelect col_overlay;
	
	public GUISelect col_pants;
	
	public GUISelect col_dorsal;
	
	public GameObject textgenobj;
	
	public TextureGen textgen;
	
	public Transform mesh;
	
	[NonSerialized]
	public static Team teamedit;
	
	/// <summary>
	/// Starts true, so the first GUI pass builds the textures, marks the team edited and saves
	/// teams before anything is changed.
	/// </summary>
	private bool redraw = true;
	
	private string[] color_types;
	
	/// <summary>
	/// Index-parallel with color_types: entry q of each names the same choice, and a picker's
	/// selectval indexes both.
	/// </summary>
	private string[] color_codes = new string[]{
		"FFFFFF",
		"000000",
		"FF0000",
		"7d001b",
		"a00035",
		"007F00",
		"1e9d00",
		"00ff12",
		"002973",
		"005ba1",
		"5fb9ff",
		"fffc00",
		"ffd200",
		"ff9000",
		"f99799",
		"8c00cd",
		"49008f",
		"66FFFF",
		"993300",
		"3F00FF",
		"120a8f",
		"FBEC5D",
		"E4007C"};
	
	public override void CustomStart()
	{
		// Must keep the same order and count as color_codes, because CustomGUI uses a picker index
		// directly on color_codes.
		color_types = new string[]{
			LocaleManager.getLiteral("White"),
			LocaleManager.getLiteral("Black"),
			LocaleManager.getLiteral("Red"),
			LocaleManager.getLiteral("Dark Red"),
			LocaleManager.getLiteral("Maroon"),
			LocaleManager.getLiteral("Dark Green"),
			LocaleManager.getLiteral("Light Green"),
			LocaleManager.getLiteral("Spring bud"),
			LocaleManager.getLiteral("Dark Blue"),
			LocaleManager.getLiteral("Blue"),
			LocaleManager.getLiteral("Light Blue"),
			LocaleManager.getLiteral("Yellow"),
			LocaleManager.getLiteral("Dark yellow"),
			LocaleManager.getLiteral("Orange"),
			LocaleManager.getLiteral("Pink"),
			LocaleManager.getLiteral("Magenta"),
			LocaleManager.getLiteral("Purple"),
			LocaleManager.getLiteral("Cyan"),
			LocaleManager.getLiteral("Brown"),
			LocaleManager.getLiteral("Indigo"),
			LocaleManager.getLiteral("Ultramarine"),
			LocaleManager.getLiteral("Maize"),
			LocaleManager.getLiteral("Mexican Pink")};
		textgen = (textgenobj.GetComponent(typeof(TextureGen)) as TextureGen);
		mesh = GameObject.Find("player 1").transform.Find("player_normal_mesh");
		bg = new GUIObject("newGUI/fondo_grupos", TextAnchor.MiddleCenter, 0, 0, null);
		player = new GUIObject(TextAnchor.MiddleRight, 90, 0, 300, 600, false);
		var outer_box = new Rect(-64 * DefaultGUI.xp / 2, Screen.height / 2 - 420 * DefaultGUI.yp, 1024 * DefaultGUI.xp, 840 * DefaultGUI.yp);
		input_rect = new Rect(50 * DefaultGUI.xp, outer_box.yMin + 230 * DefaultGUI.yp, 500 * DefaultGUI.xp, 50 * DefaultGUI.yp);
		// Shirt style is stored in teamedit as the picker index itself, not converted the way the
		// colors are.
		shirt_type = new GUISelect(new Rect(50 * DefaultGUI.xp, outer_box.yMin + 350 * DefaultGUI.yp, 500 * DefaultGUI.xp, 220 * DefaultGUI.yp), new string[]{
			LocaleManager.getLiteral("Plain"),
			LocaleManager.getLiteral("Vert.Lines"),
			LocaleManager.getLiteral("Horiz.Lines"),
			LocaleManager.getLiteral("Wide Vert."),
			LocaleManager.getLiteral("Diag.Line"),
			LocaleManager.getLiteral("Wide Horiz."),
			LocaleManager.getLiteral("Sleeves"),
			LocaleManager.getLiteral("Half"),
			LocaleManager.getLiteral("Diagonal"),
			LocaleManager.getLiteral("Top Lines")}, teamedit.shirt_type, LocaleManager.getLiteral("Shirt style"));
		col_base = new GUISelect(new Rect(50 * DefaultGUI.xp, outer_box.yMin + 410 * DefaultGUI.yp, 500 * DefaultGUI.xp, 220 * DefaultGUI.yp), color_types, findColorIndex(teamedit.col_base), LocaleManager.getLiteral("Base color"));
		col_overlay = new GUISelect(new Rect(50 * DefaultGUI.xp, outer_box.yMin + 470 * DefaultGUI.yp, 500 * DefaultGUI.xp, 220 * DefaultGUI.yp), color_types, findColorIndex(teamedit.col_overlay), LocaleManager.getLiteral("Overlay color"));
		col_pants = new GUISelect(new Rect(50 * DefaultGUI.xp, outer_box.yMin + 530 * DefaultGUI.yp, 500 * DefaultGUI.xp, 220 * DefaultGUI.yp), color_types, findColorIndex(teamedit.col_pants), LocaleManager.getLiteral("Pants color"));
		col_dorsal = new GUISelect(new Rect(50 * DefaultGUI.xp, outer_box.yMin + 590 * DefaultGUI.yp, 500 * DefaultGUI.xp, 220 * DefaultGUI.yp), color_types, findColorIndex(teamedit.col_dorsal), LocaleManager.getLiteral("Number color"));
		escudo = new GUIObject(teamedit.getEscut(), TextAnchor.MiddleRight, 90, 0, null);
		this.title = teamedit.name;
		this.has_bg = true;
		this.title_anim = true;
	}
	
	public override void CustomUpdate()
	{
	}
	
	/// <summary>
	/// Left-pads col with zeros to six characters and then matches it case-insensitively in
	/// color_codes. Null, empty or unknown codes give 0, and codes longer than six characters are
	/// left unpadded. Example: "0" becomes "000000" and returns 1, and "7D001B" matches "7d001b"
	/// and returns 3.
	/// </summary>
	public override int findColorIndex(string col)
	{
		int color_index;
		if (col == null || col == String.Empty)
		{
			color_index = 0;
		}
		else
		{
			int q = 0;
			int s = 6 - col.Length;
			for (; q < s;q++)
			{
				col = "0" + col;
			}
			q = 0;
			// The empty body only advances q to the first match, so q ends equal to
			// color_codes.Length when nothing matches.
			for (; q < color_codes.Length && color_codes[q].ToUpper() != col.ToUpper(); q++)
			{
			}
			color_index = ((q >= color_codes.Length)?(0):(q));
		}
		return color_index;
	}
	
	public override void CustomGUI()
	{
		bg.draw();
		if (redraw)
		{
			teamedit.shirt_type = this.shirt_type.selectval;
			teamedit.col_base = this.color_codes[this.col_base.selectval];
			teamedit.col_overlay = this.color_codes[this.col_overlay.selectval];
			teamedit.col_pants = this.color_codes[this.col_pants.selectval];
			teamedit.col_dorsal = this.color_codes[this.col_dorsal.selectval];
			textgen.setColors(teamedit.shirt_type, teamedit.col_base, teamedit.col_overlay, teamedit.col_pants, teamedit.col_dorsal);
			// The crest is rendered and handed to textgen before the kit texture is rendered. Both
			// texture names are keyed by team id.
			Texture2D escutasset = textgen.saveTexture("escut_" + teamedit.id, true);
			escudo.tx = escutasset;
			textgen.setEscut(escutasset);
			teamedit.edited = true;
			XMLParser.saveTeams();
			mesh.GetComponent<Renderer>().material.mainTexture = textgen.saveTexture("team_" + teamedit.id, false);
			redraw = false;
		}
		escudo.drawShrink(-40);
		this.player.draw();
		// Name edits go straight into teamedit but do not set redraw, so they are written out only
		// by saveTeamChanges or a later picker change.
		teamedit.name = GUI.TextField(input_rect, teamedit.name, "textfield");
		// Each draw returns true when its selection changed, and the regeneration runs on the next
		// GUI pass.
		if (shirt_type.draw())
		{
			redraw = true;
		}
		if (col_base.draw())
		{
			redraw = true;
		}
		if (col_overlay.draw())
		{
			redraw = true;
		}
		if (col_pants.draw())
		{
			redraw = true;
		}
		if (col_dorsal.draw())
		{
			redraw = true;
		}
		if (DefaultGUI.botNext.button())
		{
			this.saveTeamChanges();
			this.goBack();
		}
		// Skips saveTeamChanges, although color changes were already saved during redraw.
		if (DefaultGUI.botPrev.button())
		{
			this.goBack();
		}
	}
	
	public override void saveTeamChanges()
	{
		XMLParser.saveTeams();
	}
	
	/// <summary>
	/// Plays the prev-button animation even when reached from Next.
	/// </summary>
	public override void goBack()
	{
		fireButtonAnim("prev", DefaultGUI.botPrev.rect);
	
		jumpScene("select_team");
	}
	
	public override void buttonUpdate(Rect r)
	{
		base.buttonUpdate(r);
	}
}
