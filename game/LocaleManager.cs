using UnityEngine;
using System.Collections.Generic;

// English texts from Resources/lang/en: one "key=text" per line, "\n" for a line break.
// A key without a text (a team or tactic name) is shown as it is.
public class LocaleManager {

	public static string name = "en";
	static Dictionary<string, string> literals;

	public static string getLiteral(string key){
		if(literals == null){
			literals = new Dictionary<string, string>();
			TextAsset asset = Resources.Load("lang/"+name, typeof(TextAsset)) as TextAsset;
			foreach(string line in asset.text.Split('\n')){
				int i = line.IndexOf('=');
				if(i > 0) literals[line.Substring(0, i)] = line.Substring(i+1).TrimEnd('\r').Replace("\\n", "\n");
			}
		}
		string text;
		return key != null && literals.TryGetValue(key, out text) ? text : key;
	}

	// The literal holds the parameter as {param}.
	public static string getLiteral(string key, string param, string value){
		return getLiteral(key).Replace("{"+param+"}", value);
	}
}
