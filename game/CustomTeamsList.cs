/*
 * Shows one page of shared team sets and lets the user open one for download. The static order and
 * page survive scene reloads, so the order button and Next change them and reload this scene,
 * which downloads the list again. Each reply line is split on commas into id, user, name and
 * download count. The rows are drawn inside a scroll view that CustomUpdate drags by pointer with
 * inertia. Picking a row stores its id in CustomTeamDownload.id before opening that scene.
 */
using UnityEngine;
using System.Collections;
using System.Net;
using Boo.Lang;

[System.Serializable]
public class CustomTeamsList : DefaultGUI {
	public static int order = 0,page=0;
	private bool download_done = false;

    public GUIObject order_button;
    public GUIObject download_button;
    public GUIObject pijama;
    public Rect fulls;
	public string[] names;
	public string[] users;
	public string[] downloads;
	public string[] ids;
	
	private Vector2 scrollPositionY;
	private Rect scrollRectY;
	private Rect scrollRectY2;
	public float scrollPositionYdest;
	public float scrollStartY;
	private bool scrollingY;
	private float scroll_speedY;
	public bool isMovingScroll;
	public float startScrollPosition;
	
	public override void CustomStart()
	{
		title = LocaleManager.getLiteral("Custom teams");
        has_bg = true;
        title_anim = true;
        order_button = new GUIObject((order==0)?LocaleManager.getLiteral("Order by date"):LocaleManager.getLiteral("Order by downloads"), TextAnchor.UpperRight, 15, 15, default_skin.GetStyle("homeminibutton"));
        download_button = new GUIObject(LocaleManager.getLiteral("Download"),TextAnchor.UpperLeft,0,0,default_skin.GetStyle("buttontactic"));
        pijama = new GUIObject("newGUI/pijama_row_long", TextAnchor.UpperLeft,0,0,null);
        download_done = false;
        
        
        fulls = new Rect(0, 0, Screen.width, Screen.height);
        scrollRectY = new Rect(Screen.width/2-pijama.rect.width/2, 120*yp,pijama.rect.width,Screen.height-240*yp);
        scrollRectY2 = new Rect(0*xp, 0*yp, pijama.rect.width, 0);
		scrollPositionY = new Vector2(0, 0);
		
		StartCoroutine (downloadList());
	}
	
	public override void CustomUpdate() {
		if (Input.GetMouseButtonDown (0)) {
			scrollingY = true;
			// The start offset keeps the content under the pointer: while the button is held, the
			// position becomes the pointer y minus this offset.
			scrollStartY = Input.mousePosition.y - scrollPositionY.y;
			startScrollPosition = scrollPositionY.y;
		}
		float tcy;
		if (scrollingY) {
			if (Input.GetMouseButton (0)) {
				tcy = scrollPositionY.y;
				scrollPositionY.y = Input.mousePosition.y - scrollStartY;
				scrollPositionYdest = scrollPositionY.y;
				// Speed is units per second from this frame's move, and it is kept so the list can
				// coast after release.
				scroll_speedY = (scrollPositionY.y - tcy) / Time.deltaTime;
				// Only a move of more than 20 units from the press position counts as a drag in
				// isMovingScroll.
				if (!(Mathf.Abs (startScrollPosition-scrollPositionY.y) <= 20))
				{
					isMovingScroll = true;
				}
				
			} else {
				scrollingY = false;
				isMovingScroll = false;
				startScrollPosition = 0;
			}
		} else {
			if (!(Mathf.Abs (scroll_speedY) <= 0.01f)) {
				// After release the speed decays by a tenth each frame, so 100 becomes 90 and then
				// 81, until it reaches 0.01 or below and is set to zero.
				scroll_speedY *= 0.9f;
				scrollPositionY.y+=scroll_speedY*Time.deltaTime;
				scrollPositionYdest = scrollPositionY.y;
			}else scroll_speedY = 0;
			if (!(Mathf.Floor (Mathf.Abs (scrollPositionYdest - scrollPositionY.y)) <= 0)) {
				// Closes a quarter of any remaining gap to scrollPositionYdest each frame, as long
				// as that gap is one whole unit or more.
				scrollPositionY.y+=(scrollPositionYdest - scrollPositionY.y)*0.25f;
				
			}
		}
	}

	
	public override void CustomGUI()
	{
		if (!download_done) GUI.Label(fulls, LocaleManager.getLiteral("Loading"), "centeredlabel");
		else
		{
			
			scrollPositionY = 
				GUI.BeginScrollView (scrollRectY, scrollPositionY, scrollRectY2);
			int j;
			for(j=0;j<ids.Length;j++)
			{
				pijama.rect.x = 0;
				pijama.rect.y = j*pijama.rect.height;
				pijama.draw();
				pijama.rect.x = 10*xp;
				GUI.Label(pijama.rect,""+names[j],"leftlabelblack");
				pijama.rect.x = 400*xp;
				GUI.Label(pijama.rect,""+users[j],"leftlabelblack");
				pijama.rect.x = 600*xp;
				GUI.Label(pijama.rect,""+downloads[j],"leftlabelblack");
				download_button.rect.x = 690*xp;
				download_button.rect.y = j*pijama.rect.height+10*yp;
				if (download_button.button())
				{
					CustomTeamDownload.id = ids[j];
					jumpScene("custom_team_download");
				}
			}
			
			GUI.EndScrollView();
			
			// Next is offered only when this page returned 20 or more rows.
			if (ids.Length>=20)
			{
				if (botNext.button())
				{
					page++;
					jumpScene("custom_teams_list");
				}
	        }
        }
        
        if (order_button.button())
        {
        	// One minus order flips between 0 and 1, and the reload fetches the list again in the
        	// new order.
        	order=1-order;
        	jumpScene("custom_teams_list");
        }
        
		if (botPrev.button()) goBack();
	}
	
	public override IEnumerator downloadList()
	{
        ServicePointManager.Expect100Continue = false;
		WWWForm form = new WWWForm();
		form.AddField("order",""+order);
		form.AddField("pag",""+page);
		WWW upload = new WWW("http://www.teamsets.example/striker_soccer_euro/list_sets.php",form);
		while (!upload.isDone) yield return upload;
		string[] sets = upload.text.Trim().Split("\n".ToCharArray());
		names = new string[sets.Length];
		users = new string[sets.Length];
		downloads = new string[sets.Length];
		ids = new string[sets.Length];
		int i = 0;
		for(i=0;i<sets.Length;i++)
		{ 
			string[] cachos = sets[i].Split(",".ToCharArray());
			// Lines with fewer than four fields leave that row's strings null, which the labels
			// show as empty text; a download button still appears for those rows.
			if (cachos.Length>=4)
			{
				ids[i] = cachos[0];
				names[i] = cachos[2];
				users[i] = cachos[1];
				downloads[i] = cachos[3];
			}
		}
		// Content height is row height times row count, so the scroll view can reach the last row.
		scrollRectY2.height = pijama.rect.height * ids.Length;
		download_done = true;
	}
	
	public override void buttonUpdate(Rect r)
    {
        base.buttonUpdate(r);
    }

    public override void goBack() {
        fireButtonAnim("prev", botPrev.rect);
        jumpScene("customize_teams");
        GlobalData.state = GameState.CUSTOM_TEAMS;
    }
}
