using UnityEngine;

//a sprite whose picture depends on the language, and for some on the pad whose buttons it shows
public class TranslatorImage : MonoBehaviour {

	//"xbox", "ps4", "wiiu"; empty for the default pictures
	public static string platform = string.Empty;
	private tk2dBaseSprite sprite;
	private string spriteName;

	public void SetSprite(string newSprite)
	{
		if(sprite == null)
		{
			sprite = GetComponent<tk2dBaseSprite>();
			Master.caller.Listen("changeLanguage", refresh);
		}
		spriteName = newSprite;
		refresh();
	}

	//the first in the collection of: name_language_platform, name_platform, name_language, name
	private void refresh()
	{
		string lang = spriteName + "_" + (Translator.language == Language.french ? "french" : "english");
		string[] names = platform == string.Empty ? new string[]{lang, spriteName}
			: new string[]{lang + "_" + platform, spriteName + "_" + platform, lang, spriteName};
		foreach(string n in names)
		{
			if(System.Array.Exists(sprite.Collection.spriteDefinitions, d => d != null && d.name == n))
			{
				sprite.SetSprite(n);
				return;
			}
		}
		sprite.SetSprite(spriteName);
	}

	void OnDestroy()
	{
		Master.caller.CancelListen("changeLanguage", refresh);
	}
}
