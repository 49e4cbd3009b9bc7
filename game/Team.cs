/*
 * Holds one team's data, writes it as an XML element, and loads its flag and shirt textures; both
 * getters go through load, which prefers a saved file for an edited team.
 */
using UnityEngine;
using System.IO;
using System.Security;

public class Team {

	public int id;
	public string name;
	public string texture;
	public int skin;
	public string flag;
	public int level;
	public string tactic;
	public int x;
	public int y;
	public bool open;
	public bool edited = false;
	public int shirt_type;
	public string col_base = string.Empty;
	public string col_overlay = string.Empty;
	public string col_pants = string.Empty;
	public string col_dorsal = string.Empty;

	public Team(int id, string name, string texture, int skin, string flag, int level, string tactic, int x, int y, bool open)
	{
		this.id = id;
		this.name = name;
		this.texture = texture;
		this.skin = skin;
		this.flag = flag;
		this.level = level;
		this.tactic = tactic;
		this.x = x;
		this.y = y;
		this.open = open;
	}

	// One element of countries.xml, as XMLParser.loadTeam reads it.
	public string getXML(){
		return "<country id=\""+id+"\" name=\""+esc(name)+"\" texture=\""+esc(texture)+"\" skin=\""+skin+"\" flag=\""+esc(flag)+"\" level=\""+level
			+"\" tactic=\""+esc(tactic)+"\" x=\""+x+"\" y=\""+y+"\" open=\""+(open ? 1 : 0)+"\" edited=\""+(edited ? 1 : 0)+"\" shirt_type=\""+shirt_type
			+"\" col_base=\""+esc(col_base)+"\" col_overlay=\""+esc(col_overlay)+"\" col_pants=\""+esc(col_pants)+"\" col_dorsal=\""+esc(col_dorsal)+"\" />\n";
	}

	/// <summary>
	/// Escaping quotes, ampersands and angle brackets keeps a value containing them from breaking
	/// its attribute; null becomes an empty value.
	/// </summary>
	static string esc(string s){
		return SecurityElement.Escape(s ?? string.Empty);
	}

	public Texture2D getEscut(){
		return load("escut_", "newGUI/banderes/"+flag);
	}

	public Texture2D getTexture(){
		return load("team_", "player_textures/"+texture);
	}

	// An edited team uses the PNG saved by TextureGen; inside a cup, the copy Eurocup.saveTeams made, if any.
	Texture2D load(string prefix, string resource){
		if(edited){
			// Example: edited team 7's flag is escut_7, or escut_7_3 inside cup 3 when that file
			// exists.
			string path = Application.persistentDataPath+"/"+prefix+id;
			if(GlobalData.is_eurocup && GlobalData.currenteurocup != null && File.Exists(path+"_"+GlobalData.currenteurocup.id))
				path += "_"+GlobalData.currenteurocup.id;
			if(File.Exists(path)){
				// The 2x2 size does not matter, since LoadImage resizes the texture to the file's
				// image.
				Texture2D tex = new Texture2D(2, 2){name = Path.GetFileName(path)};
				tex.LoadImage(File.ReadAllBytes(path));
				return tex;
			}
		}
		// Unedited teams, and edited ones without a saved file, use the bundled resource.
		return Resources.Load(resource, typeof(Texture2D)) as Texture2D;
	}
}
