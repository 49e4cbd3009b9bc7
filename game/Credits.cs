/*
 * Runs the credits screen as an endless slideshow of localized title and credit pairs. Two iTween
 * value tweens drive each slide. One moves anim_pos from 1 to 0 with an elastic ease to slide the
 * text in. The other fades anim_alpha from 0 to 1, starting half a second later on the first
 * slide. When the slide tween completes, startAnimComplete picks the next pair and schedules both
 * tweens again after a three-second hold.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Credits : DefaultGUI {
	
	public GUIObject bg;
	public GUIObject logo;
	public GUIObject player;
	private GameObject playerobject;
	private string[] titles = {"","GameDesign","Programming","2Dart","3Dart","Animation","Music&soundeffects","Database","QATesters","Marketing","Community&support","","SpecialThanks","Dedicatedtoourkids",""};
	private string[] credits = {"aU-Playonlineproduction","Game_design_2","Programming_2","2d_art_2","2d_art_2","Animation_2","Music_2","Database_2","QA_testers_2","Marketing_2","Community_2","Powered_2","to_fans_2","special_2","copyright_2"};
	public Rect r;
	public GUIStyle gs;
	public float anim_pos;
	public float anim_alpha;
	public int current;
	public int next;
	
	public override void CustomStart() {
		int j;
		
		// Both arrays hold fifteen entries, so the credits length also bounds titles; each key is
		// replaced in place by its localized text.
		for(j=0;j<credits.Length;j++)
		{
			titles[j]=LocaleManager.getLiteral(titles[j]);
			credits[j] =LocaleManager.getLiteral(credits[j]);
		}
		has_bg = true;
		title_anim = true;
		bg = new GUIObject("newGUI/pastilla_tria_camisetas",TextAnchor.MiddleCenter,0,0,null);
		logo = new GUIObject("newGUI/logo_striker_soccer",TextAnchor.UpperCenter,0,-30,null);
		player = new GUIObject(TextAnchor.MiddleRight,60,0,300,600,false);
		
		playerobject = GameObject.Find("player 1/player_normal_mesh");
		
		gs = new GUIStyle();
		gs.font = default_skin.font;
		gs.wordWrap = true;
		gs.fontSize = default_skin.label.fontSize;
		r = new Rect(0,0,10,10);
		
		anim_pos = 1f;
		iTween.ValueTo(gameObject,new Hash{{"from",1f},{"to",0f},{"onupdate","startAnimUpdate"},{"onstart","start2AnimAlpha"},{"oncomplete","startAnimComplete"},{"time",2},{"delay",0},{"easetype","easeOutElastic"}});
		anim_alpha = 0f;
		iTween.ValueTo(gameObject,new Hash{{"from",0f},{"to",1f},{"onstart","start2AnimAlpha"},{"onupdate","startAnimAlpha"},{"time",1},{"delay",0.5f},{"easetype","easeOutQuad"}});
		
		buttons.Add(botPrev);
	}
	
	public override void startAnimUpdate(float size) {
		// Copying next into current on every tween step makes the new pair appear on the first
		// frame of its slide, while the old pair stays visible through the hold.
		current = next;
		anim_pos =size;
	}
	
	public override void start2AnimAlpha()
	{
		anim_alpha = 0f;
	}
	
	public override void startAnimAlpha(float size) {
		anim_alpha =size;
	}
	
	public override void startAnimComplete() {
		next = current+1;
		// Wraps after the last pair, so index 14 is followed by 0.
		if (next>= credits.Length) next = 0;
		iTween.ValueTo(gameObject,new Hash{{"from",1f},{"to",0f},{"onupdate","startAnimUpdate"},{"oncomplete","startAnimComplete"},{"onstart","start2AnimAlpha"},{"time",2},{"delay",3},{"easetype","easeOutElastic"}});
		iTween.ValueTo(gameObject,new Hash{{"from",0f},{"to",1f},{"onupdate","startAnimAlpha"},{"onstart","start2AnimAlpha"},{"time",1},{"delay",3},{"easetype","easeOutQuad"}});
	}
	
	public override void CustomUpdate() {
		
	}
	
	public override void CustomGUI() {
		bg.draw();
		logo.drawShrink(40f);
		// The x offset is panel width times anim_pos: at 1 the text starts one full width to the
		// right, and at 0 it rests at x 0.
		drawText(0+bg.rect.width*anim_pos,bg.rect.y,bg.rect.width,bg.rect.height,current,Color.black,TextAnchor.MiddleCenter);
		player.draw();
		if (botPrev.button()) goBack();
	}
	
	public override void drawText(float x,float y,float w,float h,int t,Color c,TextAnchor a)
	{
		r.xMin = x;
		r.yMin = y;
		r.xMax = x + w; 
		r.yMax = y + h;
		
		gs.alignment = a;
		
		Color cgui = GUI.color;
		// Only the alpha of GUI.color changes, and it stays set for whatever is drawn after this
		// call.
		cgui.a=anim_alpha;
		GUI.color = cgui;
		
		gs.normal.textColor = Color.red;
		GUI.Label(r,titles[t],gs);
		
		gs.normal.textColor = c;
		GUI.Label(r,credits[t],gs);
		
	}
	
	public override void goBack() {
		fireButtonAnim("prev", botPrev.rect);
		jumpScene("main_menu");
        GlobalData.state = GameState.MAIN_MENU;
	}
}
