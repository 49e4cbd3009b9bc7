/*
 * Downloads one shared team set, chosen by the static id, and shows a preview before installing
 * it. The reply to the first request is a comma-separated header line, whose third field becomes
 * the title, followed by team XML that is parsed into teams and kept in xml. CustomUpdate then
 * renders one preview kit per frame for the first six teams, and CustomGUI shows them with the
 * remaining team names. Accepting writes the XML to storage, sends a second request with count 1,
 * and generates crest and kit textures for every team, one team per frame, before returning to the
 * main menu.
 */
using UnityEngine;
using System.Collections;
using System.Net;
using Boo.Lang;
using System.IO;

[System.Serializable]
public class CustomTeamDownload : DefaultGUI {
	private bool download_done = false;
	private bool parse_done = false;
	public static string id = "";
    private GUIObject[] escuts;
    private GUIObject escut_bg;
    private GUIObject bg;
    public Team[] teams;
    public Rect fulls;
	public string xml = "";
	
	public GameObject textgenobj;
	public TextureGen textgen;
	
	public override void CustomStart()
    {
		textgen = textgenobj.GetComponent<TextureGen>();
        bg = new GUIObject("newGUI/fondo_grupos", TextAnchor.MiddleCenter, 0, 0, null);
        escut_bg = new GUIObject("newGUI/escutbg", TextAnchor.MiddleCenter, 0, 0, null);
        title = LocaleManager.getLiteral("Custom team");
        has_bg = true;
        title_anim = true;
        fulls = new Rect(0, 0, Screen.width, Screen.height);
        escuts = new GUIObject[6];
        
        
		StartCoroutine (downloadTeams("0"));
    }
	private int current = 0;
	private bool generate_escuts = false;

    public override void CustomUpdate()
    {
        if (!download_done && parse_done)
        {
			// Runs only between parsing and the sixth preview, one team per frame, so the set must
			// hold at least six teams.
			textgen.setColors(teams[current].shirt_type, teams[current].col_base, teams[current].col_overlay,
			                  teams[current].col_pants,  teams[current].col_dorsal);
			Texture2D tx = textgen.getTexture2D(true);
			// Previews form a 3 by 2 grid: the column is current % 3 stepping 180 from 50, and the
			// row is current / 3 stepping 230 from -115, so team 4 lands at 230, 115. The
			// generated kit texture is then assigned to tx.
			escuts[current] = new GUIObject("newGUI/banderes/croatia", TextAnchor.MiddleLeft, (current % 3) * 180 + 50, (current / 3) * 230 - 115, null);
        	escuts[current].tx = tx;
			
			current++;
			if (current>=6) download_done = true;
			
        }
        else if (generate_escuts && current<teams.Length)
        {
			// Each team's crest is saved as escut_ plus its id and set on the generator, and then
			// the full kit is saved as team_ plus its id.
			teams[current].edited=false;
			textgen.setColors(teams[current].shirt_type, teams[current].col_base, teams[current].col_overlay,
			                  teams[current].col_pants,  teams[current].col_dorsal);
			
			Texture2D texture_escut = textgen.saveTexture("escut_"+teams[current].id,true);
			textgen.setEscut(texture_escut);
			
			textgen.saveTexture("team_"+teams[current].id,false);
			
			current++;
			if (current>=teams.Length)
			{
				GlobalData.state = GameState.MAIN_MENU;
				jumpScene("main_menu");
			}
			
			
        }
    }

    public override void CustomGUI()
    {	if (!download_done || generate_escuts) GUI.Label(fulls, LocaleManager.getLiteral("Loading"), "centeredlabel");
        else
        {
            bg.draw();
            int j = 0;
            for (j = 0; j < escuts.Length; j++)
            {
                escut_bg.rect.x = escuts[j].rect.x - 11 * xp;
                escut_bg.rect.y = escuts[j].rect.y - 11 * yp;
                escut_bg.draw();
                escuts[j].draw();
                GUI.Label(new Rect(escuts[j].rect.x, escuts[j].rect.yMax - 0 * yp, escuts[j].rect.width, 40 * yp), teams[j].name, "centeredlabel");
            }
            GUI.Label(new Rect(580 * xp, escuts[0].rect.y, 360 * xp, 40 * yp), LocaleManager.getLiteral("Other teams"), "leftlabelred");
            for (j = 6; j < teams.Length; j++)
            {
                // Teams after the sixth are listed as text rows 30 units apart, with team 6 one
                // row below the top of the first crest.
                GUI.Label(new Rect(580 * xp, escuts[0].rect.y + (j - 5) * 30 * yp, 360 * xp, 40 * yp), teams[j].name, "leftlabelblack");
            }
            if (botNext.button())
            {
            	if (GlobalData.isEditorOpen)
            		saveTeams();
            	else
            	{
					// Outside editor mode, a PlayerPrefs counter allows three sets to be
					// installed; from the fourth on, Next requests the team_editor purchase
					// instead.
					int num_sets = PlayerPrefs.GetInt("num_sets_download",0);
					if (num_sets<3)
					{
						num_sets++;
						PlayerPrefs.SetInt("num_sets_download",num_sets);
						PlayerPrefs.Save();
						saveTeams();
					}
					else InAppPayments.requestPurchase("team_editor");
            	}
            }
        }
        if (botPrev.button()) goBack();
    }
	
	public override IEnumerator downloadTeams(string count)
	{
        ServicePointManager.Expect100Continue = false;
		WWWForm form = new WWWForm();
		form.AddField("id",""+id);
		form.AddField("count",count);
		WWW upload = new WWW("http://www.teamsets.example/striker_soccer_euro/set.php",form);
		while (!upload.isDone) yield return upload;
		// Only the count 0 request parses its reply; the count 1 request sent by saveTeams ignores
		// it.
		if (count=="0")
		{
			int ind = upload.text.IndexOf("\n");
			// A failed request or a reply without the header line goes back to the list.
			if (ind < 0) { goBack(); yield break; }
			string first = upload.text.Substring(0,ind);
			string second = upload.text.Substring(ind+1);
			
			string[] cachos = first.Split(",".ToCharArray());
			title = cachos[2];
			teams = XMLParser.loadTeamsBytes(second);
			xml = second;
			parse_done = true;
		}
	}
	
	public override void buttonUpdate(Rect r)
    {
        base.buttonUpdate(r);
    }

    public override void goBack() {
        fireButtonAnim("prev", botPrev.rect);
        jumpScene("custom_teams_list");
        GlobalData.state = GameState.CUSTOM_TEAMS;
    }
    
    public override void saveTeams()
    {
    	File.WriteAllText(Application.persistentDataPath+"/countries.xml",xml);
    	current = 0;
		generate_escuts = true;
    	StartCoroutine(downloadTeams("1"));
    }
}
