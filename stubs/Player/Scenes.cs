// Stands in for the engine's scene files: for each scene name the game loads, the objects and
// components the scene holds and the values it sets in their public fields in the editor.
// The stadium and penalty scenes are in Scenes.Stadium.cs.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "main_menu": Persistent(); Screen<MainMenu>(); break;
			case "friendly_select": Screen<FriendlySelect>(); break;
			case "select_controler": Screen<SelectController>(); break;
			case "select_team": Player("player 1"); Screen<SelectTeam>(); break;
			case "match_options": Screen<MatchOptions>(); break;
			case "select_tactic": Screen<SelectTactic>(); break;
			case "match_preview": Player("player 1"); Player("player 2"); Screen<MatchPreview>(); break;
			case "tutorial": Screen<Tutorial>(); break;
			case "credits": Player("player 1"); Screen<Credits>(); break;
			case "create_competition": Screen<CreateCompetition>(); break;
			case "group_list": Screen<GroupList>(); break;
			case "group_board": Screen<GroupBoard>(); break;
			case "group_games": Screen<GroupGames>(); break;
			case "finals_games": Screen<FinalsGames>(); break;
			case "youwinLevel":
				for (int i = 1; i <= 3; i++) Player("player " + i).tag = "Player";
				Screen<Champions>();
				break;
			case "customize_teams":
				{ var s = Screen<CustomizeTeams>(); s.input_name2 = ""; s.tex = (Texture)Resources.Load("newGUI/blackBackGround", typeof(Texture2D)); break; }
			case "custom_teams_list": Screen<CustomTeamsList>(); break;
			case "custom_team_download": { var kit = Kit(); Screen<CustomTeamDownload>().textgenobj = kit; break; }
			case "team_edit": { Player("player 1"); var kit = Kit(); Screen<TeamEdit>().textgenobj = kit; break; }
			case "interstitial": Screen<Interstitial>(); break;
			default: if (!Stadium(scene)) throw new ArgumentException("no scene named " + scene); break;
		}
	}

	// The objects of the first scene that keep themselves across scenes (each drops its later copies).
	static void Persistent()
	{
		new GameObject("InAppPayments").AddComponent<InAppPayments>();
		new GameObject("CustomInputManager").AddComponent<CustomInputManager>();
		var music = new GameObject("MyUnitySingleton");
		music.AddComponent<AudioSource>().clip = new AudioClip { name = "menu_music", length = 180 };
		music.AddComponent<MyUnitySingleton>();
		var promo = new GameObject("RenmeTraCrosspromo");
		var panel = Child(promo, "PromoPanel");
		var image = Child(panel, "PromoImage").AddComponent<Image>();
		panel.SetActive(false);
		var cross = promo.AddComponent<RenmeTraCrosspromo>();
		cross.gameID = 1;
		cross.promoPanel = panel;
		cross.promoImage = image;
		Child(panel, "OK").AddComponent<Button>().onClick = cross.buttonOKClicked;
		Child(panel, "Cancel").AddComponent<Button>().onClick = cross.buttonCancelClicked;
	}

	static T Screen<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

	static GameObject Child(GameObject parent, string name)
	{
		var o = new GameObject(name);
		o.transform.parent = parent.transform;
		return o;
	}

	// A player model as the menus show it: "player N/player_normal_mesh", textured and animated.
	static GameObject Player(string name)
	{
		var p = new GameObject(name);
		var mesh = Child(p, "player_normal_mesh");
		mesh.AddComponent<Renderer>();
		mesh.AddComponent<Animation>().AddClip("idle");
		mesh.AddComponent<AnimationControllerSimple>();
		return p;
	}

	// The kit and crest painter: a camera over one textured plane per part, rendering into two textures.
	static readonly string[] KitParts = {
		"01_pla_textura_pell", "02_pla_textura_pantalons", "03_pla_textura_torso", "03_pla_textura_porter_guants",
		"03_pla_textura_porter_maniga", "04_pla_textura_bambes", "04_pla_textura_escut_torso", "04_pla_textura_escut_cames",
		"04_pla_textura_lines_01 torso", "04_pla_textura_lines_coll", "04_pla_textura_lines_cames",
		"04_pla_textura_numero_digit1", "04_pla_textura_numero_digit2", "05_pla_textura_barba", "06_pla_textura_ulls",
		"07_pla_textura_cabell", "07_pla_textura_cejas", "08_pla_textura_boca", "09_escut_bg", "10_escut_bg2",
		"11_escut_overlay" };

	static GameObject Kit()
	{
		var o = new GameObject("TextureGen");
		foreach (string part in KitParts) Child(o, part).AddComponent<Renderer>();
		o.AddComponent<UnityEngine.Camera>();
		var gen = o.AddComponent<TextureGen>();
		gen.render_texture_512 = new RenderTexture(512, 512, 24);
		gen.render_texture_128 = new RenderTexture(128, 128, 24);
		return o;
	}
}
