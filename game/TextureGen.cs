/*
 * Renders player textures by tinting and texturing named child quads in front of this object's
 * camera, then copying the camera's render texture into a Texture2D. setFace and setColors
 * configure the parts and set flags. getTexture2D turns children on or off for either the uniform
 * view or the crest view, renders with white ambient light, and deactivates the object again.
 * Textures loaded from Resources are cached in a static dictionary shared by all instances.
 * Results can be written to persistentDataPath as PNG and loaded back.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;

public class TextureGen : MonoBehaviour {
	/// <summary>
	/// Keyed by resource path and shared by every instance; whatever Resources.Load returns is
	/// stored as is.
	/// </summary>
	private static Dictionary<string, Texture> dictionary = null;

	public bool is_goalkeeper = false;
	public RenderTexture render_texture_512;
	public RenderTexture render_texture_128;

	/// <summary>
	/// Set by setFace and read by getTexture2D to hide the hair, the beard and the second number
	/// digit when rendering.
	/// </summary>
	private bool calvo = false;
	private bool no_barba = false;
	private bool menos_de_10 = false;

	void Start ()
	{
		if(dictionary == null)
			dictionary = new Dictionary<string, Texture>();
		// The object stays inactive and is activated only for the duration of getTexture2D.
		this.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Expects "RRGGBB" hex. Null becomes "0000cc", and shorter strings are left-padded with zeros,
	/// e.g. "ff" becomes "0000ff", giving [0, 0, 255]. Past six characters only the first six are
	/// read, and non-hex text makes int.Parse throw.
	/// </summary>
	private int[] convertColors(string c) {
		if(c == null)
			c = "0000cc";
		for(int i=0, n=6-c.Length; i<n; i++)
			c = "0"+c;

		int[] result = new int[3];
		result[0] = int.Parse(c.Substring(0, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
		result[1] = int.Parse(c.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
		result[2] = int.Parse(c.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
		return result;
	}

	public void setFace(int pell, int barba, int ulls, int cabell, int cejas, int boca, string col_bambas, int number, string col_guants) {
		menos_de_10 = false;
		string[] pells = {"FFFFFF", "E8E7B1", "C0B5AF", "917E73", "5B5049"};
		// Every input is clamped into the range of available assets, e.g. pell 0 becomes 1, which
		// picks "FFFFFF". pell is 1-based into pells.
		pell = Mathf.Clamp(pell, 1, pells.Length);
		barba = Mathf.Clamp(barba, 0, 4);
		ulls = Mathf.Clamp(ulls, 1, 4);
		cabell = Mathf.Clamp(cabell, 0, 100);
		cejas = Mathf.Clamp(cejas, 1, 4);
		boca = Mathf.Clamp(boca, 1, 5);
		number = Mathf.Clamp(number, 1, 99);
		setPartColor(pells[pell-1], "01_pla_textura_pell");
		// A beard of 0 leaves the previous beard texture in place; no_barba hides that part at
		// render time instead.
		if(barba > 0)
			this.setPartTexture("faces/pla_textura_cara_barba_0"+barba, "05_pla_textura_barba");
		this.setPartTexture("faces/pla_textura_cara_ulls_0"+ulls, "06_pla_textura_ulls");
		// Any cabell value other than 1 marks the player bald, including 0 and everything up to
		// 100.
		if(cabell != 1)
			calvo = true;
		else
			calvo = false;
		if(barba == 0)
			no_barba = true;
		else
			no_barba = false;
			// The eyebrow texture is applied for every face, whatever the beard value.
			this.setPartTexture("faces/pla_textura_cara_cejas_0"+cejas, "07_pla_textura_cejas");
		this.setPartTexture("faces/pla_textura_cara_boca_0"+boca, "08_pla_textura_boca");
		this.setPartColor(col_bambas, "04_pla_textura_bambes");
		this.setPartColor(col_guants, "03_pla_textura_porter_guants");

		// Example: number 7 uses "num_07" on digit1 and digit2 is hidden later; 23 uses "num_2x"
		// on digit1 and "num_x3" on digit2.
		if(number < 10) {
			this.setPartTexture("faces/pla_textura_num_0"+number, "04_pla_textura_numero_digit1");
			menos_de_10 = true;
		}
		else {
			this.setPartTexture("faces/pla_textura_num_"+(number/10)+"x", "04_pla_textura_numero_digit1");
			this.setPartTexture("faces/pla_textura_num_x"+(number%10), "04_pla_textura_numero_digit2");
		}
	}

	private void setPartTexture(string text, string part) {
		// Creates the cache if Start has not yet run on any instance, because setFace can be
		// called first.
		if (dictionary == null) {
						dictionary = new Dictionary<string, Texture> ();
				}
		Texture tex;
		if(!dictionary.TryGetValue(text, out tex)) {
			tex = (Texture) Resources.Load(text);
			dictionary.Add(text, tex);
		}

		// The part must exist as a direct child; if it is missing, GetComponent on the null
		// Transform throws.
		Transform t = transform.Find(part);
		// Renderer.material gives this renderer its own material instance, so other objects
		// sharing the material are not changed.
		t.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
	}

	public void setEscut(Texture tex) {
		Transform t = transform.Find("04_pla_textura_escut_torso");
		t.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
		t = transform.Find("04_pla_textura_escut_cames");
		t.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
	}

	/// <summary>
	/// Requires the cache to exist already, created by Start or setPartTexture, unlike
	/// setPartTexture, which creates it itself.
	/// </summary>
	public void setEscut(string text_escut) {
		Texture tex;
		if(!dictionary.TryGetValue(text_escut, out tex)) {
			tex = (Texture) Resources.Load(text_escut);
			dictionary.Add(text_escut, tex);
		}

		Transform t = transform.Find("04_pla_textura_escut_torso");
		t.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
		t = transform.Find("04_pla_textura_escut_cames");
		t.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
	}

	public void activateAll() {
		foreach (Transform child in this.transform)
			child.gameObject.SetActive(true);
	}

	/// <summary>
	/// Children whose names start with 09 to 12 make up the crest; activateUniforme applies the
	/// opposite selection.
	/// </summary>
	public void activateEscut() {
		foreach (Transform child in this.transform) {
			if(child.name.StartsWith("09") || child.name.StartsWith("10") || child.name.StartsWith("11") || child.name.StartsWith("12")) {
				child.gameObject.SetActive(true);
			}
			else {
				child.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// A missing part is ignored here, unlike the setters, which throw.
	/// </summary>
	public void setActivePart(string part, bool act) {
		Transform t = transform.Find(part);
		if(t)
			t.gameObject.SetActive(act);
	}

	public void activateUniforme() {
		foreach (Transform child in this.transform) {
			if(child.name.StartsWith("09") || child.name.StartsWith("10") || child.name.StartsWith("11") || child.name.StartsWith("12")) {
				child.gameObject.SetActive(false);
			}
			else {
				child.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// shirt_type picks both the torso stripe texture and the crest overlay resource; the number
	/// colour is also used as the crest background.
	/// </summary>
	public void setColors(int shirt_type, string col_base, string col_overlay, string col_pants, string col_number) {
		activateAll();
		setPartColor(col_base, "03_pla_textura_torso");
		setPartColor(col_base, "03_pla_textura_porter_maniga");
		setPartColor(col_overlay, "04_pla_textura_lines_01 torso");
		setPartColor(col_pants, "02_pla_textura_pantalons");
		setPartColor(col_overlay, "04_pla_textura_lines_coll");
		setPartColor(col_overlay, "04_pla_textura_lines_cames");
		setPartColor(col_number, "04_pla_textura_numero_digit1");
		setPartColor(col_number, "04_pla_textura_numero_digit2");

		setPartTexture("faces/pla_textura_torso_lines_0"+shirt_type, "04_pla_textura_lines_01 torso");
		setPartColor(col_number, "09_escut_bg");
		setPartColor(col_base, "10_escut_bg2");
		setPartColor(col_overlay, "11_escut_overlay");
		setPartTexture("newGUI/banderes/escut_"+shirt_type, "11_escut_overlay");
	}

	public void setPartColor(string col, string partname) {
		int[] c = convertColors(col);
		Transform t = transform.Find(partname);
		t.GetComponent<Renderer>().material.SetColor("_Color", new Color(c[0]/255f, c[1]/255f, c[2]/255f, 1));
	}

	/// <summary>
	/// The PNG on disk acts as a cache: it is reused unless force_rewrite is set; otherwise the
	/// uniform is rendered at 512 and written. LoadImage resizes the texture to the stored image.
	/// </summary>
	public Texture2D getCachedTexture(string filename, bool force_rewrite) {
		activateEscut();
		Texture2D texture;
		if(!force_rewrite && File.Exists(Application.persistentDataPath+"/"+filename)) {
			byte[] data = File.ReadAllBytes(Application.persistentDataPath+"/"+filename);
			texture = new Texture2D(512, 512);
			texture.LoadImage(data);
		}
		else {
			texture = getTexture2D(false);
			File.WriteAllBytes(Application.persistentDataPath+"/"+filename, texture.EncodeToPNG());
		}
		return texture;
	}

	public static Texture2D getSavedTexture(string filename) {
		byte[] data = File.ReadAllBytes(Application.persistentDataPath+"/"+filename);
		var texture = new Texture2D(512, 512);
		texture.LoadImage(data);
		return texture;
	}

	/// <summary>
	/// Order matters: activate, choose the children, set the camera target, switch to white
	/// ambient, render, read from the active render texture, then restore the active texture and
	/// the ambient light, so the rest of the scene is left as it was.
	/// </summary>
	public Texture2D getTexture2D(bool escut) {
		this.gameObject.SetActive(true);
		Texture2D texture;
		if(!escut) {
			activateUniforme();
			// These optional parts are switched back on first, because an earlier render may have
			// hidden them; they are then hidden again according to the current flags.
			transform.Find("07_pla_textura_cabell").gameObject.SetActive(true);
			transform.Find("05_pla_textura_barba").gameObject.SetActive(true);
			transform.Find("04_pla_textura_numero_digit2").gameObject.SetActive(true);
			transform.Find("03_pla_textura_porter_guants").gameObject.SetActive(true);
			transform.Find("03_pla_textura_porter_maniga").gameObject.SetActive(true);
			if(calvo)
				transform.Find("07_pla_textura_cabell").gameObject.SetActive(false);
			if(no_barba)
				transform.Find("05_pla_textura_barba").gameObject.SetActive(false);
			if(menos_de_10)
				transform.Find("04_pla_textura_numero_digit2").gameObject.SetActive(false);
			if(is_goalkeeper == false) {
				transform.Find("03_pla_textura_porter_guants").gameObject.SetActive(false);
				transform.Find("03_pla_textura_porter_maniga").gameObject.SetActive(false);
			}
			texture = new Texture2D(512,512);
			GetComponent<UnityEngine.Camera>().targetTexture = render_texture_512;
		}
		else {
			activateEscut();
			texture = new Texture2D(128,128);
			GetComponent<UnityEngine.Camera>().targetTexture = render_texture_128;
		}
		Color old_ambient = RenderSettings.ambientLight;
		RenderSettings.ambientLight = Color.white;
		GetComponent<UnityEngine.Camera>().Render();
		RenderTexture tmp = RenderTexture.active;
		RenderTexture.active = GetComponent<UnityEngine.Camera>().targetTexture;
		// ReadPixels copies from RenderTexture.active, hence the swap above; Apply uploads the
		// pixels to the texture.
		texture.ReadPixels(new Rect(0, 0, GetComponent<UnityEngine.Camera>().targetTexture.width, GetComponent<UnityEngine.Camera>().targetTexture.height), 0, 0);
		texture.Apply();
		this.gameObject.SetActive(false);
		RenderTexture.active = tmp;
		RenderSettings.ambientLight = old_ambient;
		return texture;
	}

	/// <summary>
	/// Writes a 512 uniform image or a 128 crest image, depending on escut.
	/// </summary>
	public Texture2D saveTexture(string filename, bool escut) {
		Texture2D texture = getTexture2D(escut);
		File.WriteAllBytes(Application.persistentDataPath+"/"+filename, texture.EncodeToPNG());
		return texture;
	}
}
