/// <summary>
/// Interface languages; setting Translator.language to a different one calls "changeLanguage".
/// </summary>
public enum Language {
	undefined,
	english,
	french
}
