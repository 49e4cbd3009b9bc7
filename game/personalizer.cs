/*
 * Randomizes a character's visible hair mesh and hair material and, for players, applies the team
 * kit texture. Start rolls two hair/material pairs, one for each goalkeeper side, and shows the
 * first. keeperChangeTexture later swaps the goalkeeper kit and reapplies the pair stored for that
 * team. ShowHair walks the transform tree, enabling the named mesh and hiding other children whose
 * name contains "hair".
 */
using UnityEngine;

public class personalizer : MonoBehaviour
{
	public Material[] hairMaterial;
	public bool darkSkin;
	public int teamTexture;
	public bool doautotexture = true;
	private static string[] hairNames = new string[] {"hair0" , "hair1" , "hair2", 
		                                              "hair3" , "hair4" , "hair5", 
		                                              "hair6" , "hair7" , "asdasd"};
	private Texture2D gk0Text;
	private Texture2D gk1Text;
	
	private int hair0, hair1;
	private int hairMaterial0, hairMaterial1;
	
	public void ShowHair (int id)
	{
		// Clamps id to the nine entries of hairNames and passes -1, so a random material is
		// chosen.
		if (id < 0)
		{
			id = 0;
		} 
		else if (id > 8)
		{
			id = 8;
		}
		ShowHair (transform, hairNames [id], -1);
	}
	
	private int calculateRandomHair()
	{
		// Random.value in 0..1 gives 0..100, so the remainder is 0..8; for dark skin, 3 and 5 move
		// to 4 and 6.
		int hairRandom = (int)(Random.value*100)%9;
		if (darkSkin)
		{
			switch (hairRandom)
			{
			case 3:
				hairRandom++;
				break;
			case 5:
				hairRandom++;
				break;
			case 9:
				hairRandom++;
				break;
			}
		}
		return hairRandom;
	}
	
	private int calculateRandomHairMaterial()
	{
		int hairMaterialRandom = (int)(Random.value*100)%5;
		if (darkSkin)
		{
			// Dark skin therefore only gets materials 0, 2 or 4; for example, a roll of 3 becomes
			// 4. hairMaterial needs at least five entries for this range.
			if (hairMaterialRandom == 1 || hairMaterialRandom == 3)
			{
				hairMaterialRandom ++;
			}
		}
		return hairMaterialRandom;
	}
	
	public void ShowHair (Transform obj, string mesh, int materialNum)
	{
		foreach (Transform child in obj)
		{
			if(child.name == mesh)
			{
				child.GetComponent<Renderer>().enabled = true;
				// A materialNum of -1 picks a new random material for each matching child; any
				// other value indexes hairMaterial directly.
				child.GetComponent<Renderer>().material = hairMaterial[materialNum != -1 ? materialNum : calculateRandomHairMaterial ()];
			}
			
			else if (child.name.Contains("hair"))
				child.GetComponent<Renderer>().enabled = false;
			
			else
				ShowHair (child, mesh, materialNum);
		}
	}
	
	public void keeperChangeTexture(int team)
	{
		print ("keeperChangeTexture " + team);
		// Only direct children are searched for the goalkeeper mesh.
		foreach (Transform child in transform)
		{
			if(child.name == "striker3d_avatar_GK_01")
			{
				if (team == 0)
				{
					child.GetComponent<Renderer>().material.mainTexture = gk0Text;
					ShowHair(transform, hairNames[hair0], hairMaterial0);
				}
				else
				{
					child.GetComponent<Renderer>().material.mainTexture = gk1Text;
					ShowHair(transform, hairNames[hair1], hairMaterial1);
				}
			}
		}
	}
	
	private void Start()
	{
		gk0Text = (Texture2D) Resources.Load("player_textures/avatar_full_Czechrepublic_gk_df",typeof(Texture2D));
		gk1Text = (Texture2D) Resources.Load("player_textures/avatar_full_denmark_gk_df",typeof(Texture2D));
		
		hair0 = calculateRandomHair ();
		hair1 = calculateRandomHair ();		
		
		hairMaterial0 = calculateRandomHairMaterial ();
		hairMaterial1 = calculateRandomHairMaterial ();
		
		ShowHair (transform, hairNames[hair0], hairMaterial0);
		
		// Referees keep the hair set above but get no kit texture.
		if (gameObject.tag.Equals("referee"))
			return;

		if (!doautotexture)
			return;

		if (teamTexture == 0)
		{
			foreach (Transform child in transform)
			{
				if(child.name == "player_normal_mesh")
				{
					child.GetComponent<Renderer>().material.mainTexture = GlobalData.team1.getTexture();
				}
			}
		}
		else
		{
			foreach (Transform child in transform)
			{
				if(child.name == "player_normal_mesh")
				{
					child.GetComponent<Renderer>().material.mainTexture = GlobalData.team2.getTexture();
				}
			}
		}
	}
}
