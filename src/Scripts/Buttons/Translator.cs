//the language of the interface: whatever shows text in pictures follows "changeLanguage"
public static class Translator {

	private static Language _language = Language.english;

	public static Language language
	{
		get
		{
			return _language;
		}
		set
		{
			if(value != _language)
			{
				_language = value;
				Master.caller.Call("changeLanguage");
			}
		}
	}
}
